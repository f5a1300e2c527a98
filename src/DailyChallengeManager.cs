/*
 * Tracks the daily challenge. Collecting MinCollectedToReward distinct card types earns the next
 * special-prize store item, but only once the cooldown since the last reward has passed. Cards
 * arrive through the ScoreManager collectible event or the ItemCollected overloads. Each valid
 * card is deduplicated, saved as a comma-separated PlayerPrefs string, announced through
 * OnItemCollected, and then a reward is attempted. A reward buys the prize, appends its id to the
 * saved prize list, stores the reward time and clears the cards. Once every prize has been given,
 * the prize history starts over. SpawnItem hands out one uncollected card type per Game mode
 * start.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Globalization;
using GeneraRunnerEngine;

namespace Eltanix {
	public class DailyChallengeManager : Singleton<DailyChallengeManager> {
		/// <summary>
		/// Raised with the item id after a valid collection has been saved.
		/// </summary>
		public static event Action<string> OnItemCollected;
		protected const string PREF_LAST_REWARD = "dc_last";
		protected const string PREF_COLLECTED_ITEMS = "dc_items";
		protected const string PREF_COLLECTED_PRIZES = "dc_prizes";
		/// <summary>
		/// Saving and parsing both use the invariant culture, so the '/' and ':' separators stay the
		/// same whatever the device's culture.
		/// </summary>
		protected const string LAST_REWARD_TIME_FORMAT = "MM/dd/yyyy HH:mm:ss";

		/// <summary>
		/// The cooldown has passed when whole elapsed days reach MinDaysToReward or total elapsed
		/// hours reach MinHoursToReward; with the defaults, 18 hours is enough.
		/// </summary>
		public int MinDaysToReward = 1;
		public int MinHoursToReward = 18;
		public int MinCollectedToReward = 5;

        /// <summary>
        /// Distinct ids of the cards collected since the last reward.
        /// </summary>
        public List<string> CollectedItems { get; protected set; }
        public List<string> CollectedPrizes { get; protected set; }		
        /// <summary>
        /// Filled from the store's SPECIALPRIZE items; the number of prizes already given is the
        /// index of the next one.
        /// </summary>
        public List<string> Prizes;
        /// <summary>
        /// When null or empty, any non-empty id counts as valid.
        /// </summary>
        public List<string> ValidItems;
        public List<string> TotalItems;
        /// <summary>
        /// Set when SpawnItem hands out a type, and cleared when a Game mode starts.
        /// </summary>
        public bool ItemSpawnedInLevel;
        public bool IsInitialized { get; protected set; }

		/// <summary>
		/// While this is true, Init, OnEnable and OnDisable return at once, so no events are bound
		/// and the lists are never built; it is false so the challenge runs.
		/// </summary>
		protected bool Disable = false;

		/// <summary>
		/// forceInit rebuilds both lists and reloads them from PlayerPrefs even after a first Init.
		/// </summary>
		public virtual void Init(bool forceInit = false) {
            if (Disable) {
                return;
            }

			if (!IsInitialized || forceInit) {
				IsInitialized = true;	
				
				CollectedItems = new List<string>();
				CollectedPrizes = new List<string>();

                LoadTotalItems();
				LoadLocalData();
			}
		}

		protected virtual void OnEnable() {
            if (Disable) {
                return;
            }

            BindEvents();
		}

		protected virtual void OnDisable() {
            if (Disable) {
                return;
            }

			UnBindEvents();
		}

		protected virtual void BindEvents() {
			ScoreManager.OnCollectibleCollected += HandleOnCollectibleCollected;
            GameMode.OnGameModeStarted += GameMode_OnGameModeStarted;
            StoreManager.OnStoreLoadFinished += Ben10StoreManager_OnStoreLoadFinished;
        }

        /// <summary>
        /// SPECIALPRIZE store ids are appended in store order, and that order is the order prizes
        /// are given. With the prizes known, a full set saved during the cooldown earns one now.
        /// </summary>
        private void Ben10StoreManager_OnStoreLoadFinished(bool obj) {
            List<StoreItemData> prizes = Ben10GameManager.Instance.Ben10StoreManager.GetItemsByType((int)CommerceEnum.SPECIALPRIZE);
            foreach (var prize in prizes) {
                Prizes.Add(prize.Id);
            }
            Reward();
        }

        void GameMode_OnGameModeStarted(GameMode startedGameMode) {
            // Each Game mode start allows one new card to spawn.
            if (startedGameMode.GameModeType == (int)Ben10GameModeType.Game) {
                ItemSpawnedInLevel = false;
            }
        }

        public bool CanSpawnItemInLevel() {

            if (!string.IsNullOrEmpty(Ben10GameManager.Instance.Ben10PlayerManager.MaxLevelUnlocked())) {
            }

            return false;
        }

        protected virtual void UnBindEvents() {
			ScoreManager.OnCollectibleCollected -= HandleOnCollectibleCollected;
            GameMode.OnGameModeStarted -= GameMode_OnGameModeStarted;
            StoreManager.OnStoreLoadFinished -= Ben10StoreManager_OnStoreLoadFinished;
        }

		/// <summary>
		/// If the cooldown has passed, the saved cards are kept. While it is still running, any
		/// saved cards are deleted and the list starts empty.
		/// </summary>
		protected virtual void LoadLocalData() {
			if (IsDailyChallengeAvailable()) {
				CollectedItems = LoadCollectedItems();
			}
			else {
				ClearCollectedItems();
				CollectedItems = new List<string>();
			}

			CollectedPrizes = LoadCollectedPrizes();
		}

		/// <summary>
		/// With no saved time, DateTime.MinValue is returned, so the challenge counts as available
		/// at once. A saved string in any other format makes ParseExact throw a FormatException.
		/// </summary>
		protected virtual DateTime LoadLastRewardTime() {
			DateTime lastRewardTime = DateTime.MinValue;
			
			string lastTime = PlayerPrefs.GetString(PREF_LAST_REWARD, null);
			if (!String.IsNullOrEmpty(lastTime)) {
				lastRewardTime = DateTime.ParseExact(lastTime, LAST_REWARD_TIME_FORMAT, CultureInfo.InvariantCulture);
			}

			return lastRewardTime;
		}

        /// <summary>
        /// For example, "SumoRed,SumoBlue" gives two ids, while a missing or empty key gives an
        /// empty list.
        /// </summary>
        protected virtual List<string> LoadCollectedItems(){
			List<string> collectedItems = new List<string>();

			string strItems = PlayerPrefs.GetString(PREF_COLLECTED_ITEMS, null);
			if (!string.IsNullOrEmpty(strItems)) {
				string[] items = strItems.Split(new char[] {','});
				if (items != null && items.Length > 0) {
					collectedItems.AddRange(items);
				}
			}

			return collectedItems;
		}

		protected virtual List<string> LoadCollectedPrizes() {
			List<string> collectedPrizes = new List<string>();
			
			string strPrizes = PlayerPrefs.GetString(PREF_COLLECTED_PRIZES, null);
			if (!string.IsNullOrEmpty(strPrizes)) {
				string[] prizes = strPrizes.Split(new char[] {','});
				if (prizes != null && prizes.Length > 0) {
					collectedPrizes.AddRange(prizes);
				}
			}
			
			return collectedPrizes;
		}

		protected virtual void ClearCollectedItems() {
			if (CollectedItems != null) {
				CollectedItems.Clear();
			}
			
			PlayerPrefs.DeleteKey(PREF_COLLECTED_ITEMS);
		}

		protected virtual void ClearCollectedPrizes() {
			if (CollectedPrizes != null) {
				CollectedPrizes.Clear();
			}
			
			PlayerPrefs.DeleteKey(PREF_COLLECTED_PRIZES);
		}

		/// <summary>
		/// Uses local time. For example, if the last reward was 20 hours ago, Days is 0, below 1,
		/// but TotalHours is 20, which reaches 18, so the challenge can show.
		/// </summary>
		protected virtual bool CanShowDailyChallenge(DateTime lastRewardTime) {
			bool canShow = false;
			
			DateTime currentTime = DateTime.Now;
			TimeSpan span = currentTime - lastRewardTime;
			if (span.Days >= MinDaysToReward || span.TotalHours >= MinHoursToReward) {
				canShow = true;
			}

			return canShow;
		}

        /// <summary>
        /// Itemcollected identified by a gameObject
        /// </summary>
        /// <param name="go">Game object.</param>
		public virtual void ItemCollected(GameObject go) {
            if (go != null) {
                DailyChallengeCollectible collectible = go.GetComponentInHierarchy<DailyChallengeCollectible>(true, true);
                ItemCollected(collectible);
            }
		}
        
        /// <summary>
        /// Itemcollected identified by a collectible component
        /// </summary>
        /// <param name="collectible">Collectible.</param>
        public virtual void ItemCollected(DailyChallengeCollectible collectible) {
            if (collectible != null) {
                ItemCollected(collectible.GetId());
            }
		}

        /// <summary>
        /// Itemcollected identified by an id
        /// </summary>
        /// <param name="itemId">Item identifier.</param>
        public virtual void ItemCollected(string itemId) {
            // Created here if needed, so ItemCollected works even before Init.
            if (CollectedItems == null) {
                CollectedItems = new List<string>();
            }

            if (IsValid(itemId)) {
                CollectedItems.Add(itemId);

                // Duplicates are removed before saving, so collecting SumoRed twice still counts
                // once toward MinCollectedToReward.
                CleanCollectedItems();
                SaveCollectedItems();
                RaiseOnItemCollected(itemId);

                CheckForPrize();
            }
        }

        protected void CheckForPrize() {
            if (CollectedItems.Count >= MinCollectedToReward) {
                Reward();
            }
        }

        protected virtual bool IsCompleted() {
			bool isCompleted = false;

			if (CollectedItems != null && CollectedItems.Count >= MinCollectedToReward) {
				isCompleted = true;
			}


			return isCompleted;
		}

		public virtual bool IsDailyChallengeAvailable() {
			return CanShowDailyChallenge(LoadLastRewardTime());
		}

		public virtual void Reward() {
			// Needs both a complete set and a passed cooldown; it is called after each collection
			// and again when the store finishes loading.
			if (IsCompleted() && IsDailyChallengeAvailable()) {
				StartRewardProcess();
			}
		}

		/// <summary>
		/// If no prize id is available, nothing is bought or saved and the collected cards are
		/// kept, so a later Reward call can still pay out.
		/// </summary>
		protected virtual void StartRewardProcess() {
			string prizeId = GetNextPrizeId();
			if (prizeId != null) {
				Ben10GameManager.Instance.Ben10StoreManager.BuyItem(prizeId, true);
				CollectedPrizes.Add(prizeId);

				SaveReward();
				ClearCollectedItems();
			}
			else {
				Debug.LogWarning("[DailyChallengeManager] Unable to get the prize id");
			}
			
		}

		protected virtual void SaveReward() {
			// Saving the current time starts a new cooldown. The prize list is joined with commas,
			// and empty ids after the first are skipped.
			string lastTime = DateTime.Now.ToString(LAST_REWARD_TIME_FORMAT, CultureInfo.InvariantCulture);
			PlayerPrefs.SetString(PREF_LAST_REWARD, lastTime);

			string deliveredPrizes = string.Empty;
			if (CollectedPrizes != null && CollectedPrizes.Count > 0) {
				deliveredPrizes = CollectedPrizes[0];
				for (int i = 1, count = CollectedPrizes.Count; i < count; i++) {
					// Get item
					string item = CollectedPrizes[i];
					
					
					if (!string.IsNullOrEmpty(item)) {
						// Item should not be empty
					
						// Check the list
						if (!String.IsNullOrEmpty(deliveredPrizes)) {
							deliveredPrizes += ",";
						}
						
						deliveredPrizes += item;
					}	
				}
			}
			
			PlayerPrefs.SetString(PREF_COLLECTED_PRIZES, deliveredPrizes);
		}

		/// <summary>
		/// Uses the same join as the prize list; for example, SumoRed and SumoBlue are saved as
		/// "SumoRed,SumoBlue". An empty list saves an empty string, which LoadCollectedItems reads
		/// as no items.
		/// </summary>
		public virtual void SaveCollectedItems() {
			string savedItems = string.Empty;
			if (CollectedItems != null && CollectedItems.Count > 0) {
				savedItems = CollectedItems[0];
				for (int i = 1, count = CollectedItems.Count; i < count; i++) {
					// Get item
					string item = CollectedItems[i];


                    if (!string.IsNullOrEmpty(item)) {
						// Item should not be empty
					
						// Check the list
						if (!String.IsNullOrEmpty(savedItems)) {
							savedItems += ",";
						}

						savedItems += item;
					}	
				}
			}

			PlayerPrefs.SetString(PREF_COLLECTED_ITEMS, savedItems);
		}

		/// <summary>
		/// For example, with prizes A, B and C and two already given, the index is 2 and C is next.
		/// With three given, the index 3 is past the end, so the history is cleared and A is given
		/// again. If Prizes is empty, the result is null.
		/// </summary>
		protected virtual string GetNextPrizeId() {
			string prizeId = null;
			
			int prizeIndex = 0;
			if (CollectedPrizes != null && CollectedPrizes.Count > 0) {
				prizeIndex = CollectedPrizes.Count;
			}
			
			if (prizeIndex >= 0) {
				if (Prizes != null && Prizes.Count > 0) {
					if (Prizes.Count <= prizeIndex) {
						// If all the prizes was rewarded already clean the prizes
						ClearCollectedPrizes();
						CollectedPrizes = new List<string>();
						prizeIndex = 0;
					}
					prizeId = Prizes[prizeIndex];

				}
			}


			return prizeId;
		}

        /// <summary>
        /// An empty or null id is always invalid; otherwise the id must be in ValidItems, when that
        /// list has entries.
        /// </summary>
        public virtual bool IsValid(string itemId) {            
			bool valid = !string.IsNullOrEmpty(itemId);
			if (!string.IsNullOrEmpty(itemId) && ValidItems != null && ValidItems.Count > 0) {
				valid = ValidItems.Contains(itemId);
			}

			return valid;
		}

		protected virtual void HandleOnCollectibleCollected(Collectible collectible) {
			// Only collectibles of the daily-challenge type are passed on; their component is then
			// looked up on the object's hierarchy.
			if (collectible != null && collectible.CollectibleType == CollectibleTypeEnum.Eltanix_DailyChallenge) {
                ItemCollected(collectible.gameObject);
			}
		}

		protected virtual void RaiseOnItemCollected(string itemId) {
			if (OnItemCollected != null) {
				OnItemCollected(itemId);
			}
		}

		/// <summary>
		/// Keeps the first occurrence of each id, in order, and replaces CollectedItems with the
		/// new list.
		/// </summary>
		protected virtual void CleanCollectedItems() {
			List<string> total = new List<string>();

			foreach (string item in CollectedItems) {
				if (!total.Contains(item)) {
					total.Add(item);
				}
			}

			CollectedItems.Clear();
			CollectedItems = total;
		}

        /// <summary>
        /// Initializes first if needed, then picks one random TotalItems entry not yet collected
        /// and parses its name back into the enum. Random.Range with int arguments excludes the
        /// upper bound, so the index stays within the list. When every card has been collected,
        /// None is returned.
        /// </summary>
        public virtual DailyChallengeCollectibleType SpawnItem() {
            if (!IsInitialized) {
                Init(true);
            }

            if (ItemSpawnedInLevel) {
                return DailyChallengeCollectibleType.None;
            }

            List<string> unCollectedItems = new List<string>();
            foreach(var item in TotalItems) {
                if (!CollectedItems.Contains(item)) {
                    unCollectedItems.Add(item);
                }
            }

            if (unCollectedItems.Count > 0) {
                ItemSpawnedInLevel = true;
                return (DailyChallengeCollectibleType)System.Enum.Parse(typeof(DailyChallengeCollectibleType),unCollectedItems[UnityEngine.Random.Range(0,unCollectedItems.Count)]);
            }
            return DailyChallengeCollectibleType.None;
        }

        protected virtual void LoadTotalItems() {
            // The five card enum names; SpawnItem draws only from these.
            TotalItems = new List<string>();
            TotalItems.Add(DailyChallengeCollectibleType.SumoBlue.ToString());
            TotalItems.Add(DailyChallengeCollectibleType.SumoGreen.ToString());
            TotalItems.Add(DailyChallengeCollectibleType.SumoOrange.ToString());
            TotalItems.Add(DailyChallengeCollectibleType.SumoPurple.ToString());
            TotalItems.Add(DailyChallengeCollectibleType.SumoRed.ToString());
        }
	}
}
