/*
 * Contract for passing a single float parameter value into an effect.
 */
namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LowHpEffects
{
    public interface IParametrApplyerForEffect
    {
        void ApplyParametrToEffect(float parametrValue);
    }
}
