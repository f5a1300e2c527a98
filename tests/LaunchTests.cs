/*
 * Boots the game from an empty device and checks where launch leads, depending on PlayerPrefs.
 * With no terms accepted, it stops on the terms popup in Splash. With terms accepted and saved
 * data for the first level, it goes to Gameplay in Init mode. With terms accepted but no level
 * data, it shows the opening story and then the first level.
 */
using UnityEngine;
using GeneraRunnerEngine;
using Xunit;

namespace Eltanix.Tests {
	public class LaunchTests : GameTest {
		[Fact]
		public void BootShowsLoadingThenSplashSceneInSplashModeAndTracksLaunch() {
			// Boot redirects console output while booting, so these log lines must be written
			// during boot itself.
			string log = Boot();

			Assert.Contains("[UILoadingScreenController] Loading screen shown", log);
			Assert.Contains("[Ben10AnalyticsManager] TrackGameLaunch", log);
			Assert.Equal((int)SceneEnum.Splash, Game.LoadingManager.GetCurrentScene());
			Assert.Equal((int)Ben10GameModeType.Splash, Game.CurrentGameMode.GameModeType);
		}

		[Fact]
		public void NewInstallShowsTermsOfUseAndStopsThere() {
			Boot();

			Assert.Equal((int)Ben10PopUpType.TermsOfUsePopUp, Game.PopUpManager.ShownPopUp);
			Assert.Equal((int)SceneEnum.Splash, Game.LoadingManager.GetCurrentScene());
			Assert.False(Game.LoadingManager.isEnabled);
		}

		[Fact]
		public void ReturningPlayerGoesToGameplayInInitMode() {
			// Together with the next line, this marks a returning player: terms accepted and saved
			// data stored under the first level's key.
			PlayerPrefs.SetInt(Ben10SplashManager.TOU_ACCEPTED, 1);
			PlayerPrefs.SetString(Ben10PlayerManager.LEVEL_DATA_PREFIX + Ben10SplashManager.FIRST_LEVEL_ID, "stars:3");

			Boot();

			Assert.Equal((int)SceneEnum.Gameplay, Game.LoadingManager.GetCurrentScene());
			Assert.Equal((int)Ben10GameModeType.Init, Game.CurrentGameMode.GameModeType);
			// Expects ShownPopUp at -1, so no terms popup was raised.
			Assert.Equal(-1, Game.PopUpManager.ShownPopUp);
		}

		[Fact]
		public void NewPlayerSeesOpeningStoryThenFirstLevelInGameplayMode() {
			PlayerPrefs.SetInt(Ben10SplashManager.TOU_ACCEPTED, 1);

			Boot();

			Assert.Equal((int)SceneEnum.Story, Game.LoadingManager.GetCurrentScene());
			Ben10StoryGameMode story = Assert.IsType<Ben10StoryGameMode>(Game.CurrentGameMode);
			Assert.Equal(Ben10SplashManager.FIRST_STORY_ID, Ben10StoryGameMode.StoryId);

			// FinishStory only starts the next switch; RunUntilLoaded then runs frames until
			// loading stops, so the asserts below see the settled scene.
			story.FinishStory();
			RunUntilLoaded();

			Assert.Equal((int)SceneEnum.Gameplay, Game.LoadingManager.GetCurrentScene());
			Assert.Equal((int)Ben10GameModeType.Gameplay, Game.CurrentGameMode.GameModeType);
			Assert.Equal(Ben10SplashManager.FIRST_LEVEL_ID, Game.CurrentGameMode.InitialData.LevelToInit);
		}
	}
}
