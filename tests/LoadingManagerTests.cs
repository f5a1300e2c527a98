/*
 * Tests Ben10LoadingManager after a boot: event order and the loading screen's presence, the
 * same-scene guard and its force flag, mode and level data passed through SwitchScene, and reload
 * restarting the mode. SlowGameManager records every ChangeGameMode request and can hold back the
 * base call. This shows that loading waits for an awaited mode and asks for it only once.
 */
using System.Collections.Generic;
using UnityEngine;
using GeneraRunnerEngine;
using Xunit;

namespace Eltanix.Tests {
	public class LoadingManagerTests : GameTest {
		/// <summary>
		/// Holds back the start of awaited modes while HoldModes is set, as a slow mode would.
		/// </summary>
		private class SlowGameManager : Ben10GameManager {
			public bool HoldModes;
			/// <summary>
			/// Holds each requested mode type in call order, held ones included, so a repeated
			/// request would show up as a duplicate.
			/// </summary>
			public List<int> Requested = new List<int>();

			/// <summary>
			/// While HoldModes is set, the request is recorded but no mode starts, so
			/// CurrentGameMode is left unchanged.
			/// </summary>
			public override void ChangeGameMode(int gameModeType, GameModeInitialData initialData) {
				Requested.Add(gameModeType);
				if (!HoldModes) {
					base.ChangeGameMode(gameModeType, initialData);
				}
			}
		}

		[Fact]
		public void SwitchSceneShowsLoadingScreenThenRaisesLoadedAndFinishedAndHidesIt() {
			Boot();
			GameMode splash = Game.CurrentGameMode;
			List<string> events = new List<string>();
			// Each handler notes whether a UILoadingScreenController exists at that moment, so the
			// expected list shows the screen up at load and gone at finish.
			Ben10LoadingManager.OnSceneLoaded = scene => events.Add("loaded " + scene + " screen " + (Object.FindObjectOfType<UILoadingScreenController>() != null));
			System.Action<int, int> finished = (scene, previous) => events.Add("finished " + scene + "," + previous + " screen " + (Object.FindObjectOfType<UILoadingScreenController>() != null));
			// The GameTest constructor clears only OnSceneLoaded, so this static event handler
			// must be removed below or it would fire in later tests.
			Ben10LoadingManager.OnLoadingScreenFinished += finished;

			Game.LoadingManager.SwitchScene((int)SceneEnum.Gameplay);
			RunUntilLoaded();
			Ben10LoadingManager.OnLoadingScreenFinished -= finished;

			Assert.Equal(new[] { "loaded 2 screen True", "finished 2,1 screen False" }, events);
			Assert.Equal((int)SceneEnum.Gameplay, Game.LoadingManager.GetCurrentScene());
			// Tap, the default, goes straight on and starts no mode.
			Assert.Same(splash, Game.CurrentGameMode);
		}

		[Fact]
		public void SwitchToCurrentSceneIsIgnoredUnlessForced() {
			Boot();
			int loads = 0;
			Ben10LoadingManager.OnSceneLoaded = scene => loads++;

			// Already in Splash, so this call loads nothing; the forced call below reloads once.
			Game.LoadingManager.SwitchScene((int)SceneEnum.Splash);
			RunUntilLoaded();
			Assert.Equal(0, loads);

			Game.LoadingManager.SwitchScene((int)SceneEnum.Splash, true);
			RunUntilLoaded();
			Assert.Equal(1, loads);
		}

		[Fact]
		public void GameModeStartsThroughTapToRunWithItsData() {
			Boot();

			// The level id passed last is expected to arrive as InitialData.LevelToInit of the
			// started Game mode.
			Game.LoadingManager.SwitchScene((int)SceneEnum.Gameplay, false, (int)Ben10GameModeType.Game, (int)SectionEnum.CITY, (int)Ben10PopUpType.None, "LVL_0002");
			RunUntilLoaded();

			Assert.Equal((int)Ben10GameModeType.Game, Game.CurrentGameMode.GameModeType);
			Assert.Equal("LVL_0002", Game.CurrentGameMode.InitialData.LevelToInit);
		}

		[Fact]
		public void AwaitedModeIsRequestedOnceAndLoadingWaitsForItToStart() {
			// The objects are built by hand instead of through Boot, so SlowGameManager becomes
			// the manager and HoldModes is set before any frame runs.
			SlowGameManager game = new GameObject("Ben10GameManager").AddComponent<SlowGameManager>();
			new GameObject("Ben10SplashManager").AddComponent<Ben10SplashManager>();
			game.HoldModes = true;
			int loads = 0;
			Ben10LoadingManager.OnSceneLoaded = scene => loads++;

			// After 200 frames Splash has been requested once, nothing has loaded, and loading is
			// still enabled, so loading is waiting on the mode.
			StandInEngine.RunFrames(200);

			Assert.Equal(new List<int> { (int)Ben10GameModeType.Splash }, game.Requested);
			Assert.Equal(0, loads);
			Assert.True(game.LoadingManager.isEnabled);

			game.HoldModes = false;
			// This manual call is the second Splash entry in the list asserted below.
			game.ChangeGameMode((int)Ben10GameModeType.Splash, null);
			RunUntilLoaded();

			Assert.Equal(1, loads);
			Assert.Equal((int)SceneEnum.Splash, game.LoadingManager.GetCurrentScene());

			// Game goes through TapToRun, also once while its start is awaited.
			game.HoldModes = true;
			game.LoadingManager.SwitchScene((int)SceneEnum.Gameplay, false, (int)Ben10GameModeType.Game);
			StandInEngine.RunFrames(200);
			// Game appears once even after 200 held frames.
			Assert.Equal(new List<int> { (int)Ben10GameModeType.Splash, (int)Ben10GameModeType.Splash, (int)Ben10GameModeType.Game }, game.Requested);
		}

		[Fact]
		public void ReloadSceneWithNoModeRestartsTheCurrentMode() {
			PlayerPrefs.SetInt(Ben10SplashManager.TOU_ACCEPTED, 1);
			PlayerPrefs.SetString(Ben10PlayerManager.LEVEL_DATA_PREFIX + Ben10SplashManager.FIRST_LEVEL_ID, "stars:3");
			Boot();
			GameMode init = Game.CurrentGameMode;

			Game.LoadingManager.ReloadScene(0);
			RunUntilLoaded();

			// NotSame shows that a new Init mode object replaced the one from boot.
			Assert.NotSame(init, Game.CurrentGameMode);
			Assert.Equal((int)Ben10GameModeType.Init, Game.CurrentGameMode.GameModeType);
			Assert.Equal((int)SceneEnum.Gameplay, Game.LoadingManager.GetCurrentScene());
		}
	}
}
