/*
 * Plays collision sounds for the player's own vehicle. Each OnCollisionEnter goes through
 * ReactOnCollision, which rate-limits by time and by the object hit. It then looks up the
 * collider's material mark and asks CollisionSoundsLibrary for a clip. The clip plays at this
 * transform with the collision volume coefficient.
 */
using Battle.ColliderMarker;
using UnityEngine;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds.SpecialCoeffForSoundsType;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds
{
    public class VehicleCollisionAudioController : MonoBehaviour
    {
        private const float MIN_INTERVAL_FOR_COLLISION_FOR_DIFFERENT_OBJECTS = 0.2f;
        private const float MIN_INTERVAL_FOR_COLLISION_FOR_ONE_OBJECTS = 1;

        [SerializeField]
        private CollisionSoundsLibrary _collisionSoundsLibrary;
        [SerializeField]
        private VehicleController _owner;
        
        /// <summary>
        /// Set from Time.time in Awake, so collisions in the first 0.2 seconds after Awake are
        /// ignored.
        /// </summary>
        private double _lastCollisionTime;
        private GameObject _lastCollisionObject;

        private void Awake()
        {
            _lastCollisionTime = Time.time;
        }
        
        private void OnCollisionEnter(Collision collision)
        {
            ReactOnCollision(collision);
        }

        protected virtual void ReactOnCollision(Collision collision)
        {
            if (!_owner.IsMain && _owner.IsAvailable)
            {
                // Only the player's own vehicle sounds its collisions.
                Destroy(this);
                return;
            }
            var objectForCollision = collision.collider.gameObject;
            var timeFromLastCollision = (Time.time - _lastCollisionTime);
            // Any collision within 0.2 s of the last accepted one is skipped, and the same object
            // is skipped for 1 s. For example, at 0.5 s a new object plays but the previous one
            // does not.
            if (timeFromLastCollision < MIN_INTERVAL_FOR_COLLISION_FOR_DIFFERENT_OBJECTS ||
                timeFromLastCollision < MIN_INTERVAL_FOR_COLLISION_FOR_ONE_OBJECTS && objectForCollision == _lastCollisionObject)
            {
                return;
            }
            // Updated only for collisions that pass the interval check, so skipped collisions do
            // not extend the quiet period.
            _lastCollisionObject = objectForCollision;
            _lastCollisionTime = Time.time;
            var colliderMark = BattleController.Instance.GetColliderMarker().GetMarkByCollider(collision.collider);
            var clipForPlayInCollisionAction = _collisionSoundsLibrary.GetClipForPlayingCollisionObjectsType(ColliderMark.MaterialType.Metal, colliderMark.ColliderMaterial);
            if (clipForPlayInCollisionAction != null)
            {
                AudioDispatcher.PlayClipAtPosition(clipForPlayInCollisionAction, transform.position, HardCodeVolumeCoeffs.COLLISION_VOLUME_COEFF);
            }
        }

        /// <summary>
        /// OnValidate runs in the editor and fills an unassigned owner from this object or, failing
        /// that, from a parent.
        /// </summary>
        private void OnValidate()
        {
            if (_owner == null)
            {
                _owner = GetComponent<VehicleController>();
            }
            if (_owner == null)
            {
                _owner = GetComponentInParent<VehicleController>();
            }
        }
    }
}
