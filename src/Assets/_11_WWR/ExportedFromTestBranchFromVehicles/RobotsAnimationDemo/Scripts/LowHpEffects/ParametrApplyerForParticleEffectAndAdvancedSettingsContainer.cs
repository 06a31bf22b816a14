/*
 * Scales a particle system's start size by a parameter. The parameter is first mapped to its place
 * in the container's react frame, and that 0..1 value then lerps between the low and high start
 * sizes.
 */
namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LowHpEffects
{
    public class ParametrApplyerForParticleEffectAndAdvancedSettingsContainer : IParametrApplyerForEffect
    {
        private readonly ParticleEffectAndAdvancedSettingsContainer _effectAndSettingsContainer;

        /// <summary>
        /// MainModule is a struct, but it forwards writes to its particle system, so setting
        /// startSize on this cached copy changes the effect.
        /// </summary>
        private UnityEngine.ParticleSystem.MainModule _effectMainModule;

        public ParametrApplyerForParticleEffectAndAdvancedSettingsContainer(ParticleEffectAndAdvancedSettingsContainer effectAndSettingsContainer)
        {
            _effectAndSettingsContainer = effectAndSettingsContainer;
            _effectMainModule = _effectAndSettingsContainer.Effect.main;
        }

        public void ApplyParametrToEffect(float parametrValue)
        {
            // The parameter's place in the react frame, clamped to 0..1. With a frame of 0.2..0.8, a
            // parameter of 0.5 gives 0.5 and 0.8 or more gives 1.
            var clampedParametr = UnityEngine.Mathf.InverseLerp(_effectAndSettingsContainer.AdvancedSettingsReactFrameLowValue, _effectAndSettingsContainer.AdvancedSettingsReactFrameHiValue, parametrValue);
            SetNewStartSize(clampedParametr);
        }

        private void SetNewStartSize(float parametr)
        {
            // Example: sizes 0.5 and 2 with a parametr of 0.5 give a start size of 1.25.
            _effectMainModule.startSize = UnityEngine.Mathf.Lerp(_effectAndSettingsContainer.StartSizeForLowValue, _effectAndSettingsContainer.StartSizeForHiValue, parametr);
        }
    }
}
