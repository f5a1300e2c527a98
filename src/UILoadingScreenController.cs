using UnityEngine;

namespace Eltanix {
	/// <summary>
	/// The loading screen: shown while a scene switch runs, hidden when it is stopped.
	/// </summary>
	public class UILoadingScreenController : MonoBehaviour {
		public float Progress { get; protected set; }

		public virtual void StartLoading() {
			Progress = 0f;
			gameObject.SetActive(true);
			Debug.Log("[UILoadingScreenController] Loading screen shown");
		}

		public virtual void UpdateLoadingState(float progress) {
			Progress = progress;
		}

		public virtual void Stop() {
			gameObject.SetActive(false);
			Debug.Log("[UILoadingScreenController] Loading screen hidden");
		}
	}
}
