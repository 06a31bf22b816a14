/*
 * Asset that returns a step sound for a vehicle class. It picks from that class's clip array with
 * GetRandomItem and falls back to _defaultStepSound when the array is empty.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds
{
    [CreateAssetMenu(menuName = "RENRELOR/Librarys/" + nameof(StepSoundLibrary), fileName = nameof(StepSoundLibrary))]
    public class StepSoundLibrary : ScriptableObject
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
                    // The length check keeps GetRandomItem away from empty arrays; a null array
                    // would throw a NullReferenceException here instead.
                    return _soundForSmallClass.Length > 0 ? _soundForSmallClass.GetRandomItem() : _defaultStepSound;
                case VehicleClass.Medium:
                    return _soundForMediumClass.Length > 0 ? _soundForMediumClass.GetRandomItem() : _defaultStepSound;
                case VehicleClass.Big:
                    return _soundForBigClass.Length > 0 ? _soundForBigClass.GetRandomItem() : _defaultStepSound;
                case VehicleClass.Fighter:
                    return _soundForFighterClass.Length > 0 ? _soundForFighterClass.GetRandomItem() : _defaultStepSound;
                case VehicleClass.None:
                default:
                    Debug.LogError("StepSoundLibrary.GetClipForPlayingByVehicleClass(VehicleClass.None)");
                    return _defaultStepSound;
            }
        }
    }
}
