/*
 * Runs a networked walking robot whose movement is animation-driven. On the owning client,
 * FixedUpdate turns axis input into one normalized world direction and hands it to the visual
 * controller; for bots it uses the bot's wanted direction instead. Turret input turns a camera
 * root and the spine. Firing alternates hands by a shot counter: PrimaryFire fires locally,
 * StartBurst broadcasts the hand and target, and remote copies replay it, while the Shoot RPC
 * resolves hit effects, sounds and damage events. OnPhotonInstantiate must finish before movement
 * or root-motion updates run, because it creates the root motion controller and collects bound
 * points; death and respawn toggle physics and colliders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds;
using Battle.VehicleControllers.VehiclesComponents;
using ExitGames.Client.Photon;
using global::ClipMaker;
using UnityEngine;
using SpecialCoeffForSoundsType = Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds.SpecialCoeffForSoundsType;
using Object = UnityEngine.Object;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.WWR_move;
using Assets.Scripts;
using Assets.Scripts.Battle.VehicleControllers.VehiclesComponents;
using Photon;

namespace Battle.VehicleControllers
{
    public class RobotController : VehicleController,
            IHaveRootMotionController
    {
        #region SerializeFields
        /// <summary>
        /// For the main vehicle, OnPhotonInstantiate parents the battle camera to this point with
        /// zero local position, so the camera follows it.
        /// </summary>
        [SerializeField] protected Transform pointInHierarchyForCamera;
        /// <summary>
        /// CameraRootRotation turns this around world up by turret input, ResetCameraRootHierarcy
        /// realigns it with the body, and CameraInModelLookDirection exposes it.
        /// </summary>
        [SerializeField] protected Transform pointInHierarchyCameraRootForRotation;
        /// <summary>
        /// Switched into free rotation on the owning client after instantiation; its rotation is
        /// realigned with the body on each camera-root reset.
        /// </summary>
        [SerializeField] protected BaseMonoLogicHierarchy LogicHierarchy;
        /// <summary>
        /// Receives movement directions, spine angles, weapon use, death and reset, and supplies
        /// both hands' shot points, so it must be assigned for nearly every method here.
        /// </summary>
        [SerializeField] protected BaseMonoRobotVisualController RobotVisualController;
        /// <summary>
        /// Looked up by vehicle id to give the visual controller its speed borders; when
        /// unassigned, InitRobotVisualController logs and skips the visual controller's Init.
        /// </summary>
        [SerializeField] protected RobotsSpeedTable RobotsSpeeds;
        [SerializeField] protected SpecialPointsForAimingContainerBase SpecialPointsForAimingContainer;
        /// <summary>
        /// Serves as Turret: its local x Euler angle is reported as the turret rotation, and
        /// ApplyState writes the networked turret rotation into it.
        /// </summary>
        [SerializeField] protected Transform RobotSpine;
        /// <summary>
        /// ShotPoint returns this only on the owning client; other copies aim from lookPoint.
        /// </summary>
        [SerializeField] protected Transform RobotShotPoint;
        [SerializeField] protected Transform cannonEnd;
        #endregion

        #region Fields
        /// <summary>
        /// Degrees added per call for each unit of turret axis input, e.g. axis 0.5 gives a 90
        /// degree step; also bound to the spine rotation speed.
        /// </summary>
        public float CameraRotationSpeed = 180;

        /// <summary>
        /// GetHeating returns this for every shell type, ignoring its argument.
        /// </summary>
        [SerializeField] protected float gunHeatPerShot = 0.02f;
        /// <summary>
        /// GetCooling returns this for every shell type.
        /// </summary>
        [SerializeField] protected float coolingSpeed = 0.2f;


        /// <summary>
        /// Filled on first read of SuperWeaponPoint by a path lookup, then reused.
        /// </summary>
        private Transform _superWeaponPoint;

        [HideInInspector] public GameObject tankHitPrefab;

        [HideInInspector] public GameObject terrainHitPrefab;

        public ShieldPointInfo InfoAboutShieldPoint;

        [HideInInspector] public AudioClip[] collisionSounds;

        public AudioClip PreDeathSound;


        protected const float MOVEMENT_SPEED_THRESHOLD = 0.01f;
        protected const float SKIDMARK_SPEED_THRESHOLD = 0.5f;

        /// <summary>
        /// Seconds between starting the death animation and raising the death event in
        /// VehicleTakeDeadlyDamage.
        /// </summary>
        protected const float DEAFAULT_DEATH_ANIMATION_TIME = 1.75f;


        protected float curSpeed;
        protected float curMaxRotationSpeed;
        protected Vector3 requiredLocalVelocity;
        protected Vector3 requiredLocalAngularVelocity;

        protected Transform indicatorPoint;


        protected Transform critZones;
        protected Transform bumper;

        const float CORRECTION_TIME = 0.5f;

        const float ODOMETER_RATIO = 1.5f;

        const float IT_SPEED_RATIO = 10f;
        const float FT_SPEED_RATIO = 8f;
        const float TW_SPEED_RATIO = 12f;
        const float AR_SPEED_RATIO = 10f;

        /// <summary>
        /// Returned for both SpeedRatio and SpeedRatioLegacy, so the two always agree.
        /// </summary>
        const float WWR_SPEED_RATIO = 10f;

        const float MF_SPEED_RATIO = 2f;


        /// <summary>
        /// Exposed through MaxShootAngle.
        /// </summary>
        const float MAX_SHOOT_ANGLE = 30;

        protected Wheel[] wheels;

        /// <summary>
        /// Eight points from the body mesh bounds, built once at instantiation; BoundPointsToList
        /// transforms them through Body on every call, so it needs them built first.
        /// </summary>
        private List<Vector3> bodyBoundPoints;

        /// <summary>
        /// Created in OnPhotonInstantiate from the first child Animator;
        /// UpdateForNoMonoBehaviourComponents calls UpdateValue on it, so it must exist by then.
        /// </summary>
        protected RootMotionController _rootMotionController;

        private SphereCollider _sphereColliderForOtherAiming;

        #endregion

        /// <summary>
        /// Total spine yaw in degrees from turret input since the last reset; RotateSpineToValue
        /// receives this sum, not the step. It is zeroed at instantiation for the main vehicle and
        /// on respawn.
        /// </summary>
        protected float _currentCameraDeltaRotation;

        public RootMotionController GetRootMotionController()
        {
            return _rootMotionController;
        }

        /// <summary>
        /// Post-incremented by each PrimaryFire; its parity decides which hand is tried first, and
        /// StartBurst reads the value of the last shot as counter minus one.
        /// </summary>
        private int _shootsCounter;

        public override Transform Turret
        {
            get { return RobotSpine; }
            set { RobotSpine = value; }
        }

        public override Vector3 PositionForDrone
        {
            get { return transform.position + Vector3.up * 8f; }
        }

        public override Vector3 LookDirection
        {
            get
            {
                return ShotPoint.forward;
            }
        }

        public override Transform CameraInModelLookDirection
        {
            get { return pointInHierarchyCameraRootForRotation; }
        }

        public override Transform CameraForwardPoint
        {
            get { return ShotPoint; }
        }

        public override Transform CameraBackPoint
        {
            get { return ForCam; }
        }

        public override Transform ShotPoint
        {
            // The owner aims from the robot's own shot point, other copies from lookPoint; the
            // setter always writes the robot point, whichever one the getter returns.
            get { return IsMine ? RobotShotPoint : lookPoint; }
            set { RobotShotPoint = value; }
        }

        public override SpecialPointsForAimingContainerBase SpecialPointsForAiming
        {
            get { return SpecialPointsForAimingContainer; }
        }

        public override Transform WeaponInRightHandShotPoint
        {
            get { return RobotVisualController.GetWeaponInRightHandShotPoint(); }
        }

        public override Transform WeaponInLeftHandShotPoint
        {
            get { return RobotVisualController.GetWeaponInLeftHandShotPoint(); }
        }

        public override Transform CannonEnd
        {
            // When no cannon end is assigned in the inspector, it is found by child path on first
            // use and cached.
            get { return cannonEnd ?? (cannonEnd = transform.Find("Body/Turret/CannonEnd")); }
        }

        public override SphereCollider ColliderForEnemyAiming
        {
            get { return _sphereColliderForOtherAiming; }
        }

        public override Transform Body
        {
            get { return transform; }
        }

        private Transform SuperWeaponPoint
        {
            get
            {
                // Filled lazily from the head FX point path, then reused for super weapon shots.
                return _superWeaponPoint ?? (_superWeaponPoint =
                           FindShotPoint("Body/Pelvis/SpineUP/SpineAnim/FX_Point_Head"));
            }
        }

        public bool IsOnGround
        {
            get
            {
                // Returns the cached value while it reports updated; otherwise runs
                // CheckIsOnGround and stores the result.
                return cachedIsOnGround.IsUpdated
                    ? cachedIsOnGround
                    : cachedIsOnGround.GetUpdatedValue(CheckIsOnGround());
            }
        }

        private CachedValueFrame<bool> cachedIsOnGround;

        protected override float OdometerRatioLegacy
        {
            get { return ODOMETER_RATIO; }
        }

        protected override float SpeedRatio
        {
            get { return SpeedRatioLegacy; }
        }

        protected override float SpeedRatioLegacy
        {
            get { return WWR_SPEED_RATIO; }
        }

        public override float MaxShootAngle
        {
            get { return MAX_SHOOT_ANGLE; }
        }

        protected override bool NeedCorrectAimY
        {
            get { return true; }
        }

        protected override float CorrectionTime
        {
            get { return CORRECTION_TIME; }
        }

        protected override Vector3 IndicatorDeltaOffset
        {
            get { return new Vector3(0, 6f, 0); }
        }

        protected override Transform IndicatorPoint
        {
            // Child named IndicatorPoint, found on first access and cached.
            get { return indicatorPoint ?? (indicatorPoint = this.transform.Find("IndicatorPoint")); }
        }

        protected override Transform CritZones
        {
            // Child named CritZones, found on first access and cached.
            get { return critZones ?? (critZones = transform.Find("CritZones")); }
        }

        protected override Transform Bumper
        {
            // The robot's root transform serves as the bumper.
            get { return bumper ?? (bumper = transform); }
        }

        protected virtual AudioClip CollisionSound
        {
            get
            {
                // Yields null when no clips are configured, so a caller can skip playback;
                // otherwise a random clip from the array.
                return collisionSounds == null || collisionSounds.Length == 0
                    ? null
                    : collisionSounds.GetRandomItem();
            }
        }

        protected virtual float RotationSpeed
        {
            // Product of three factors, e.g. MaxSpeed 10, qualifier 0.5 and full X input 1 give 5;
            // ZoomRotationSpeed halves that to 2.5.
            get { return MaxSpeed * rotationSpeedQualifier * XAxisControl; }
        }

        protected virtual float ZoomRotationSpeed
        {
            get { return RotationSpeed * 0.5f; }
        }

        public override float GetHeating(GunShellInfo.ShellType shellType)
        {
            return gunHeatPerShot;
        }

        public override float GetCooling(GunShellInfo.ShellType shellType)
        {
            return coolingSpeed;
        }

        protected override void UpdateForNoMonoBehaviourComponents()
        {
            base.UpdateForNoMonoBehaviourComponents();
            // The base update runs first, then the root motion controller, which must already
            // exist.
            _rootMotionController.UpdateValue();
        }

        protected override void FixedUpdate()
        {
            // Only the owning client drives movement here; other copies do nothing in FixedUpdate.
            if (IsMine)
            {
                MovePlayerOrOurBot();
            }
        }

        public override void MovePlayerOrOurBot()
        {
            if (!IsMine || !IsAvailable)
            {
                return;
            }

            // With the leg move system off, both inputs become zero, so no activity is marked and
            // a player's direction stays zero.
            float yControl = LegMoveSystemIsOn ? YAxisControl : 0;
            float xControl = LegMoveSystemIsOn ? XAxisControl : 0;
            // The 0.1 dead zone only gates activity marking; the direction below still uses the
            // raw input values.
            if (Math.Abs(yControl) > 0.1f || Math.Abs(xControl) > 0.1f)
            {
                MarkActivity();
            }

            Vector3 needDirection = Vector3.zero;

            // Bots follow their own wanted direction; in clip mode, axis input is added relative
            // to the robot's forward and right axes.
            if (IsBot)
            {
                needDirection += NeedMoveDirection;

                if(ClipMakerData.TempData.ActiveClipMode)
                {
                    needDirection += yControl * transform.forward;
                    needDirection += xControl * transform.right;
                }
            }
            else
            {
                // Players move relative to the battle camera, so forward input goes where the
                // camera faces, not where the body faces.
                needDirection += yControl * BattleCamera.Instance.transform.forward;
                needDirection += xControl * BattleCamera.Instance.transform.right;
            }

            // Normalizing makes input (1, 1) length 1 instead of about 1.41, and a zero vector
            // stays zero.
            needDirection = needDirection.normalized;

            
            RobotVisualController.MoveInDirection(needDirection);
            StoreVehiclePosition();
        }

        /// <summary>
        /// RPC: a victimId of 0 or an id missing from allVehicles is treated as a miss, and
        /// position is a point local to the victim's transform.
        /// </summary>
        [PunRPC]
        public void Shoot(int victimId, Vector3 position, int damage)
        {
            // A dead or unavailable robot plays nothing, not even the muzzle effect or shot sound.
            if (!isAvailable)
            {
                return;
            }

            if (IsVisible)
            {
                DrawShoot();
            }

            AudioDispatcher.PlayClipAtPosition(shotSound, CannonEnd.position);


            bool isVictimExists = false;
            Vector3 hitPos;

            if (victimId != 0 && BattleController.allVehicles.ContainsKey(victimId))
            {
                var victim = BattleController.allVehicles[victimId].transform;
                // Converts the victim-local hit offset to world space using the victim's current
                // transform.
                hitPos = victim.TransformPoint(position);
                isVictimExists = true;
            }
            else
            {
                // For a miss, a local missed-shot event is sent first, then a ray from ShotPoint
                // along the cannon's forward finds an impact within MaxAimDistance; with no
                // impact, nothing further happens.
                Dispatcher.Send(EventId.TankShotMissed,
                    new EventInfo_II(data.playerId, (int)WeaponIndex.Main),
                    Dispatcher.EventTargetType.Local);

                RaycastHit hit;
                if (!Physics.Raycast(ShotPoint.position, CannonEnd.forward, out hit,
                    MaxAimDistance, hitMask))
                {
                    return;
                }

                hitPos = hit.point;
            }

            if (IsMine)
            {
                // The owner pulls the impact point toward the cannon by shotCorrection world
                // units; MoveTowards stops at the cannon and never overshoots.
                hitPos = Vector3.MoveTowards(hitPos, CannonEnd.position, shotCorrection);
            }

            // The generic hitPrefab is used unless both the vehicle-hit and terrain-hit prefabs
            // are set.
            if (tankHitPrefab == null || terrainHitPrefab == null)
            {
                EffectPoolDispatcher.GetFromPool(hitPrefab, hitPos,
                    Quaternion.identity);
            }
            else
            {
                EffectPoolDispatcher.GetFromPool(isVictimExists ? tankHitPrefab : terrainHitPrefab,
                    hitPos,
                    Quaternion.identity);
            }

            // Misses end here after the impact effect and the miss-sound hook.
            if (!isVictimExists)
            {
                MissedShootSoundPlay(hitPos);
                return;
            }


            var victimController = BattleController.allVehicles[victimId];
            AudioDispatcher.PlayClipAtPosition(blowSound,
                victimController.transform.TransformPoint(position));
            // Если попал по своим - броню не снимает
            if (victimController.IsAvailable && !AreFriends(this, victimController))
            {
                // The damage event is local. Afterwards only the client owning the victim
                // publishes its armor: bots to a room property under their health key, players to
                // the player property "hl".
                Dispatcher.Send(EventId.TankTakesDamage,
                    new EventInfo_U(victimId, damage, data.playerId, (int)DefaultShellType, 1, position),
                    Dispatcher.EventTargetType.Local);

                if (victimController.IsMine)
                {
                    if (victimController.IsBot)
                    {
                        PhotonNetwork.room.SetCustomProperties(new Hashtable
                        {
                            {victimController.KeyForHealth, victimController.Armor}
                        });
                    }
                    else
                    {
                        PhotonNetwork.player.SetCustomProperties(new Hashtable {{"hl", victimController.Armor}});
                    }
                }
            }
        }

        protected virtual void MissedShootSoundPlay(Vector3 positionForPlay)
        {
        }

        [PunRPC]
        public override void Respawn(Vector3 position, Quaternion rotation, bool restoreLife)
        {
            // The base respawn runs first, then gravity and the bound colliders switched off at
            // death are turned back on.
            base.Respawn(position, rotation, restoreLife);
            rb.useGravity = true;
            foreach (var boundCollider in BoundColliders)
            {
                boundCollider.enabled = true;
            }

            // Camera root and spine delta are reset before the visual controller returns to its
            // defaults.
            ResetCameraRootHierarcy();

            RobotVisualController.ResetAllToDefault();
        }

        public override void UpdateBotPrefabs(VehicleController nativeController)
        {
        }

        public override async Task OnPhotonInstantiate(PhotonMessageInfo info)
        {
            // Unity's overloaded equality reports a destroyed component as null, so the check runs
            // both before and after the await.
            if (this == null)
            {
                Debug.LogError("OnPhotonInstantiate not ended");
                return;
            }

            // The visual controller gets its speed borders and Init before base instantiation;
            // SetupVehiclesSpeedParams runs only after base completes.
            InitRobotVisualController();

            await base.OnPhotonInstantiate(info);

            if (this == null)
            {
                Debug.LogError("OnPhotonInstantiate not ended");
                return;
            }

            SetupVehiclesSpeedParams();

            // Only the main vehicle gets rigidbody interpolation.
            rb.interpolation = IsMain
                ? RigidbodyInterpolation.Interpolate
                : RigidbodyInterpolation.None;

            // The Terrain layer is looked up by name only while terrainLayer is still zero.
            if (terrainLayer == 0)
            {
                terrainLayer = LayerMask.NameToLayer("Terrain");
            }

            shootAnimation = gameObject.GetComponent<Animation>();

            CollectBodyBoundPoints();


            wheels = GetComponentsInChildren<Wheel>(true);


            _rootMotionController = new RootMotionController(GetComponentInChildren<Animator>());

            // This collider, taken from the visual controller's object, is what
            // ColliderForEnemyAiming returns.
            _sphereColliderForOtherAiming = RobotVisualController.transform.GetComponent<SphereCollider>();

            if (IsMine)
            {
                LogicHierarchy.GoToFreeRotation();
            }

            // The main vehicle aligns and parents the battle camera, zeroes the spine delta and
            // flags root motion as its own.
            if (IsMain)
            {
                BattleCamera.Instance.transform.rotation = transform.rotation;
                _currentCameraDeltaRotation = 0;
                BattleCamera.Instance.transform.SetParent(pointInHierarchyForCamera);
                BattleCamera.Instance.transform.localPosition = Vector3.zero;
                _rootMotionController.IsMine = true;
            }
        }

        protected virtual void InitRobotVisualController()
        {
            if (RobotsSpeeds == null)
            {
                Debug.LogError("Не привязан объект со скоростями роботов");
                return;
            }

            // Speed data is picked by this vehicle's id.
            RobotSpeedContainer speedContainer = RobotsSpeeds.GetRobotSpeedData(id);
            RobotVisualController.SetSpeedBorders(speedContainer);
            RobotVisualController.Init();
        }


        protected virtual void SetupVehiclesSpeedParams()
        {
            RobotVisualController.SetMoveSpeedInMetersPerSeconds(MaxSpeed);
            RobotVisualController.BindSpineRotationSpeedToCamRotationSpeed(CameraRotationSpeed,
                data.spineRotationPercentagesSpeed);
        }

        protected override void Subscriptions()
        {
            base.Subscriptions();
            // Paired with the Unsubscribe below through the same handler, so the handler stops
            // after unsubscription.
            Dispatcher.Subscribe(EventId.StartBurstFireWithPositionAndWeaponId,
                OnStartBurstFireWithPositionAndWeaponId,
                3);
        }

        protected override void Unsubscriptions()
        {
            base.Unsubscriptions();
            Dispatcher.Unsubscribe(EventId.StartBurstFireWithPositionAndWeaponId,
                OnStartBurstFireWithPositionAndWeaponId);
        }

        private WeaponHand ChooseHandForFire(int shootCounter)
        {
            // An even counter tries the right hand first, an odd one the left; each falls back to
            // the other hand when the first can't see the target. With counter 0 and the right
            // hand blind, the left fires.
            if (shootCounter % 2 == 0)
            {
                return aimingController.IsRightHandSeeTarget ? WeaponHand.Right : WeaponHand.Left;
            }

            return aimingController.IsLeftHendSeeTarget ? WeaponHand.Left : WeaponHand.Right;
        }

        private void FireFromHand(WeaponHand handForShoot)
        {
            switch (handForShoot)
            {
                case WeaponHand.Right:
                    RobotVisualController.UseRightWeapon();
                    break;
                case WeaponHand.Left:
                    RobotVisualController.UseLeftWeapon();
                    break;
                default:
                    // An unknown hand value only logs, so no weapon fires.
                    Debug.LogError("Некорректный id руки для стрельбы");
                    break;
            }
        }

        public override bool PrimaryFire()
        {
            MarkActivity();

            // A weapon still reloading refuses the shot unless clip mode is active, which fires
            // anyway.
            if (!weapons[DefaultShellType].IsReady && !ClipMakerData.TempData.ActiveClipMode)
            {
                return false;
            }

            if (IsMine)
            {
                // Only the owner's GUI fire button shows the reload.
                BattleGUI.FireButtons[DefaultShellType].SimulateReloading();
            }

            weapons[DefaultShellType].RegisterShot();
            // Post-increment: the first shot uses 0 and leaves the counter at 1.
            FireFromHand(ChooseHandForFire(_shootsCounter++));

            return true;
        }

        public override void BoundPointsToList(List<Vector3> points)
        {
            // Clears the caller's list, then adds each stored bound point converted to world space
            // through Body.
            points.Clear();
            var mainTransform = Body;
            for (int i = 0; i < bodyBoundPoints.Count; i++)
            {
                points.Add(mainTransform.TransformPoint(bodyBoundPoints[i]));
            }
        }

        public virtual bool CheckIsOnGround()
        {
            if (!IsMine)
            {
                return true;
            }


            return true;
        }

        protected virtual void DrawShoot()
        {
            // With no effect points, one muzzle effect parented to the cannon end; otherwise one
            // effect per point, each parented to that point.
            if (shootEffectPoints == null || shootEffectPoints.Count == 0)
            {
                EffectPoolDispatcher.GetFromPool(shotPrefab,
                    CannonEnd.position,
                    CannonEnd.rotation,
                    true,
                    CannonEnd,
                    GameData.IsGame(Game.IronTanks));
            }
            else
            {
                foreach (var pointForParticle in shootEffectPoints)
                {
                    EffectPoolDispatcher.GetFromPool(shotPrefab,
                        pointForParticle.position,
                        pointForParticle.rotation,
                        true,
                        pointForParticle,
                        GameData.IsGame(Game.IronTanks));
                }
            }
        }

        public override Transform GetShotPoint(BattleItem weapon)
        {
            // Only a SuperWeapon has its own point; any other item logs an error and falls back to
            // ShotPoint.
            if (weapon is SuperWeapon)
            {
                return SuperWeaponPoint;
            }

            Debug.LogError($"Unknown {nameof(BattleItem)} for shot points!");
            return ShotPoint;
        }

        private void CollectBodyBoundPoints()
        {
            // Bounds come from BodyMesh and are treated by BoundPointsToList as local to Body.
            var bounds = BodyMesh.bounds;
            var center = bounds.center;
            var min = bounds.min;
            var max = bounds.max;

            bodyBoundPoints = new List<Vector3>(8);
            // All points lie at the bounds' center height: the four corners first, then the four
            // edge midpoints of the horizontal rectangle.
            bodyBoundPoints.Add(new Vector3(min.x, center.y, min.z));
            bodyBoundPoints.Add(new Vector3(min.x, center.y, max.z));
            bodyBoundPoints.Add(new Vector3(max.x, center.y, max.z));
            bodyBoundPoints.Add(new Vector3(max.x, center.y, min.z));
            bodyBoundPoints.Add(new Vector3(min.x, center.y, center.z));
            bodyBoundPoints.Add(new Vector3(max.x, center.y, center.z));
            bodyBoundPoints.Add(new Vector3(center.x, center.y, min.z));
            bodyBoundPoints.Add(new Vector3(center.x, center.y, max.z));
        }

        private void PlayCollisionSound(Collision collision)
        {
            if (collision.relativeVelocity.magnitude > 6
                && MiscTools.CheckIfLayerInMask(othersLayerMask, collision.gameObject.layer))
            {
                AudioClip clip = CollisionSound;
                if (clip != null)
                {
                    AudioDispatcher.PlayClipAtPosition(clip,
                        transform.position, 1f);
                }
            }
        }

        private void PlayPreDeathSound()
        {
            if (PreDeathSound != null)
            {
                // Played at the robot with a fixed pre-death volume coefficient and given this
                // transform; nothing plays when no clip is set.
                AudioDispatcher.PlayClipAtPosition(PreDeathSound,
                    transform.position,
                    SpecialCoeffForSoundsType.HardCodeVolumeCoeffs.PREDEATH_VOLUME_COEFF, this.transform);
            }
        }

        protected override void PlayExplosionEffect()
        {
            // The explosion spawns at the spine, not the root.
            EffectPoolDispatcher.GetFromPool(explosionPrefab,
                RobotSpine.position,
                Quaternion.Euler(Vector3.up));
        }

        public override void TurretRotation()
        {
            // Turret input is ignored while the spine rotation system is off.
            if (!SpineRotateSystemIsOn)
            {
                return;
            }

            CameraRootRotation();
        }

        protected override float GetCurrentTurretRotation()
        {
            return Turret.localEulerAngles.x;
        }

        protected virtual void CameraRootRotation()
        {
            // With axis 1 and speed 180, the step is 180 degrees: the camera root turns by the
            // step around world up, while the spine receives the running total.
            var turretStep = TurretAxisControl * CameraRotationSpeed;
            _currentCameraDeltaRotation += turretStep;
            pointInHierarchyCameraRootForRotation.Rotate(Vector3.up, turretStep, Space.World);
            RobotVisualController.RotateSpineToValue(_currentCameraDeltaRotation);
        }

        protected void ResetCameraRootHierarcy()
        {
            // The logic hierarchy aligns with the body first; the camera root's local angles are
            // zeroed and then its world rotation is set to the body's.
            LogicHierarchy.transform.rotation = transform.rotation;
            pointInHierarchyCameraRootForRotation.localEulerAngles = Vector3.zero;
            _currentCameraDeltaRotation = 0;
            pointInHierarchyCameraRootForRotation.rotation = transform.rotation;
        }


        protected override void OnMaxSpeedChanged()
        {
            // Keeps the visual controller's walking speed in step with MaxSpeed changes.
            RobotVisualController.SetMoveSpeedInMetersPerSeconds(MaxSpeed);
        }

        protected override void ApplyState(State state)
        {
            // Overwrites position, rotation, rigidbody velocity and turret rotation directly from
            // the state, without blending.
            transform.position = state.pos;
            transform.rotation = state.rot;
            rb.velocity = state.vel;
            Turret.localRotation = state.tRotQ;
        }


        private void OnStartBurstFireWithPositionAndWeaponId(EventId id, EventInfo ei)
        {
            // Fields: int1 shooter, int2 target (-1 for none), int3 hand, vector hit position.
            // Only remote copies of the shooter react, since the owner fires through PrimaryFire.
            EventInfo_IIIV info = (EventInfo_IIIV)ei;
            int shooterId = info.int1;
            if (shooterId != data.playerId || IsMine)
            {
                return;
            }

            if (!IsAvailable || aimingController == null)
            {
                return;
            }

            int targetId = info.int2;
            int weaponHand = info.int3;
            Vector3 shootPos = info.vector;
            MarkActivity();

            VehicleController targetController;
            // A missing target id or an id not in allVehicles clears the aim target and zeroes the
            // hit position.
            if (targetId != -1 && BattleController.allVehicles.TryGetValue(targetId, out targetController))
            {
                aimingController.Target = targetController;
                aimingController.HitInTargetPosition = shootPos;
            }
            else
            {
                aimingController.Target = null;
                aimingController.HitInTargetPosition = Vector3.zero;
            }

            // Fires the hand the sender chose, not one recomputed from this copy's visibility.
            FireFromHand((WeaponHand)weaponHand);
        }

        protected override void OnShellHit(EventId eid, EventInfo ei)
        {
            base.OnShellHit(eid, ei);

            EventInfo_U info = (EventInfo_U)ei;
            // Index 0 holds the target id and index 5 a hit point local to the target; only this
            // vehicle's own hits play the sound, at volume 1.2.
            int targetId = (int)info[0];
            Vector3 hitPoint = (Vector3)info[5];
            if (targetId != data.playerId)
            {
                return;
            }

            var worldHitPoint = transform.TransformPoint(hitPoint);
            AudioDispatcher.PlayClipAtPosition(blowSound, worldHitPoint, 1.2f);
        }

        public override void StartBurst()
        {
            // Without an aim target, -1 and a zero position are sent.
            int targetId = -1;
            Vector3 shootPos = Vector3.zero;
            if (aimingController.Target != null)
            {
                targetId = aimingController.Target.data.playerId;
                shootPos = aimingController.HitInTargetPosition;
            }

            // The hand is recomputed for the last shot's counter, e.g. after the first PrimaryFire
            // the counter is 1, so 0 is used; the event goes to all clients.
            Dispatcher.Send(EventId.StartBurstFireWithPositionAndWeaponId, new EventInfo_IIIV(data.playerId,
                    targetId, (int) ChooseHandForFire(_shootsCounter - 1), shootPos),
                Dispatcher.EventTargetType.ToAll);
        }


        protected override void VehicleTakeDeadlyDamage()
        {
            // The death event waits for the death animation, so the base's immediate one is not sent.
            isAvailable = false;
            // Gravity and bound colliders are turned off so the dying robot no longer collides;
            // Respawn restores both.
            rb.useGravity = false;
            foreach (var boundCollider in BoundColliders)
            {
                boundCollider.enabled = false;
            }
            RobotVisualController.Death();
            PlayPreDeathSound();
            // The attacker and shell type are captured now, then the death event is raised after
            // the death animation time.
            StartCoroutine(CallDeathEventWithDelay(LastAttackerId, LastShellType, DEAFAULT_DEATH_ANIMATION_TIME));
        }

        private IEnumerator CallDeathEventWithDelay(int attackerId, GunShellInfo.ShellType shellType, float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            CallDeathEvent(attackerId, shellType);
        }


        protected void UpdateAnimatorRootMotion()
        {
            // Root motion counts as this client's own only while Photon is connected and this copy
            // is the owner.
            _rootMotionController.IsMine = PhotonNetwork.connected && IsMine;
        }

        public void FillBotFields(RobotBotController bot)
        {
            // Copies configuration and scene references onto the bot, so both controllers refer to
            // the same visual controller, logic hierarchy, camera points and spine.
            bot.id = this.id;
            bot.VehicleClass = this.VehicleClass;
            bot.data = this.data;
            bot.shotPoint = this.shotPoint;
            bot.hitPrefab = this.hitPrefab;
            bot.explosionPrefab = this.explosionPrefab;
            bot.lookPoint = this.lookPoint;
            bot.cameraEndPoint = this.cameraEndPoint;
            bot.forCam = this.forCam;
            bot.shootEffectPoints = this.shootEffectPoints;
            bot.engineSound = this.engineSound;
            bot.turretRotationSound = this.turretRotationSound;
            bot.shotSound = this.shotSound;
            bot._WeaponReloadSoundsLibrary = this._WeaponReloadSoundsLibrary;
            bot.blowSound = this.blowSound;
            bot.explosionSound = this.explosionSound;
            bot.respawnSound = this.respawnSound;
            bot.maxSpeed = this.maxSpeed;
            bot.centerOfMass = this.centerOfMass;
            bot.continuousFire = this.continuousFire;
            bot.shotCorrection = this.shotCorrection;
            bot.turretRotationSpeedQualifier = this.turretRotationSpeedQualifier;
            bot.rotationSpeedQualifier = this.rotationSpeedQualifier;
            bot.interpolationBackTime = this.interpolationBackTime;
            bot.gunHeatPerShot = this.gunHeatPerShot;
            bot.coolingSpeed = this.coolingSpeed;
            bot.pointInHierarchyForCamera = this.pointInHierarchyForCamera;
            bot.pointInHierarchyCameraRootForRotation = this.pointInHierarchyCameraRootForRotation;
            bot.CameraRotationSpeed = this.CameraRotationSpeed;
            bot.LogicHierarchy = this.LogicHierarchy;
            bot.RobotVisualController = this.RobotVisualController;
            bot.RobotsSpeeds = this.RobotsSpeeds;
            bot.SpecialPointsForAimingContainer = this.SpecialPointsForAimingContainer;
            bot.RobotSpine = this.RobotSpine;
            bot.RobotShotPoint = this.RobotShotPoint;
            bot.cannonEnd = this.cannonEnd;
            bot.InfoAboutShieldPoint = this.InfoAboutShieldPoint;
            bot.PreDeathSound = this.PreDeathSound;
        }
    }
}
