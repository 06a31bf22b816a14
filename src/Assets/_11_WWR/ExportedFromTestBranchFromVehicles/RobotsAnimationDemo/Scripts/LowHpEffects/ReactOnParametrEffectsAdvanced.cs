/*
 * Extends the standard effect group with size-scaling effects. After the base Awake builds the
 * on/off appliers, this Awake builds a longer array that holds those first, followed by one
 * start-size applier per advanced container. It then swaps that array into ParametrApplyers.
 */
namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LowHpEffects
{
    public class ReactOnParametrEffectsAdvanced : ReactOnParametrEffectsStandart
    {
        [UnityEngine.SerializeField]
        private ParticleEffectAndAdvancedSettingsContainer[] _effectsAndAdvancedSettingsContainer;
        
        protected override void Awake()
        {
            // This call must come first, because the copy below reads the array that base Awake
            // creates.
            base.Awake();
            var advancedStandartParametrAppliers = new IParametrApplyerForEffect[ParametrApplyers.Length +
                                                                                 _effectsAndAdvancedSettingsContainer.Length];
            for (int i = 0; i < ParametrApplyers.Length; i++)
            {
                advancedStandartParametrAppliers[i] = ParametrApplyers[i];
            }
            for (int i = ParametrApplyers.Length; i < advancedStandartParametrAppliers.Length; i++)
            {
                advancedStandartParametrAppliers[i] =
                    new ParametrApplyerForParticleEffectAndAdvancedSettingsContainer(
                        _effectsAndAdvancedSettingsContainer[i - ParametrApplyers.Length]);
            }
            ParametrApplyers = advancedStandartParametrAppliers;
        }
    }
}
