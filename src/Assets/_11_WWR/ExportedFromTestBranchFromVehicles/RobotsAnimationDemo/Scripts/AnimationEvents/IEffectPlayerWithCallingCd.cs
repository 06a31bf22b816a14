/*
 * Contract with one method that plays a step effect and returns a bool.
 */
namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.AnimationEvents
{
    public interface IEffectPlayerWithCallingCd
    {
        bool PlayStepEffect();
    }
}
