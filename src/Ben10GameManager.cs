using UnityEngine;
using GeneraRunnerEngine;

namespace Eltanix {
	/// <summary>
	/// The game's boot object: holds the managers and the current game mode. On start it inits the
	/// daily challenge, loads the store and switches to the Splash scene in Splash mode.
	/// </summary>
	public class Ben10GameManager : Singleton<Ben10GameManager> {
		public Ben10PlayerManager Ben10PlayerManager { get; protected set; } = new Ben10PlayerManager();
		public Ben10StoreManager Ben10StoreManager { get; protected set; } = new Ben10StoreManager();
		public PopUpManager PopUpManager { get; protected set; } = new PopUpManager();
		public GameMode CurrentGameMode { get; protected set; }
		public Ben10LoadingManager LoadingManager { get { return Ben10LoadingManager.Instance; } }
		public DailyChallengeManager DailyChallengeManager { get { return DailyChallengeManager.Instance; } }

		protected virtual void Start() {
			DailyChallengeManager.Init();
			Ben10StoreManager.LoadStore();
			LoadingManager.SwitchScene((int)SceneEnum.Splash, false, (int)Ben10GameModeType.Splash);
		}

		/// <summary>
		/// Finishes the current mode and starts the new one.
		/// </summary>
		public virtual void ChangeGameMode(int gameModeType, GameModeInitialData initialData) {
			if (CurrentGameMode != null) {
				CurrentGameMode.FinishGameMode();
			}
			Debug.Log("[Ben10GameManager] ChangeGameMode: " + (Ben10GameModeType)gameModeType);
			CurrentGameMode = gameModeType == (int)Ben10GameModeType.Story ? new Ben10StoryGameMode(initialData) : new GameMode(gameModeType, initialData);
			CurrentGameMode.StartGameMode();
		}

		public virtual void TapToRun(GameModeInitialData initialData) {
			ChangeGameMode((int)Ben10GameModeType.Game, initialData);
		}
	}
}
