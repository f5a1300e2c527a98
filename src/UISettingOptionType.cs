/*
 * Options on the settings screen, with Music at 0, then Sound, Notifications and ParentalControl.
 */
namespace Eltanix
{
	public enum UISettingOptionType
	{
		Music = 0,
		Sound,
		Notifications,
		ParentalControl
		
	}
}
