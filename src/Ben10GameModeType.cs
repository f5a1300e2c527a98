namespace Eltanix {
	/// <summary>
	/// Starts at 1: 0 means "no mode" to Ben10LoadingManager.
	/// </summary>
	public enum Ben10GameModeType {
		Splash = 1,
		Init,
		Tap,
		Game,
		Gameplay,
		Story
	}
}
