/*
 * Collectible types for daily challenges, with None placed last at 5.
 */
namespace Eltanix
{
    public enum DailyChallengeCollectibleType
    {
        SumoBlue = 0,
        SumoGreen,
        SumoOrange,
        SumoPurple,
        SumoRed,
        None
    }
}
