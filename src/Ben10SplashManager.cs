/*
 * Waits for the Splash game mode to start, listening only while the component is enabled. It then
 * records the launch with analytics and starts freeing unused assets. If the terms of use have not
 * been accepted, it shows the terms pop-up; otherwise it continues to either the Gameplay scene or
 * the opening story.
 */
using UnityEngine;

using GeneraRunnerEngine;

namespace Eltanix {
    public class Ben10SplashManager : MonoBehaviour {
        public const string FIRST_LEVEL_ID = "LVL_0001";
        public const string FIRST_STORY_ID = "UI_Cinematic_00";
        /// <summary>
        /// PlayerPrefs key; a missing key or a stored 0 means the terms have not been accepted.
        /// </summary>
        public const string TOU_ACCEPTED = "TOU_ACCEPTED";

        public float TimeToChangeScene = 5f;

        public virtual void Init() {

        }

        protected virtual void OnEnable() {
            BindEvents();
        }

        protected virtual void OnDisable() {
            UnBindEvents();
        }

        protected virtual void BindEvents() {
            GameMode.OnGameModeStarted += HandleOnSplashLoadingFinished;
        }

        protected virtual void UnBindEvents() {
            GameMode.OnGameModeStarted -= HandleOnSplashLoadingFinished;
        }

        /// <summary>
        /// A player with saved data for the first level goes straight to the Gameplay scene in Init
        /// mode. Anyone else first sees the opening story, which then leads into Gameplay on the
        /// first level.
        /// </summary>
        private static void ContinueLoading() {
            if (Ben10GameManager.Instance.Ben10PlayerManager != null && Ben10GameManager.Instance.Ben10PlayerManager.GetLevelPlayerData(FIRST_LEVEL_ID) != null) {
                // forceLoad is false, so if Gameplay is already the current scene the request is
                // ignored.
                Ben10GameManager.Instance.LoadingManager.SwitchScene((int)SceneEnum.Gameplay, false, (int)Ben10GameModeType.Init);
            } else {
                Ben10StoryGameMode.ShowStoryScene(FIRST_STORY_ID, Ben10GameModeType.Gameplay, FIRST_LEVEL_ID);
            }
        }

        protected void HandleOnSplashLoadingFinished(GameMode gameMode) {
            // Other game modes starting are ignored, so this runs once for each Splash start.
            if (gameMode != null && gameMode.GameModeType == (int)Ben10GameModeType.Splash) {
                Ben10AnalyticsManager.Instance.TrackGameLaunch();
                Resources.UnloadUnusedAssets();

                // Only a player who has accepted the terms goes straight on to ContinueLoading
                // from here.
                if (PlayerPrefs.GetInt(TOU_ACCEPTED, 0) == 0) {
                    Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.TermsOfUsePopUp, false);
                } else {
                   ContinueLoading();
                }
            }
        }
    }
}
