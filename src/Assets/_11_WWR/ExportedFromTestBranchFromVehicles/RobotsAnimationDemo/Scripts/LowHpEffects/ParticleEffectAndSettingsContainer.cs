/*
 * Pairs a particle system with the 0..1 threshold at or below which it plays.
 */
using System;
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.LowHpEffects
{
    [Serializable]
    public class ParticleEffectAndSettingsContainer
    {
        public ParticleSystem Effect;

        [Range(0, 1)]
        public float LowThresholdInPercent;
    }
}
