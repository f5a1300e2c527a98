/*
 * Runs scene changes as a small state machine: SwitchScene or ReloadScene arms it, and a coroutine
 * ticks every 0.3 seconds, calling the handler that the delegate array holds for the current
 * SceneState. The states run in order: Reset, Preload, Load, Unload, Postload, Ready, Run. Along
 * the way the manager shows the cached loading screen, loads the scene asynchronously while
 * reporting progress, and unloads unused assets. For any mode other than Tap it requests the game
 * mode and waits for GameMode.OnGameModeStarted. It then commits the new scene, raises
 * OnSceneLoaded and OnLoadingScreenFinished, and stops. The object survives scene loads through
 * DontDestroyOnLoad.
 */
using UnityEngine;

using System;
using System.Collections;
using SmartLocalization;
using GeneraRunnerEngine;
using Eltanix;

namespace Eltanix {
	public class Ben10LoadingManager : Singleton<Ben10LoadingManager> {
		protected const string LOADING_PREFAB_RESOURCES_PATH = "UI/Loading/UI_Loading";


		/// <summary>
		/// Raised in the Ready state with the new scene's build index first and the previous one
		/// second.
		/// </summary>
		public static event Action<int, int> OnLoadingScreenFinished;
		public static Action<int> OnSceneLoaded;

		/// <summary>
		/// Stays -1 until Awake reads the active scene; ReloadScene reads it again if the value is
		/// still negative.
		/// </summary>
		private int CurrentScene = -1;
		private int NextScene;
		/// <summary>
		/// Stays -1 until the first accepted SwitchScene copies CurrentScene into it.
		/// </summary>
		private int PreviousScene = -1;
		private AsyncOperation ResourceUnloadTask;
		private AsyncOperation SceneLoadTask;
		public SceneStateEnum SceneState;

		public bool isEnabled;

		private delegate void UpdateDelegate();
		private UpdateDelegate[] UpdateDelegates;
		private IEnumerator UpdateRoutine;

		private UILoadingScreenController CurrentLoadingScreen;
		private UILoadingScreenController CacheLoadingScreen;

		protected int GameModeToStart;
		protected GameModeInitialData GameModeInitialData;
		/// <summary>
		/// Stops Unload from asking for the game mode on every tick while it waits for that mode to
		/// start; SwitchScene clears it for each new load.
		/// </summary>
		protected bool WaitingToGameMode;

		public virtual void Init() {
			
		}

		protected override void Awake() {
			base.Awake();
			
			// The started handler is what moves a non-Tap load out of Unload, so it must be
			// subscribed before any SwitchScene.
			GameMode.OnGameModeStarted += HandleOnGameModeStarted;
			GameMode.OnGameModeFinished += HandleOnGameModeFinished;

			DontDestroyOnLoad(gameObject);

			// Indexed by (int)SceneState, so every state value used here must be below Count.
			UpdateDelegates = new UpdateDelegate[(int)SceneStateEnum.Count];

			UpdateDelegates[(int)SceneStateEnum.Reset] = UpdateSceneReset;
			UpdateDelegates[(int)SceneStateEnum.Preload] = UpdateScenePreload;
			UpdateDelegates[(int)SceneStateEnum.Load] = UpdateSceneLoad;
			UpdateDelegates[(int)SceneStateEnum.Unload] = UpdateSceneUnload;
			UpdateDelegates[(int)SceneStateEnum.Postload] = UpdateScenePostload;
			UpdateDelegates[(int)SceneStateEnum.Ready] = UpdateSceneReady;
			UpdateDelegates[(int)SceneStateEnum.Run] = UpdateSceneRun;

			// Both indices start at the active scene, so a SwitchScene to that same index is
			// ignored unless forceLoad is set.
			NextScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
			CurrentScene = NextScene;
			SceneState = SceneStateEnum.Reset;

			// The loading screen is instantiated only once here, and Preload reuses it for every
			// load.
			CacheScreen();
		}

		public override void OnDestroy() {
			// The GameMode events are static, so unsubscribing keeps them from calling this
			// instance after it is destroyed.
			GameMode.OnGameModeStarted -= HandleOnGameModeStarted;
			GameMode.OnGameModeFinished -= HandleOnGameModeFinished;
			
			isEnabled = false;

			if (UpdateDelegates != null) {
				for (int i = 0, count = UpdateDelegates.Length; i < count; i++) {
					UpdateDelegates[i] = null;
				}
				UpdateDelegates = null;
			}

			base.OnDestroy();
		}

		protected void OnDisable() {
			
		}

		protected void OnEnable() {
			
		}

		protected void Start() {

		}

		/// <summary>
		/// Every tick runs at most one handler, and most handlers advance the state by only one
		/// step. For example, a Tap load whose scene finishes within one tick takes eight ticks
		/// from Reset to Run: Reset, Preload, Load, two Unload ticks, Postload, Ready and Run.
		/// </summary>
		protected IEnumerator UpdateCoroutine() {
			while (isEnabled) {
				// A state with no handler in the array is skipped, and the loop keeps waiting in
				// that state.
				if (UpdateDelegates[(int)SceneState] != null) {
					UpdateDelegates[(int)SceneState]();
				}
				yield return new WaitForSeconds(0.3f);
			}
			yield return null;
		}

		/// <summary>
		/// Forces a reload of the current scene. A gameModeToStart of 0 is replaced by the type of
		/// the running game mode, when there is one.
		/// </summary>
		public void ReloadScene(int gameModeToStart = (int)Ben10GameModeType.Tap, int sectionToOpen = (int)SectionEnum.CITY, int popUpToOpen = (int)Ben10PopUpType.None, string levelToInit = null) {
			if (CurrentScene < 0) {
				CurrentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
			}
			if (gameModeToStart == 0 && Ben10GameManager.Instance.CurrentGameMode != null) {
				gameModeToStart = Ben10GameManager.Instance.CurrentGameMode.GameModeType;
			}
			SwitchScene(CurrentScene, true, gameModeToStart, sectionToOpen, popUpToOpen, levelToInit);
		}

		public void SwitchScene(int nextScene, bool forceLoad = false, int gameModeToStart = (int)Ben10GameModeType.Tap, int sectionToOpen = (int)SectionEnum.CITY, int popUpToOpen = (int)Ben10PopUpType.None, string levelToInit = null) {
			// A request for the current scene is ignored unless forceLoad is set; every accepted
			// call stops the running UpdateCoroutine and starts a new one.
			if (CurrentScene != nextScene || forceLoad) {
				SceneState = SceneStateEnum.Reset;

				// Cleared so that this load makes its own game-mode request in Unload.
				WaitingToGameMode = false;
				GameModeToStart = gameModeToStart;
				this.GameModeInitialData = new GameModeInitialData(sectionToOpen, popUpToOpen, levelToInit);

				isEnabled = true;
				if (UpdateRoutine != null) {
					StopCoroutine(UpdateRoutine);
				}
				UpdateRoutine = UpdateCoroutine();
				StartCoroutine(UpdateRoutine);

				// StartCoroutine runs the first tick at once, and that tick is Reset, which never
				// reads these fields. Preload reads NextScene only on the following tick, so
				// setting the fields after the start still takes effect.
				NextScene = nextScene;
				PreviousScene = CurrentScene;
			}
		}

		public int GetCurrentScene() {
			return CurrentScene;
		}

		private void UpdateSceneReset() {
			// Dropping the reference lets Preload take the cached loading screen again.
			CurrentLoadingScreen = null;

			System.GC.Collect();

			SceneState = SceneStateEnum.Preload;
		}

		private void UpdateScenePreload() {

			// Both branches start the same asynchronous load; the cached screen only adds the
			// visible progress display.
			if (CurrentLoadingScreen == null) {

				CurrentLoadingScreen = CacheLoadingScreen;
				if (CurrentLoadingScreen != null) {
					CurrentLoadingScreen.StartLoading();
					SceneLoadTask = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(NextScene);
					SceneState = SceneStateEnum.Load;
				}
				else {
					SceneLoadTask = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(NextScene);
					SceneState = SceneStateEnum.Load;
				}

					

			}


		}

		private void UpdateSceneLoad() {
			// Until the load is done, its progress value is passed to the loading screen on each
			// tick.
			if (SceneLoadTask.isDone) {
				Debug.Log("loading DONE");
				SceneState = SceneStateEnum.Unload;
			}
			else {
				if (CurrentLoadingScreen != null) {
					CurrentLoadingScreen.UpdateLoadingState(SceneLoadTask.progress);
				}
				Debug.Log("loading....");
			}
		}

		private void UpdateSceneUnload() {
			// The first tick starts UnloadUnusedAssets, and later ticks poll it until it is done.
			if (ResourceUnloadTask == null) {
				ResourceUnloadTask = Resources.UnloadUnusedAssets();
			}
			else if (ResourceUnloadTask.isDone){
				ResourceUnloadTask = null;
				// Tap goes straight to Postload. Game is requested once through TapToRun, any other
				// mode once through ChangeGameMode, and the state stays in Unload until
				// HandleOnGameModeStarted sees that mode start.
				if (GameModeToStart != (int)Ben10GameModeType.Tap){
					if (GameModeToStart == (int)Ben10GameModeType.Game && !WaitingToGameMode) {
						WaitingToGameMode = true;
						Ben10GameManager.Instance.TapToRun(this.GameModeInitialData);
					} else if (!WaitingToGameMode) {
						WaitingToGameMode = true;
						Ben10GameManager.Instance.ChangeGameMode(GameModeToStart, this.GameModeInitialData);
					}
				}
				else {
					SceneState = SceneStateEnum.Postload;
				}
			}
		}

		/// <summary>
		/// Passes CurrentScene, which holds the new scene only once Postload has copied NextScene
		/// into it.
		/// </summary>
		public void RaiseOnSceneLoaded() {
			if (OnSceneLoaded != null) {
				OnSceneLoaded.Invoke(CurrentScene);
			}
		}
		
		private void UpdateScenePostload() {
			// CurrentScene is committed before OnSceneLoaded is raised, so listeners receive the
			// new index.
			SceneState = SceneStateEnum.Ready;
			GameModeToStart = 0;
			CurrentScene = NextScene;

			RaiseOnSceneLoaded();
		}

		private void UpdateSceneReady() {
			// Stops the loading screen, collects garbage, then reports the new and previous scene
			// indices before entering Run.
			if (CurrentLoadingScreen != null) {
				CurrentLoadingScreen.Stop();
			}

			System.GC.Collect();

			if (OnLoadingScreenFinished != null) {
				OnLoadingScreenFinished(CurrentScene, PreviousScene);
			}

			SceneState = SceneStateEnum.Run;
		}

		private void UpdateSceneRun() {
			if (CurrentScene != NextScene) {
				SceneState = SceneStateEnum.Reset;
			}
			// Run ends the load: the loop flag is cleared and the coroutine is stopped, so nothing
			// ticks until the next SwitchScene.
			isEnabled = false;

			StopCoroutine(UpdateRoutine);
		}


		private void CacheScreen() {

			// Loads the prefab from Resources, instantiates its UILoadingScreenController and
			// keeps the copy inactive until Preload starts it.
			GameObject pref = (GameObject)Resources.Load(LOADING_PREFAB_RESOURCES_PATH);
			UILoadingScreenController loading = Instantiate(pref.GetComponent<UILoadingScreenController>());
			loading.gameObject.SetActive(false);
			CacheLoadingScreen = loading;
	
		}

		/// <summary>
		/// Acts only while in Unload, and only when the mode that started matches the non-Tap mode
		/// this load requested; any other start is ignored.
		/// </summary>
		protected virtual void HandleOnGameModeStarted(GameMode gameMode) {
			if (gameMode != null && GameModeToStart != (int)Ben10GameModeType.Tap && gameMode.GameModeType == GameModeToStart && SceneState == SceneStateEnum.Unload) {
				Debug.LogError("[Ben10LoadingManager] GameModeStarted: " + (Ben10GameModeType)GameModeToStart);
				SceneState = SceneStateEnum.Postload;
			}
		}
		
		protected virtual void HandleOnGameModeFinished(GameMode gameMode){

		}
	}
}
