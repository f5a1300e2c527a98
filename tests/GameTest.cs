using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eltanix.Tests {
	/// <summary>
	/// Each test starts as a fresh program on a fresh device: no objects, no PlayerPrefs.
	/// </summary>
	public abstract class GameTest {
		protected GameTest() {
			StandInEngine.Reset();
			PlayerPrefs.DeleteAll();
			Ben10LoadingManager.OnSceneLoaded = null;
		}

		protected static Ben10GameManager Game { get { return Ben10GameManager.Instance; } }

		/// <summary>
		/// What the first scenes hold, then frames until the loading settles; returns the log.
		/// </summary>
		protected static string Boot() {
			StringWriter log = new StringWriter();
			TextWriter console = System.Console.Out;
			System.Console.SetOut(log);
			try {
				new GameObject("Ben10GameManager").AddComponent<Ben10GameManager>();
				new GameObject("Ben10SplashManager").AddComponent<Ben10SplashManager>();
				RunUntilLoaded();
			} finally {
				System.Console.SetOut(console);
			}
			return log.ToString();
		}

		protected static void RunUntilLoaded() {
			StandInEngine.RunFrames(1);
			for (int frame = 0; frame < 1000 && Game.LoadingManager.isEnabled; frame++) {
				StandInEngine.RunFrames(1);
			}
		}
	}
}
