/*
 * Enum of settings categories whose only member is None.
 */
namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.HelpTools.SpecialProgectSettings
{
    public enum SettingsCetegory
    {
        None,
    }
}
