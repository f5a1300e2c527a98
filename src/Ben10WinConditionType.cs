/*
 * Kinds of goal that can win a level, with None at 0 as the enum's default value.
 */
namespace Eltanix
{
    public enum Ben10WinConditionType
    {
        None = 0,
        Meters,
        Time,
        Coins,
        KillEnemies,
        KillEnemiesByType,
        KillEnemiesByAction,
        Score,
        Altitude,
        Collect,
        Action,
        Transformations,
        BossHit,
        HexHit
    }
}
