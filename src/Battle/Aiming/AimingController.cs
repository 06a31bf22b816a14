using UnityEngine;

namespace Battle.Aiming
{
    /// <summary>
    /// Aims the owner's weapons: the enemy nearest to the shot point's line, within the weapons'
    /// reach and shooting angle and in sight, is the target; the hit point is kept in the target's
    /// space. Tells the battle when the target changes. While the owner is out of the battle there is none.
    /// </summary>
    public class AimingController : IAimingController
    {
        private readonly VehicleController _owner;

        public AimingController(VehicleController owner)
        {
            _owner = owner;
        }

        public VehicleController Target { get; set; }

        public Vector3 HitInTargetPosition { get; set; }

        public bool IsHeadSeeTarget { get; private set; }

        public bool IsRightHandSeeTarget { get; private set; }

        public bool IsLeftHendSeeTarget { get; private set; }

        public bool CritZoneAimed { get; private set; }

        public void Aiming()
        {
            VehicleController previousTarget = Target;
            Target = null;
            CritZoneAimed = false;
            Transform shotPoint = _owner.ShotPoint;
            float bestAngle = _owner.MaxShootAngle;
            foreach (var vehicle in BattleController.allVehicles.Values)
            {
                if (vehicle == _owner || !_owner.IsAvailable || !vehicle.IsAvailable || VehicleController.AreFriends(_owner, vehicle))
                {
                    continue;
                }
                Vector3 toVehicle = AimPoint(vehicle) - shotPoint.position;
                float angle = Vector3.Angle(shotPoint.forward, toVehicle);
                RaycastHit hit;
                if (angle <= bestAngle && toVehicle.magnitude <= _owner.MaxAimDistance
                    && Physics.Raycast(shotPoint.position, toVehicle.normalized, out hit, _owner.MaxAimDistance, _owner.HitMask)
                    && hit.collider.GetComponentInParent<VehicleController>() == vehicle)
                {
                    bestAngle = angle;
                    Target = vehicle;
                    HitInTargetPosition = vehicle.transform.InverseTransformPoint(hit.point);
                    CritZoneAimed = hit.collider.transform.parent != null && hit.collider.transform.parent.name == "CritZones";
                }
            }
            IsHeadSeeTarget = Sees(_owner.CannonEnd);
            IsRightHandSeeTarget = Sees(_owner.WeaponInRightHandShotPoint);
            IsLeftHendSeeTarget = Sees(_owner.WeaponInLeftHandShotPoint);
            if (Target != previousTarget)
            {
                Dispatcher.Send(EventId.TargetAimed, new EventInfo_IIB(_owner.data.playerId,
                    Target != null ? Target.data.playerId : previousTarget.data.playerId, Target != null));
            }
            if (_owner.IsMain)
            {
                ShowGunSight();
            }
        }

        /// <summary>
        /// The player's reticle in the battle's interface: on the target's aimed point at its distance,
        /// else on what the shot point looks at within reach; hidden while the vehicle is out of the battle.
        /// </summary>
        private void ShowGunSight()
        {
            IGunSight gunSight = BattleGUI.Instance != null ? BattleGUI.Instance.GetComponentInChildren<IGunSight>() : null;
            if (gunSight == null)
            {
                return;
            }
            if (!_owner.IsAvailable)
            {
                gunSight.HideTargetGunSight();
                gunSight.HideStaticGunSight();
                return;
            }
            Transform shotPoint = _owner.ShotPoint;
            if (Target != null)
            {
                gunSight.ShowTargetGunSight(_owner.TargetPosition, Vector3.Distance(shotPoint.position, _owner.TargetPosition));
                return;
            }
            gunSight.HideTargetGunSight();
            RaycastHit hit;
            gunSight.ShowStaticGunSight(Physics.Raycast(shotPoint.position, shotPoint.forward, out hit, _owner.MaxAimDistance, _owner.HitMask)
                ? hit.point : shotPoint.position + shotPoint.forward * _owner.MaxAimDistance);
        }

        private static Vector3 AimPoint(VehicleController vehicle)
        {
            SphereCollider aimCollider = vehicle.ColliderForEnemyAiming;
            return aimCollider != null ? aimCollider.transform.TransformPoint(aimCollider.center) : vehicle.transform.position;
        }

        /// <summary>Nothing stands between the weapon's point and the aimed point but the target.</summary>
        private bool Sees(Transform weaponPoint)
        {
            if (Target == null || weaponPoint == null)
            {
                return false;
            }
            Vector3 toTarget = _owner.TargetPosition - weaponPoint.position;
            RaycastHit hit;
            return !Physics.Raycast(weaponPoint.position, toTarget.normalized, out hit, toTarget.magnitude - 0.01f, _owner.HitMask)
                   || hit.collider.GetComponentInParent<VehicleController>() == Target;
        }
    }
}
