/*
 * Two states for the boss hit button, with On as 0.
 */
namespace Eltanix
{
    public enum BossHitButtonState
    {
		On = 0,
        Off
    }
}
