/*
 * Serialized pair of a sound group and its volume multiplier, 1 by default.
 */
using System;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds.SpecialCoeffForSoundsType
{
    [Serializable]
    public class CustomVolumeSettings
    {
        public SoundGroup Group;
        public float VolumeCoeff = 1;
    }
}
