/*
 * Effect group that wraps each serialized container in an on/off applier during Awake.
 * SetActualParametrValue passes its value to every applier in array order.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LowHpEffects
{
    public class ReactOnParametrEffectsStandart : ReactOnParametrEffectsBase
    {
        [SerializeField]
        private ParticleEffectAndSettingsContainer[] _effectsAndSettingsContainer;

        /// <summary>
        /// Protected so that ReactOnParametrEffectsAdvanced can replace it with an extended array
        /// after base.Awake.
        /// </summary>
        protected IParametrApplyerForEffect[] ParametrApplyers;

        protected virtual void Awake()
        {
            ParametrApplyers = new IParametrApplyerForEffect[_effectsAndSettingsContainer.Length];
            for (int i = 0; i < _effectsAndSettingsContainer.Length; i++)
            {
                ParametrApplyers[i] = new ParametrApplyerForParticleEffectAndSettingsContainer(_effectsAndSettingsContainer[i]);
            }
        }

        public override void SetActualParametrValue(float newParametrValue)
        {
            foreach (var parametrApplyerForEffect in ParametrApplyers)
            {
                parametrApplyerForEffect.ApplyParametrToEffect(newParametrValue);
            }
        }
    }
}
