/*
 * Asset that returns a landing sound for a vehicle class. It picks a clip from that class's array
 * with GetRandomItem, or returns _defaultStepSound when the array is empty. None and any unlisted
 * class log an error and also get the default.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds
{
    [CreateAssetMenu(menuName = "RENRELOR/Librarys/" + nameof(LandingSoundsLibrary), fileName = nameof(LandingSoundsLibrary))]
    public class LandingSoundsLibrary : ScriptableObject
    {
        [SerializeField]
        private AudioClip _defaultStepSound;
        [SerializeField]
        private AudioClip[] _soundForSmallClass;
        [SerializeField]
        private AudioClip[] _soundForMediumClass;
        [SerializeField]
        private AudioClip[] _soundForBigClass;
        [SerializeField]
        private AudioClip[] _soundForFighterClass;
        
        public AudioClip GetClipForPlayingByVehicleClass(VehicleClass vehicleClass)
        {
            switch (vehicleClass)
            {
                case VehicleClass.Small:
                    return _soundForSmallClass.Length > 0 ? _soundForSmallClass.GetRandomItem() : _defaultStepSound;
                case VehicleClass.Medium:
                    return _soundForMediumClass.Length > 0 ? _soundForMediumClass.GetRandomItem() : _defaultStepSound;
                case VehicleClass.Big:
                    return _soundForBigClass.Length > 0 ? _soundForBigClass.GetRandomItem() : _defaultStepSound;
                case VehicleClass.Fighter:
                    return _soundForFighterClass.Length > 0 ? _soundForFighterClass.GetRandomItem() : _defaultStepSound;
                // None shares the default branch, so it is reported as an error and then falls
                // back to the default clip.
                case VehicleClass.None:
                default:
                    Debug.LogError("StepSoundLibrary.GetClipForPlayingByVehicleClass(VehicleClass.None)");
                    return _defaultStepSound;
            }
        }
    }
}
