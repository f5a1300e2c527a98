using GeneraRunnerEngine;

namespace Eltanix {
	/// <summary>
	/// Plays a story in the Story scene, then goes on to the Gameplay scene in the mode and level
	/// that ShowStoryScene was given.
	/// </summary>
	public class Ben10StoryGameMode : GameMode {
		public static string StoryId { get; protected set; }
		public static Ben10GameModeType NextGameMode { get; protected set; }
		public static string LevelId { get; protected set; }

		public Ben10StoryGameMode(GameModeInitialData initialData) : base((int)Ben10GameModeType.Story, initialData) {
		}

		public static void ShowStoryScene(string storyId, Ben10GameModeType nextGameMode, string levelId) {
			StoryId = storyId;
			NextGameMode = nextGameMode;
			LevelId = levelId;
			Ben10GameManager.Instance.LoadingManager.SwitchScene((int)SceneEnum.Story, false, (int)Ben10GameModeType.Story);
		}

		/// <summary>
		/// Called when the story's cinematic ends.
		/// </summary>
		public virtual void FinishStory() {
			Ben10GameManager.Instance.LoadingManager.SwitchScene((int)SceneEnum.Gameplay, false, (int)NextGameMode, (int)SectionEnum.CITY, (int)Ben10PopUpType.None, LevelId);
		}
	}
}
