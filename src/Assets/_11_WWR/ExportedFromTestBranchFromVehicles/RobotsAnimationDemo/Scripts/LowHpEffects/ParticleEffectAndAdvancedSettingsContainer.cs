using System;
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LowHpEffects
{
    /// <summary>
    /// Inspector data for size scaling. The defaults 0 and 1 make both maps the identity.
    /// </summary>
    [Serializable]
    public class ParticleEffectAndAdvancedSettingsContainer
    {
        public ParticleSystem Effect;
        public float AdvancedSettingsReactFrameLowValue;
        /// <summary>
        /// Parameter values outside the low..hi frame are clamped to its ends by InverseLerp.
        /// </summary>
        public float AdvancedSettingsReactFrameHiValue = 1f;

        public float StartSizeForLowValue;
        public float StartSizeForHiValue = 1f;
    }
}
