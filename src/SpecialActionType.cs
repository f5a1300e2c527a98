/*
 * Moments a special action is tied to, with InitLevel at 0, then FinishLevel and InitApp.
 */
namespace Eltanix
{	
	public enum SpecialActionType
	{
		InitLevel = 0,
		FinishLevel,
		InitApp
	}
}
