/*
 * Enum of vehicle size classes, with None as the zero default plus a Fighter entry.
 */
namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts
{
    public enum VehicleClass
    {
        None,
        Small,
        Medium,
        Big,
        Fighter,
    }
}
