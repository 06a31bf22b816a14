/*
 * Runs the logic of a networked turret consumable by driving the transform, coroutines and photon
 * view of a wrapped Photon behaviour. The constructor stores visuals, sounds, barrels and combat
 * values, splits the total damage among the barrels and squares the watch radius. CanCatch and
 * SetTarget pick a vehicle, RotateToPoint aims, and Attack fires one pooled shell per barrel with
 * effects and sounds. RunAppearingCoroutine starts the launch sequence, which ends in an endless
 * bobbing motion and sets IsAppeard. Death announces the removal and destroys the object on the
 * owning client.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Consumables.BattleItems.BattleTurret.Movers;
using RootForObjectGroups = Common.RootForObjectGroups.RootForObjectGroups;
using ObjectGroupType = Common.RootForObjectGroups.ObjectGroupType;


namespace BattleDroneEnemySearching
{

    public class BattleTurret : IBattleTurret
    {
        /// <summary>
        /// Distance ahead of the barrel that gives the look point for the long shot effect.
        /// </summary>
        private const float DistanceForIntersectionShellEffect = 25;
        /// <summary>
        /// Angle in degrees below which RotateToPoint reports that the aim is reached.
        /// </summary>
        private const float AnglesDegreeAccuracy = 0.3f;

        public float FallingAcceleration { get; }
        public AudioClip DisablingSound { get; }
        public bool IsAppeard { get; private set; }
        public VehicleController Target { get; set; }
        public VehicleController Owner { get; }
        public SearchStrategy SearchStrategy { get; set; }
        public ObscuredInt DamagePerBarrel { get; }
        public bool PhotonViewIsMine 
        { 
            get 
            { 
                return _battleTurret.photonView.isMine; 
            } 
        }
        public Transform TurretTransform 
        { 
            get 
            { 
                return _battleTurret?.transform;
            }
        }


        readonly Photon.MonoBehaviour _battleTurret;
        readonly Transform _rootVisualModel;
        /// <summary>
        /// SetTarget only invokes this action and never assigns Target itself.
        /// </summary>
        readonly Action<VehicleController> _rpcTargetingAction;

        readonly float _movePeriod;
        readonly AnimationCurve _moveCurve;
        readonly ObscuredFloat _rotationSpeed;
        readonly Shell _shellPrefab;
        readonly GameObject _shotFx;
        readonly GameObject _shotFxLong;

        readonly AudioClip _launchSound;
        readonly AudioClip[] _shotSounds;
        readonly Transform[] _barrels;
        readonly int _shotSoundsQuantity;
        readonly float _shotSoundsInterval;
        /// <summary>
        /// Squared watch radius, compared with squared distances so CanCatch needs no square root.
        /// </summary>
        readonly float _sqrWatchRadius;

        /// <summary>
        /// Horizontal direction for idle looking, seeded in Appearing and turned periodically by
        /// RegenerateNewLookDirect.
        /// </summary>
        Vector3 _randomLookDirect;


        public BattleTurret(Photon.MonoBehaviour battleTurret, Transform rootVisualModel, VehicleController owner, System.Action<VehicleController> rpcTargetingAction, float movePeriod, AnimationCurve moveCurve, ObscuredFloat rotationSpeed, Shell shellPrefab, GameObject shotFx, GameObject shotFxLong, AudioClip launchSound, AudioClip[] shotSounds, Transform[] barrels, float fallingAcceleration,
                            AudioClip disablingSound, SearchStrategy searchStrategy, ObscuredFloat damage, ObscuredFloat consumableRadius, int shotSoundsQuantity, float shotSoundsInterval)
        {
            _battleTurret = battleTurret;
            _rootVisualModel = rootVisualModel;
            _rpcTargetingAction = rpcTargetingAction;
            _movePeriod = movePeriod;
            _moveCurve = moveCurve;
            _rotationSpeed = rotationSpeed;
            _shellPrefab = shellPrefab;
            _shotFx = shotFx;
            _shotFxLong = shotFxLong;
            _launchSound = launchSound;
            _shotSounds = shotSounds;
            _barrels = barrels;
            FallingAcceleration = fallingAcceleration;            
            DisablingSound = disablingSound;
            Owner = owner;
            SearchStrategy = searchStrategy;
            // The cast binds before the division, so damage is truncated to an int and then
            // integer-divided. For example, 50.7 over 3 barrels gives 50 / 3 = 16 per barrel. An
            // empty barrel array throws here.
            DamagePerBarrel = (int)(float)damage / _barrels.Length;
            _sqrWatchRadius = (float)consumableRadius * (float)consumableRadius;
            _shotSoundsQuantity = shotSoundsQuantity;
            _shotSoundsInterval = shotSoundsInterval;
        }


        /// <summary>
        /// Barrels fire in order, and each pooled shell is awaited before it is armed. The turret
        /// can be destroyed during that await, so the check after it stops the remaining barrels.
        /// </summary>
        public async Task Attack(float distanceToTarget)
        {
            foreach (var barrel in _barrels)
            {
                if (_shotFx != null)
                    EffectPoolDispatcher.GetFromPool(_shotFx, barrel.position, barrel.rotation);

                var shell = await ShellPoolManager.GetShell(_shellPrefab, barrel.position, barrel.rotation);

                if (_battleTurret.IsDestroid())
                    break;

                shell.Activate(Owner, (int)DamagePerBarrel, Owner.HitMask, -1, GunShellInfo.ShellType.Drone);
                // The shooting distance is truncated to a whole number.
                shell.ShootingDistance = (int)distanceToTarget;

                
                // A quantity below 2 plays one sound at once. Otherwise a coroutine plays the
                // streak over time, and Attack does not wait for it.
                if (_shotSoundsQuantity < 2)
                    PlayShotSound(barrel);
                else
                    _battleTurret.StartCoroutine(PlayStreakOfShotSounds(barrel));

                if (_shotFxLong != null)
                {
                    GameObject instance = EffectPoolDispatcher.GetFromPool(_shotFxLong, barrel.position, barrel.rotation, true, barrel);
                    // Aims the long effect at a point DistanceForIntersectionShellEffect units
                    // along the barrel's forward axis.
                    instance.GetComponent<EffectMover>().SetPointForLook(barrel.position + barrel.forward * DistanceForIntersectionShellEffect);
                }
            }
        }

        /// <summary>
        /// Plays _shotSoundsQuantity sounds with a wait after each one, including the last. For
        /// example, 3 sounds at 0.1 s intervals finish after 0.3 s.
        /// </summary>
        IEnumerator PlayStreakOfShotSounds(Transform barrel)
        {
            int shotsPlayed = 0;

            while (shotsPlayed < _shotSoundsQuantity)
            {
                PlayShotSound(barrel);
                shotsPlayed++;

                yield return new WaitForSeconds(_shotSoundsInterval);
            }
        }

        void PlayShotSound(Transform barrel)
        {
            // Picks a random clip and plays it at 10% above the global sound volume.
            AudioDispatcher.PlayClipAtPosition(_shotSounds.GetRandomItem(), barrel.position, Settings.SoundVolume * 1.1f);
        }

        public void Death()
        {
            // Every client sends the event with the view id, but only the owning client calls
            // PhotonNetwork.Destroy.
            Dispatcher.Send(EventId.CachedBattleConsumableDestroyed, new EventInfo_I(_battleTurret.photonView.viewID));

            if (_battleTurret.photonView.isMine)
                PhotonNetwork.Destroy(_battleTurret.gameObject);
        }

        public void SetTarget(VehicleController target)
        {
            // Only a change of target triggers the action, so repeating the current target sends
            // nothing.
            if (target != Target)
                _rpcTargetingAction(target);
        }

        public bool CanCatch(VehicleController target)
        {
            // Checks run in order and short-circuit: the vehicle must be available with controls
            // on, its turret must lie inside the watch radius, and no obstacle may block the line,
            // with triggers ignored.
            return IsTargetAccessible(target) &&
                Vector3.SqrMagnitude(_battleTurret.transform.position - target.Turret.position) < _sqrWatchRadius &&
                !Physics.Linecast(_battleTurret.transform.position, target.Turret.position, BattleController.ObstacleMask, QueryTriggerInteraction.Ignore);
        }

        public bool HasAccessibleTarget()
        {
            return IsTargetAccessible(Target);
        }

        bool IsTargetAccessible(VehicleController target)
        {
            return target != null && target.IsAvailable && target.GlobalControlSystemIsOn;
        }

        public bool RotateToPoint(Vector3 point)
        {
            // Each call turns the turret at most _rotationSpeed times deltaTime degrees. For
            // example, at 90 degrees per second a 45-degree gap takes about half a second of calls
            // before this returns true.
            Vector3 directionToPoint = (point - _battleTurret.transform.position).normalized;
            Quaternion rotation = Quaternion.LookRotation(directionToPoint, Vector3.up);
            _battleTurret.transform.rotation = Quaternion.RotateTowards(_battleTurret.transform.rotation, rotation, _rotationSpeed * Time.deltaTime);

            return Quaternion.Angle(_battleTurret.transform.rotation, rotation) < AnglesDegreeAccuracy;
        }

        public void ReturnToNormalRotation()
        {
            Transform transform = _battleTurret.transform;
            // Keeps the idle look point at the turret's own height so the rotation stays level.
            Vector3 point = transform.position + _randomLookDirect;
            point.y = transform.position.y;
            // The result is discarded, so each call advances the rotation by only one step.
            RotateToPoint(point);
        }

        public void RunAppearingCoroutine()
        {
            _battleTurret.StartCoroutine(Appearing());
        }

        public void StopAllCoroutine()
        {
            // Stops every coroutine on the behaviour, including the bobbing, the look-direction
            // loop and any sound streaks.
            _battleTurret.StopAllCoroutines();
        }

        /// <summary>
        /// Plays the launch sound, seeds a random horizontal look direction and hides the model for
        /// 1.25 s before showing it. After a further 0.25 s it starts endless bobbing between the
        /// current local position and one 0.21 units lower. IsAppeard turns true about 1.5 s in.
        /// </summary>
        IEnumerator Appearing()
        {
            AudioDispatcher.PlayClipAtPosition(_launchSound, _battleTurret.transform.position , _battleTurret.transform);
            _randomLookDirect = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f)).normalized;
            _battleTurret.StartCoroutine(RegenerateNewLookDirect(0.8f));

            _rootVisualModel.gameObject.SetActive(false);
            yield return new WaitForSeconds(1.25f);
            _rootVisualModel.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.25f);

            _battleTurret.StartCoroutine(SmoothMoveInLocalSpace(_battleTurret.transform.localPosition, _battleTurret.transform.localPosition + Vector3.down * 0.21f, _movePeriod));
            IsAppeard = true;
        }

        // Если periods - отрицательное число, двигаемся бесконечно
        IEnumerator SmoothMoveInLocalSpace(Vector3 startValue, Vector3 peakValue, float periodTime, float periods = -1)
        {
            // Zero is treated like a negative count, and the huge threshold leaves destruction as
            // the practical exit.
            float threshold = periods > 0 ? periods : 1000000f;
            float t = 0f;

            while (!_battleTurret.IsDestroid() && !Mathf.Approximately(t, threshold))
            {
                // t grows by one per periodTime seconds and is clamped at the threshold, so a
                // finite run stops exactly there. The curve value, not t, sets the height.
                t = Mathf.Clamp(t + Time.deltaTime / periodTime, -10f, threshold);
                Vector3 needPos = Vector3.Lerp(startValue, peakValue, _moveCurve.Evaluate(t));

                // Only y is written, so x and z can still change while the turret bobs.
                _battleTurret.transform.localPosition = new Vector3(_battleTurret.transform.localPosition.x, needPos.y, _battleTurret.transform.localPosition.z);

                yield return null;
            }
        }

        IEnumerator RegenerateNewLookDirect(float waitingTime)
        {
            while (true)
            {
                // Turns the look direction every waitingTime seconds. The loop stops only when the
                // behaviour's coroutines are stopped.
                _randomLookDirect = RandomValuesGenerators.Vector3Rotations.LasyRotateOnSharpAngleInXzPlane(_randomLookDirect, 0.35f, 0.8f);
                yield return new WaitForSeconds(waitingTime);
            }
        }


        /// <summary>
        /// Casts up to 10 units upward against terrain. On a hit it returns a point half a unit
        /// below it, otherwise a point 9.5 units above the turret.
        /// </summary>
        Vector3 CalculateAppearingPos()
        {
            Ray ray = new Ray(_battleTurret.transform.position, Vector3.up);

            if (!Physics.Raycast(ray, out RaycastHit hit, 10f, BattleController.TerrainLayerMask))
            {
                return _battleTurret.transform.position + Vector3.up * 9.5f;
            }

            return hit.point + Vector3.down * 0.5f;
        }
    }
}
