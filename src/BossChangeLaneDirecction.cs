/*
 * The two sides a boss lane change can go, Right being 0.
 */
namespace Eltanix
{
    public enum BossChangeLaneDirecction
    {
        Right = 0,
        Left
    }
}
