/*
 * Asset that picks a collision sound from per-material clip arrays. The passive object's material
 * selects the array. An empty array yields null, and a material with no case logs an error and
 * also yields null.
 */
using Battle.ColliderMarker;
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds
{
    [CreateAssetMenu(menuName = "RENRELOR/Librarys/" + nameof(CollisionSoundsLibrary), fileName = nameof(CollisionSoundsLibrary))]
    public class CollisionSoundsLibrary : ScriptableObject
    {
        [SerializeField]
        private AudioClip[] _soundForMetallAndMetallCollision;
        [SerializeField]
        private AudioClip[] _soundForMetallAndGroundCollision;
        [SerializeField]
        private AudioClip[] _soundForMetallAndWoodCollision;
        [SerializeField]
        private AudioClip[] _soundForMetallAndRockCollision;
        [SerializeField]
        private AudioClip[] _soundForMetallAndStandartCollision;
        
        public AudioClip GetClipForPlayingCollisionObjectsType(ColliderMark.MaterialType activeObj, ColliderMark.MaterialType passiveObj)
        {
            // The incoming activeObj is replaced with Metal, so the Metal branch is always taken
            // and only passiveObj decides the clip.
            activeObj = ColliderMark.MaterialType.Metal;
            if (activeObj == ColliderMark.MaterialType.Metal)
            {
                switch (passiveObj)
                {
                    case ColliderMark.MaterialType.Metal:
                        // GetRandomItem is only called on non-empty arrays. Callers such as
                        // VehicleCollisionAudioController check the result for null before playing
                        // it.
                        return _soundForMetallAndMetallCollision.Length > 0 ? _soundForMetallAndMetallCollision.GetRandomItem() : null;
                    case ColliderMark.MaterialType.Ground:
                        return _soundForMetallAndGroundCollision.Length > 0 ? _soundForMetallAndGroundCollision.GetRandomItem() : null;
                    case ColliderMark.MaterialType.Wood:
                        return _soundForMetallAndWoodCollision.Length > 0 ? _soundForMetallAndWoodCollision.GetRandomItem() : null;
                    case ColliderMark.MaterialType.Rock:
                        return _soundForMetallAndRockCollision.Length > 0 ? _soundForMetallAndRockCollision.GetRandomItem() : null;
                    case ColliderMark.MaterialType.Standart:
                        return _soundForMetallAndStandartCollision.Length > 0 ? _soundForMetallAndStandartCollision.GetRandomItem() : null;
                }
            }

            // Reached for any passive material outside the five listed cases.
            Debug.LogError("CollisionSoundsLibrary.GetClipForPlayingCollisionObjectsType(???)");
            return null;
        }
    }
}
