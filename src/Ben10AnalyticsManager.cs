using UnityEngine;

namespace Eltanix {
	/// <summary>
	/// No analytics service is joined here, so events are logged.
	/// </summary>
	public class Ben10AnalyticsManager : Singleton<Ben10AnalyticsManager> {
		public virtual void TrackGameLaunch() {
			Debug.Log("[Ben10AnalyticsManager] TrackGameLaunch");
		}
	}
}
