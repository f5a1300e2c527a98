/*
 * Exercises the daily challenge through Game's DailyChallengeManager: cards collected by id,
 * prizes bought free from the store, state saved in PlayerPrefs under dc_items, dc_prizes and
 * dc_last, and the card behaviour placed in a level. Each test calls Boot first, then drives the
 * manager directly or through DailyChallengeCollectible objects run by StandInEngine frames.
 * CollectFive collects one card of each of the five Sumo ids, which together make a full set.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using GeneraRunnerEngine;
using Xunit;

namespace Eltanix.Tests {
	public class DailyChallengeTests : GameTest {
		private const string PRIZE = "SumoSilver";

		private static DailyChallengeManager Manager { get { return Game.DailyChallengeManager; } }

		private static DailyChallengeCollectible Card(Material red) {
			GameObject go = new GameObject("Card");
			go.SetActive(false);
			DailyChallengeCollectible card = go.AddComponent<DailyChallengeCollectible>();
			card.RenderCard = new GameObject("CardRenderer").AddComponent<Renderer>();
			card.RenderCard.transform.parent = go.transform;
			card.CardRed = red;
			// The other colours share one new material, so only the red one can be told apart by
			// identity in Assert.Same.
			card.CardBlue = card.CardGreen = card.CardOrange = card.CardPurple = new Material();
			go.SetActive(true);
			// This frame runs the card's Start and one Update.
			StandInEngine.RunFrames(1);
			return card;
		}

		private static void CollectFive() {
			foreach (string id in new[] { "SumoBlue", "SumoGreen", "SumoOrange", "SumoPurple", "SumoRed" }) {
				Manager.ItemCollected(id);
			}
		}

		[Fact]
		public void FiveCardsCollectedInFiveGamesBuyThePrizeFree() {
			Boot();

			// Each TapToRun starts a fresh Game mode, so the five cards are collected in five
			// separate games.
			for (int game = 0; game < 5; game++) {
				Game.TapToRun(null);
				Card(new Material()).Collide(null);
			}

			// BuyItem writes store_owned_ plus the id as 1 only for a delivered free item, so this
			// shows the prize was bought free.
			Assert.Equal(1, PlayerPrefs.GetInt("store_owned_" + PRIZE));
			Assert.Equal(new List<string> { PRIZE }, Manager.CollectedPrizes);
			Assert.Empty(Manager.CollectedItems);
			Assert.Equal(PRIZE, PlayerPrefs.GetString("dc_prizes"));
		}

		[Fact]
		public void CardTakesSpawnedTypeAndColourSpinsAndIsCollectedOnCollide() {
			Boot();
			// Raised above five so that collecting the fifth card doesn't reward the set and empty
			// CollectedItems, which the first test expects after five.
			Manager.MinCollectedToReward = 6;
			// With four ids taken, SumoRed is the only type left for the card.
			foreach (string id in new[] { "SumoBlue", "SumoGreen", "SumoOrange", "SumoPurple" }) {
				Manager.ItemCollected(id);
			}
			Material red = new Material();

			DailyChallengeCollectible card = Card(red);
			float angle = card.transform.eulerAngles.y;
			StandInEngine.RunFrames(1);

			Assert.Equal("SumoRed", card.GetId());
			Assert.Same(red, card.RenderCard.material);
			// Exactly one Update runs between the two readings, so the angle grows by one
			// RotationSpeed.
			Assert.Equal(angle + card.RotationSpeed, card.transform.eulerAngles.y);

			card.Collide(null);

			Assert.Contains("SumoRed", Manager.CollectedItems);
			// Null means the card's object was destroyed or deactivated, since the stub's
			// FindObjectOfType skips both.
			Assert.Null(Object.FindObjectOfType<DailyChallengeCollectible>());
		}

		[Fact]
		public void CardHidesWhenNoTypeIsLeftForTheLevel() {
			Boot();
			// This spawn uses up the level's one card, so the card built next gets no type.
			Manager.SpawnItem();

			DailyChallengeCollectible card = Card(new Material());

			Assert.False(card.RenderCard.gameObject.activeSelf);
		}

		[Fact]
		public void CollectibleOfDailyTypeCountsTheCardInItsHierarchyOnce() {
			Boot();
			Ben10Collectible collectible = new GameObject("Pickup").AddComponent<Ben10Collectible>();
			collectible.CollectibleType = CollectibleTypeEnum.Eltanix_DailyChallenge;
			GameObject child = new GameObject("Card");
			child.transform.parent = collectible.transform;
			// The card sits in a child, so it must be found through the hierarchy; two Collect
			// calls should still count it once, and a coin without the daily type counts nothing.
			child.AddComponent<DailyChallengeCollectible>().SetId(DailyChallengeCollectibleType.SumoGreen);

			collectible.Collect();
			collectible.Collect();
			new GameObject("Coin").AddComponent<Ben10Collectible>().Collect();

			Assert.Equal(new List<string> { "SumoGreen" }, Manager.CollectedItems);
		}

		[Fact]
		public void OnlyDistinctValidIdsAreKeptAndReloaded() {
			Boot();
			// Every id in TotalItems is made valid, so only the repeat, the empty, the null and
			// SumoGold should be refused.
			Manager.ValidItems.AddRange(Manager.TotalItems);

			Manager.ItemCollected("SumoRed");
			Manager.ItemCollected("SumoRed");
			Manager.ItemCollected("");
			Manager.ItemCollected((string)null);
			Manager.ItemCollected("SumoGold");
			Manager.ItemCollected("SumoBlue");
			Manager.Init(true);

			Assert.Equal("SumoRed,SumoBlue", PlayerPrefs.GetString("dc_items"));
			Assert.Equal(new List<string> { "SumoRed", "SumoBlue" }, Manager.CollectedItems);
		}

		[Fact]
		public void DuringCooldownNoPrizeIsGivenAndInitWipesCards() {
			Boot();
			CollectFive();
			// The first set earned the prize; clearing the owned key shows whether the second set
			// buys it again during the cooldown.
			PlayerPrefs.DeleteKey("store_owned_" + PRIZE);

			CollectFive();

			Assert.Equal(0, PlayerPrefs.GetInt("store_owned_" + PRIZE));
			Assert.Equal(5, Manager.CollectedItems.Count);
			Manager.Init(true);
			Assert.Empty(Manager.CollectedItems);
			Assert.Equal("", PlayerPrefs.GetString("dc_items"));
			Assert.Equal(new List<string> { PRIZE }, Manager.CollectedPrizes);
		}

		[Fact]
		public void FullSetCollectedDuringCooldownEarnsThePrizeAtLaunchAfterIt() {
			Boot();
			CollectFive();
			CollectFive();
			PlayerPrefs.DeleteKey("store_owned_" + PRIZE);
			// Sets the last reward a day back in the invariant format, so the test expects the
			// cooldown to be over at the next boot.
			PlayerPrefs.SetString("dc_last", System.DateTime.Now.AddDays(-1).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));

			// Reset leaves PlayerPrefs untouched, so the following Boot reads the saved cards and
			// date as a relaunch would.
			StandInEngine.Reset();
			Boot();

			Assert.Equal(1, PlayerPrefs.GetInt("store_owned_" + PRIZE));
			Assert.Empty(Manager.CollectedItems);
		}

		[Fact]
		public void PrizesCycleOnceAllAreGiven() {
			Boot();
			// With no cooldown, each set earns the next prize; after both are given, the third set
			// starts the list over.
			Manager.MinHoursToReward = 0;
			Manager.Prizes.Add("SumoGold");

			CollectFive();
			CollectFive();
			Assert.Equal(new List<string> { PRIZE, "SumoGold" }, Manager.CollectedPrizes);

			CollectFive();
			Assert.Equal(new List<string> { PRIZE }, Manager.CollectedPrizes);
		}

		[Fact]
		public void OneUncollectedCardSpawnsPerLevelUntilGameModeStarts() {
			Boot();
			foreach (string id in new[] { "SumoBlue", "SumoGreen", "SumoOrange", "SumoPurple" }) {
				Manager.ItemCollected(id);
			}

			Assert.Equal(DailyChallengeCollectibleType.SumoRed, Manager.SpawnItem());
			// A second spawn in the same mode gives None; a new mode from TapToRun allows one card
			// again.
			Assert.Equal(DailyChallengeCollectibleType.None, Manager.SpawnItem());
			Game.TapToRun(null);
			Assert.Equal(DailyChallengeCollectibleType.SumoRed, Manager.SpawnItem());
		}
	}
}
