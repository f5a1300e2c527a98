/*
 * Lane offsets as signed counts, negative to the left and positive to the right; None sits apart
 * at -100.
 */
namespace Eltanix
{
    public enum RespawnOffsetLane
    {
        None = -100,
        OneLeft = -1,
        OneRight = 1,
        TwoLeft = -2,
        TwoRight = 2,
        ThreeLeft = -3,
        ThreeRight = 3,
        Zero = 0
    }
}
