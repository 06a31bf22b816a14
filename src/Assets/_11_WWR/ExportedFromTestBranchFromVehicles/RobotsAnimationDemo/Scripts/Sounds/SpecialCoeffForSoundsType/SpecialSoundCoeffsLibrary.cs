/*
 * Asset that maps sound groups to volume coefficients, read through GetVolumeForType with a linear
 * scan of SpeecialGroups.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds.SpecialCoeffForSoundsType
{
    [CreateAssetMenu(menuName = "RENRELOR/Librarys/" + nameof(SpecialSoundCoeffsLibrary), fileName = nameof(SpecialSoundCoeffsLibrary))]
    public class SpecialSoundCoeffsLibrary : ScriptableObject
    {
        public CustomVolumeSettings[] SpeecialGroups;

        public float GetVolumeForType(SoundGroup group)
        {
            // The group's own coefficient, 1 for a group with no entry.
            foreach (var settings in SpeecialGroups)
            {
                // The first matching entry wins, so a later duplicate of the same group is never
                // read.
                if (settings.Group == group)
                {
                    return settings.VolumeCoeff;
                }
            }
            return 1;
        }
    }
}
