// Small working replacement for the GeneraRunnerEngine runner library, written from what the game's
// scripts call: game modes, the store, collectibles, modules, popups. Billing is not rebuilt: a paid
// item stays unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GeneraRunnerEngine {
	public enum SectionEnum {
		NONE = 0,
		CITY
	}

	public enum CommerceEnum {
		NONE = 0,
		SPECIALPRIZE
	}

	public enum CollectibleTypeEnum {
		None = 0,
		Eltanix_DailyChallenge
	}

	public enum CollisionAction {
		None = 0,
		BlockTop
	}

	public class GameModeInitialData {
		public int SectionToOpen { get; protected set; }
		public int PopUpToOpen { get; protected set; }
		public string LevelToInit { get; protected set; }

		public GameModeInitialData(int sectionToOpen, int popUpToOpen, string levelToInit) {
			SectionToOpen = sectionToOpen;
			PopUpToOpen = popUpToOpen;
			LevelToInit = levelToInit;
		}
	}

	public class GameMode {
		public static event Action<GameMode> OnGameModeStarted;
		public static event Action<GameMode> OnGameModeFinished;

		public int GameModeType { get; protected set; }
		public GameModeInitialData InitialData { get; protected set; }

		public GameMode(int gameModeType, GameModeInitialData initialData) {
			GameModeType = gameModeType;
			InitialData = initialData;
		}

		public virtual void StartGameMode() {
			Debug.Log("[GameMode] Started: " + GameModeType);
			if (OnGameModeStarted != null) {
				OnGameModeStarted(this);
			}
		}

		public virtual void FinishGameMode() {
			if (OnGameModeFinished != null) {
				OnGameModeFinished(this);
			}
		}
	}

	public class StoreItemData {
		public string Id { get; protected set; }
		public int Type { get; protected set; }

		public StoreItemData(string id, int type) {
			Id = id;
			Type = type;
		}
	}

	/// <summary>
	/// The catalogue is a text resource with one item a line: id,CommerceEnum name.
	/// </summary>
	public class StoreManager {
		protected const string OWNED_ITEM_PREFIX = "store_owned_";
		public static event Action<bool> OnStoreLoadFinished;

		protected readonly string CatalogueResourcesPath;
		protected List<StoreItemData> Items = new List<StoreItemData>();

		public StoreManager(string catalogueResourcesPath) {
			CatalogueResourcesPath = catalogueResourcesPath;
		}

		public virtual void LoadStore() {
			Items.Clear();
			TextAsset catalogue = Resources.Load(CatalogueResourcesPath) as TextAsset;
			if (catalogue != null) {
				foreach (string line in catalogue.text.Split('\n')) {
					string[] fields = line.Trim().Split(',');
					if (fields.Length == 2) {
						Items.Add(new StoreItemData(fields[0], (int)Enum.Parse(typeof(CommerceEnum), fields[1])));
					}
				}
			}
			Debug.Log("[StoreManager] Store loaded: " + Items.Count + " items");
			if (OnStoreLoadFinished != null) {
				OnStoreLoadFinished(catalogue != null);
			}
		}

		public List<StoreItemData> GetItemsByType(int type) {
			return Items.FindAll(item => item.Type == type);
		}

		/// <summary>
		/// A free catalogue item is delivered and recorded as owned; a paid one would need billing,
		/// which is not here, so it stays unpaid.
		/// </summary>
		public virtual bool BuyItem(string id, bool free) {
			if (!free || !Items.Exists(item => item.Id == id)) {
				Debug.LogWarning("[StoreManager] Not delivered: " + id);
				return false;
			}
			PlayerPrefs.SetInt(OWNED_ITEM_PREFIX + id, 1);
			Debug.Log("[StoreManager] Delivered: " + id);
			return true;
		}
	}

	public class ScoreManager {
		public static event Action<Collectible> OnCollectibleCollected;

		internal static void RaiseOnCollectibleCollected(Collectible collectible) {
			if (OnCollectibleCollected != null) {
				OnCollectibleCollected(collectible);
			}
		}
	}

	public class Collectible : MonoBehaviour {
		public CollectibleTypeEnum CollectibleType;

		/// <summary>
		/// The player's hit; it collects nothing by itself.
		/// </summary>
		public virtual void Collide(Collider collider) {
		}

		public virtual void Collect() {
			ScoreManager.RaiseOnCollectibleCollected(this);
		}
	}

	public class CollisionConfig {
		public CollisionAction DefaultCollisionAction;
		public CollisionAction TopCollisionAction;
	}

	public class ModuleConfig {
		public float MinHeight;
	}

	public class ModuleObject : MonoBehaviour {
		public CollisionConfig CollisionConfig = new CollisionConfig();
		public ModuleConfig Config = new ModuleConfig();
	}

	public class LoseCondition {
	}

	public class PopUpManager {
		public int ShownPopUp { get; protected set; } = -1;

		public virtual void Show(int popUp, bool closeOthers) {
			ShownPopUp = popUp;
			Debug.Log("[PopUpManager] Show: " + popUp);
		}
	}

	public static class GameObjectExtensions {
		/// <summary>
		/// The first T on the object, then in its children, then in its parents.
		/// </summary>
		public static T GetComponentInHierarchy<T>(this GameObject go, bool includeChildren, bool includeParents) where T : Component {
			return (includeChildren ? go.GetComponentInChildren<T>() : go.GetComponent<T>()) ?? (includeParents ? go.GetComponentInParent<T>() : null);
		}
	}
}
