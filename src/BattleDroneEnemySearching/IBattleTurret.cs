/*
 * Contract for a battle turret owned by a vehicle: it holds a target and a search strategy,
 * exposes damage per barrel as an anti-cheat obscured int, and offers an awaitable attack given
 * the distance to the target, targeting checks, rotation toward a point and back to normal,
 * control of its appearing coroutine, and death.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Threading.Tasks;
using UnityEngine;

namespace BattleDroneEnemySearching
{
    public interface IBattleTurret
    {
        VehicleController Owner { get; }
        VehicleController Target { get; set; }
        SearchStrategy SearchStrategy { get; set; }
        ObscuredInt DamagePerBarrel { get; }
        bool PhotonViewIsMine { get; }
        Transform TurretTransform { get; }
        float FallingAcceleration { get; }
        AudioClip DisablingSound { get; }

        Task Attack(float distanceToTarget);
        void Death();
        void SetTarget(VehicleController target);
        bool CanCatch(VehicleController target);
        bool HasAccessibleTarget();
        bool RotateToPoint(Vector3 point);
        void ReturnToNormalRotation();
        bool IsAppeard { get; }
        void RunAppearingCoroutine();
        void StopAllCoroutine();
    }
}
