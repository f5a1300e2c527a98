/*
 * Daily challenge prize kinds, where SumoSilver at 0 is the only member.
 */
namespace Eltanix
{
    public enum DailyChallengePrizeType
    {
        SumoSilver = 0
    }
}
