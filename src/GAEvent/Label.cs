/*
 * Enum of analytics event labels such as accepted, rejected and player level.
 */
namespace GAEvent
{
    public enum Label
    {
        Accepted,
        Rejected,
        ForReward,
        Default,
        PlayerLevel
    }
}
