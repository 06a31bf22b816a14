/*
 * Enum of display states for the aiming tutorial frame: none, hidden, and two shown variants.
 */
namespace Battle.Aiming.AimingTutorial
{
    public enum AimingFrameState
    {
        None,
        Hide,
        ShowOffFrame,
        ShowOnFrame
    }
}
