using UnityEngine;
using Eltanix;

namespace Eltanix.Example {
	/// <summary>
	/// The host's part: arguments KEY=VALUE seed PlayerPrefs (a whole number as an int), as a device's
	/// saved preferences would; it creates what the first scenes hold and runs frames until the
	/// loading settles. When the story mode runs, its cinematic ends, as the art would end it.
	/// </summary>
	public static class Program {
		public static void Main(string[] args) {
			foreach (string arg in args) {
				string[] pair = arg.Split(new char[] {'='}, 2);
				int number;
				if (int.TryParse(pair[1], out number)) {
					PlayerPrefs.SetInt(pair[0], number);
				} else {
					PlayerPrefs.SetString(pair[0], pair[1]);
				}
			}

			new GameObject("Ben10GameManager").AddComponent<Ben10GameManager>();
			new GameObject("Ben10SplashManager").AddComponent<Ben10SplashManager>();
			RunUntilLoaded();

			Ben10StoryGameMode story = Ben10GameManager.Instance.CurrentGameMode as Ben10StoryGameMode;
			if (story != null) {
				Debug.Log("[Example] Story " + Ben10StoryGameMode.StoryId + " ends");
				story.FinishStory();
				RunUntilLoaded();
			}

			Debug.Log("[Example] Scene: " + (SceneEnum)Ben10GameManager.Instance.LoadingManager.GetCurrentScene() + ", mode: " + (Ben10GameModeType)Ben10GameManager.Instance.CurrentGameMode.GameModeType + ", level: " + Ben10GameManager.Instance.CurrentGameMode.InitialData.LevelToInit);
		}

		private static void RunUntilLoaded() {
			StandInEngine.RunFrames(1);
			for (int frame = 0; frame < 1000 && Ben10GameManager.Instance.LoadingManager.isEnabled; frame++) {
				StandInEngine.RunFrames(1);
			}
		}
	}
}
