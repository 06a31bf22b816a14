/*
 * Turns a particle system on or off by comparing the parameter with the container's threshold. It
 * calls Play only when the system is not playing and Stop only when it is.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LowHpEffects
{
    public class ParametrApplyerForParticleEffectAndSettingsContainer : IParametrApplyerForEffect
    {
        private readonly ParticleEffectAndSettingsContainer _effectAndSettingsContainer;

        public ParametrApplyerForParticleEffectAndSettingsContainer(
            ParticleEffectAndSettingsContainer effectAndSettingsContainer)
        {
            _effectAndSettingsContainer = effectAndSettingsContainer;
        }

        public void ApplyParametrToEffect(float parametrValue)
        {
            // Plays at or below the threshold: with a threshold of 0.3, a value of 0.3 plays and
            // 0.31 stops.
            var needState = _effectAndSettingsContainer.LowThresholdInPercent >= parametrValue;
            SetActiveStateForEffect(_effectAndSettingsContainer.Effect, needState);
        }

        private void SetActiveStateForEffect(ParticleSystem effect, bool needState)
        {
            if (needState)
            {
                if (!effect.isPlaying)
                {
                    effect.Play();
                }
            }
            else
            {
                 if (effect.isPlaying)
                 {
                     effect.Stop();
                 }
            }
        }
    }
}
