/*
 * States a boss moves between, from None at 0 through moving, shooting and hurt states to three
 * dying variants.
 */
namespace Eltanix
{
	public enum BossStateEnum
    {
		None = 0,
        Advance,
        Attack,
        Landing,
        GoUp,
        Idle,
        Hurt,
        Shoot,
        GoDown,
        ShootCharge,
        IdleShoot,
        ChangeLaneRight,
        ChangeLaneLeft,
        GroundShoot,
        GroundChargeShoot,
        GroundIdle,
        Die,
        DieAdvance,
        DieLanding
	}
}
