using UnityEngine;

namespace Eltanix {
	/// <summary>
	/// The player's saved data, in PlayerPrefs: a level's data is a string under LEVEL_DATA_ and its
	/// id; the highest level reached is a level id under MAX_LEVEL_UNLOCKED.
	/// </summary>
	public class Ben10PlayerManager {
		public const string LEVEL_DATA_PREFIX = "LEVEL_DATA_";
		public const string MAX_LEVEL_UNLOCKED = "MAX_LEVEL_UNLOCKED";

		/// <summary>
		/// Null when the player has no data for the level.
		/// </summary>
		public virtual string GetLevelPlayerData(string levelId) {
			string data = PlayerPrefs.GetString(LEVEL_DATA_PREFIX + levelId, null);
			return string.IsNullOrEmpty(data) ? null : data;
		}

		public virtual string MaxLevelUnlocked() {
			return PlayerPrefs.GetString(MAX_LEVEL_UNLOCKED, null);
		}
	}
}
