/*
 * Moves this mover toward the target's drone position each frame. Inside _maxDistance, the speed
 * is lerped from min to max by relative distance and scaled by the target's speed divided by 100.
 * Beyond that distance it jumps to 80% of the max distance from the target in a single step.
 */
using UnityEngine;

namespace Assets.Scripts.Consumables.BattleItems.BattleTurret.Movers
{
    public class MonoBattleTurretMover : global::Consumables.BattleItems.BattleTurret.Movers.BaseMonoBattleTurretMover
    {
        const float FractionOfMaxDistanceAfterTeleport = 0.8f;

        [SerializeField] float _minSpeed;
        [SerializeField] float _maxSpeed = 10;
        [SerializeField] float _maxDistance = 10;

        protected override void Move()
        {
            Vector3 target = _target.PositionForDrone;

            float distanceWithTarget = (target - transform.position).magnitude;
            float distanceLerp = distanceWithTarget / _maxDistance;
            float levelSpeedFactor = _target.data.speed / 100;

            float distancePerFrame = 0;

            if (distanceLerp < 1)
            {
                float speed = Mathf.Lerp(_minSpeed, _maxSpeed, distanceLerp) * levelSpeedFactor;
                distancePerFrame = speed * Time.deltaTime;
            }
            else
            {
                // For example, with a max distance of 10 and the target 25 away, the step is 25 -
                // 8 = 17, which leaves the mover 8 units away.
                distancePerFrame = Vector3.Distance(_target.PositionForDrone, transform.position) - _maxDistance * FractionOfMaxDistanceAfterTeleport;
            }

            this.transform.position = Vector3.MoveTowards(transform.position, target, distancePerFrame);
        }
    }
}
