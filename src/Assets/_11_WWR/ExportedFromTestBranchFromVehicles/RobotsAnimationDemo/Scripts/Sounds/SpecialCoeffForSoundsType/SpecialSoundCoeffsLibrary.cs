using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds.SpecialCoeffForSoundsType
{
    /// <summary>
    /// Holds volume settings for each sound group.
    /// </summary>
    [CreateAssetMenu(menuName = "RENRELOR/Librarys/" + nameof(SpecialSoundCoeffsLibrary), fileName = nameof(SpecialSoundCoeffsLibrary))]
    public class SpecialSoundCoeffsLibrary : ScriptableObject
    {
        public CustomVolumeSettings[] SpeecialGroups;

        public float GetVolumeForType(SoundGroup group)
        {
            // Always returns 1 and ignores SpeecialGroups.
            return 1;
        }
    }
}
