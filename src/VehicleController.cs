/*
 * Sets up a networked vehicle when Photon instantiates it: OnPhotonInstantiate reads VehicleData
 * from the instantiation data, fills armor and the default weapon, registers the vehicle in
 * BattleController.allVehicles under its player id and subscribes to battle events, and only then
 * lets Update run. Damage travels as TankTakesDamage events that every copy receives; the copy
 * whose player id matches lowers its armor, and at zero turns unavailable and sends TankKilled,
 * which each copy answers by playing its own explosion. The Respawn RPC makes the vehicle
 * available again; OnDestroy unsubscribes and drops the registration if it is still this
 * vehicle's.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds;
using Battle.Aiming;
using UnityEngine;

/// <summary>
/// Base of every battle vehicle (robots, tanks, bots). Photon instantiates it with
/// VehicleInstantiationData; the owner reads the player's input and fires, every client keeps the
/// vehicle's armor from the damage events and plays its death.
/// </summary>
public abstract class VehicleController : Photon.MonoBehaviour
{
    /// <summary>
    /// What is synchronised over the network.
    /// </summary>
    public class State
    {
        public Vector3 pos;
        public Vector3 vel;
        public Quaternion rot;
        /// <summary>
        /// The turret's rotation relative to the body; TankController.ApplyState writes it to
        /// turret.localRotation.
        /// </summary>
        public Quaternion tRotQ;
    }

    #region Serialized fields
    public int id;
    public VehicleClass VehicleClass;
    public VehicleData data;

    public Transform shotPoint;
    public Transform lookPoint;
    public Transform cameraEndPoint;
    public Transform forCam;
    public List<Transform> shootEffectPoints;

    public GameObject shotPrefab;
    public GameObject hitPrefab;
    public GameObject explosionPrefab;

    public AudioClip engineSound;
    public AudioClip turretRotationSound;
    public AudioClip shotSound;
    public AudioClip blowSound;
    public AudioClip explosionSound;
    public AudioClip respawnSound;
    public WeaponReloadSoundsLibrary _WeaponReloadSoundsLibrary;

    public float maxSpeed = 10f;
    public Vector3 centerOfMass;
    public bool continuousFire;
    public float shotCorrection;
    public float turretRotationSpeedQualifier = 1f;
    public float rotationSpeedQualifier = 1f;
    public float interpolationBackTime = 0.1f;

    [SerializeField] protected Mesh bodyMesh;
    /// <summary>
    /// Layer mask that TankController's cannon ray is cast against; exposed read-only as HitMask.
    /// </summary>
    [SerializeField] protected int hitMask;
    [SerializeField] protected int othersLayerMask;
    public int terrainLayer;
    /// <summary>
    /// Length of TankController's cannon ray; anything farther away is not hit at all.
    /// </summary>
    public float MaxAimDistance = 200f;
    #endregion

    #region State
    /// <summary>
    /// Stays false until OnPhotonInstantiate has set data, rb and aimingController; Update returns
    /// early until then, so it never reads them unset.
    /// </summary>
    protected bool m_isInitialized;
    /// <summary>
    /// False from deadly damage until Respawn; while false, damage events are ignored and the owner
    /// cannot fire, which keeps death from being handled twice.
    /// </summary>
    protected bool isAvailable;
    protected float lastTurretLocalRotation;
    /// <summary>
    /// Created in OnPhotonInstantiate; Target and TargetPosition are read through it, and only the
    /// owner calls its Aiming each frame.
    /// </summary>
    protected IAimingController aimingController;
    protected Rigidbody rb;
    protected Animation shootAnimation;

    /// <summary>
    /// Keyed by shell type; OnPhotonInstantiate adds the DefaultShellType entry and Update cools
    /// every entry each frame.
    /// </summary>
    public Dictionary<GunShellInfo.ShellType, VehicleWeapon> weapons = new Dictionary<GunShellInfo.ShellType, VehicleWeapon>();
    public GunShellInfo.ShellType DefaultShellType;

    private SuperWeaponReloadSoundPlayer _superWeaponReloadSoundPlayer;
    private UsualWeaponTypes _rightWeaponType;
    private UsualWeaponTypes _leftWeaponType;
    #endregion

    #region Accessors
    public VehicleInstantiationData instantiationData
    {
        // The first element of Photon's instantiation array, or null when the vehicle was created
        // without one; IsBot then reads false through the null-conditional.
        get { return photonView.instantiationData == null ? null : (VehicleInstantiationData)photonView.instantiationData[0]; }
    }

    public PhotonView PhotonView => photonView;

    public bool IsMine => photonView.isMine;

    public bool IsBot => instantiationData?.AsBot() != null;

    /// <summary>The player's own vehicle on this client.</summary>
    public bool IsMain => IsMine && !IsBot;

    public bool IsAvailable => isAvailable;

    public bool IsVisible => gameObject.activeInHierarchy;

    public bool LegMoveSystemIsOn { get; set; } = true;

    public bool SpineRotateSystemIsOn { get; set; } = true;

    /// <summary>Whether the vehicle is under control at all (a target for drones).</summary>
    public bool GlobalControlSystemIsOn { get; set; } = true;

    public int Armor { get; protected set; }

    /// <summary>
    /// Respawn with restoreLife resets Armor to this value.
    /// </summary>
    public int MaxArmor => data.armor;

    public int Attack => data.attack;

    /// <summary>The room property under which a bot's health is kept.</summary>
    public string KeyForHealth => "hl" + data.playerId;

    public int HitMask => hitMask;

    public Mesh BodyMesh => bodyMesh;

    public IEnumerable<Collider> BoundColliders => GetComponentsInChildren<Collider>(true);

    public Transform ForCam => forCam;

    public BodykitController BodykitController => GetComponentInChildren<BodykitController>();

    /// <summary>Where the bot's AI wants to go; the clip maker's tasks set it under its other name.</summary>
    public Vector3 NeedMoveDirection { get; set; }

    public Vector3 NeedDirectionByBotAI
    {
        get { return NeedMoveDirection; }
        set { NeedMoveDirection = value; }
    }

    /// <summary>What blocks paths through the vehicle's place: its own solid collider.</summary>
    public Collider SelfObstacle => System.Array.Find(GetComponentsInChildren<Collider>(), c => !c.isTrigger);

    /// <summary>The layer of the vehicle's body.</summary>
    public int OwnLayer
    {
        get { return gameObject.layer; }
        set { gameObject.layer = value; }
    }

    public float MaxSpeed
    {
        get { return maxSpeed; }
        set
        {
            maxSpeed = value;
            // Called on every set, even with an unchanged value; writing maxSpeed directly skips
            // it.
            OnMaxSpeedChanged();
        }
    }

    public virtual BotAI BotAI => null;

    public virtual float TurretRotationSpeedQualifier => turretRotationSpeedQualifier;

    /// <summary>
    /// Only the player's own vehicle reads Unity's input axes, which range from -1 to 1; bots and
    /// remote copies read 0 unless a subclass overrides this.
    /// </summary>
    public virtual float XAxisControl => IsMain ? Input.GetAxis("Horizontal") : 0f;

    public virtual float YAxisControl => IsMain ? Input.GetAxis("Vertical") : 0f;

    protected virtual float TurretAxisControl => IsMain ? Input.GetAxis("Mouse X") : 0f;

    /// <summary>
    /// True every frame the button is held, so Update attempts a shot each frame; the weapon's
    /// readiness check in PrimaryFire limits the rate.
    /// </summary>
    protected virtual bool FireButtonPressed => IsMain && Input.GetButton("Fire1");

    public bool PrimaryFireIsOn => FireButtonPressed;

    /// <summary>Who dealt the deadly damage, and with what.</summary>
    protected int LastAttackerId { get; private set; }

    protected GunShellInfo.ShellType LastShellType { get; private set; }

    /// <summary>
    /// Null before OnPhotonInstantiate creates the aiming controller, and whenever it has no
    /// target.
    /// </summary>
    public VehicleController Target => aimingController?.Target;

    public bool TargetAimed => Target != null;

    /// <summary>The aimed point on the target, kept in the target's space so it moves with it.</summary>
    public Vector3 TargetPosition => Target.transform.TransformPoint(aimingController.HitInTargetPosition);
    #endregion

    #region Model points
    public abstract Transform Turret { get; set; }
    public abstract Vector3 PositionForDrone { get; }
    public abstract Vector3 LookDirection { get; }
    public abstract Transform CameraInModelLookDirection { get; }
    public abstract Transform CameraForwardPoint { get; }
    public abstract Transform CameraBackPoint { get; }
    public abstract Transform ShotPoint { get; set; }
    public abstract SpecialPointsForAimingContainerBase SpecialPointsForAiming { get; }
    public abstract Transform WeaponInRightHandShotPoint { get; }
    public abstract Transform WeaponInLeftHandShotPoint { get; }
    public abstract Transform CannonEnd { get; }
    public abstract SphereCollider ColliderForEnemyAiming { get; }
    public abstract Transform Body { get; }
    public abstract float MaxShootAngle { get; }
    protected abstract float OdometerRatioLegacy { get; }
    protected abstract float SpeedRatio { get; }
    protected abstract float SpeedRatioLegacy { get; }
    protected abstract bool NeedCorrectAimY { get; }
    protected abstract float CorrectionTime { get; }
    protected abstract Vector3 IndicatorDeltaOffset { get; }
    protected abstract Transform IndicatorPoint { get; }
    protected abstract Transform CritZones { get; }
    protected abstract Transform Bumper { get; }
    #endregion

    #region Behaviour of the kinds of vehicle
    public abstract float GetHeating(GunShellInfo.ShellType shellType);
    public abstract float GetCooling(GunShellInfo.ShellType shellType);
    public abstract void MovePlayerOrOurBot();
    public abstract void UpdateBotPrefabs(VehicleController nativeController);
    public abstract bool PrimaryFire();
    public abstract void StartBurst();
    public abstract void BoundPointsToList(List<Vector3> points);
    public abstract Transform GetShotPoint(BattleItem weapon);
    public abstract void TurretRotation();
    protected abstract float GetCurrentTurretRotation();
    protected abstract void FixedUpdate();
    protected abstract void PlayExplosionEffect();
    protected abstract void OnMaxSpeedChanged();
    protected abstract void ApplyState(State state);
    #endregion

    #region Life
    public virtual async Task OnPhotonInstantiate(PhotonMessageInfo info)
    {
        rb = GetComponent<Rigidbody>();
        aimingController = new AimingController(this);
        // Requires instantiation data: data is taken from it here and every later step reads data.
        data = instantiationData.Data;
        Armor = data.armor;
        // Heat and cooling come from the subclass's overrides, reload time from the data.
        weapons[DefaultShellType] = new VehicleWeapon(GetHeating(DefaultShellType), GetCooling(DefaultShellType), data.reloadTime);
        // A vehicle registered later under the same player id replaces this entry; OnDestroy
        // checks for that.
        BattleController.allVehicles[data.playerId] = this;
        Subscriptions();
        // Update starts doing work from here on.
        m_isInitialized = true;
        isAvailable = true;
        if (IsMain)
        {
            BattleController.MyVehicle = this;
            BattleController.MyPlayerId = data.playerId;
            if (instantiationData.SuperWeapon != null && _WeaponReloadSoundsLibrary != null)
            {
                _superWeaponReloadSoundPlayer = new SuperWeaponReloadSoundPlayer(instantiationData.SuperWeapon, _WeaponReloadSoundsLibrary);
            }
        }
        // The bot's AI is restarted only on the master client; Respawn repeats this.
        if (IsBot && PhotonNetwork.isMasterClient)
        {
            ReanimateBot();
        }
        // Every vehicle announces itself once set up; the player's own vehicle also sends
        // MainTankAppeared.
        Dispatcher.Send(EventId.TankJoinedBattle, new EventInfo_I(data.playerId));
        if (IsMain)
        {
            Dispatcher.Send(EventId.MainTankAppeared, new EventInfo_I(data.playerId));
        }
    }

    /// <summary>
    /// Each frame, once initialised: turret, components that are not MonoBehaviours, the owner's
    /// aim and fire (another client's copy gets its aim with the fire event).
    /// </summary>
    protected virtual void Update()
    {
        if (!m_isInitialized)
        {
            return;
        }
        TurretRotation();
        UpdateForNoMonoBehaviourComponents();
        if (IsMine)
        {
            // Remote copies do not aim here.
            aimingController.Aiming();
        }
        _superWeaponReloadSoundPlayer?.CustomUpdate();
        foreach (var weapon in weapons.Values)
        {
            // Every weapon cools each frame, firing or not.
            weapon.Cool(Time.deltaTime);
        }
        // Short-circuited: PrimaryFire runs only for an available owned vehicle with the button
        // held, and StartBurst only when PrimaryFire reports a shot, so a weapon that is not ready
        // shows no flash.
        if (IsMine && IsAvailable && FireButtonPressed && PrimaryFire())
        {
            StartBurst();
        }
    }

    protected virtual void UpdateForNoMonoBehaviourComponents()
    {
    }

    protected virtual void OnDestroy()
    {
        Unsubscriptions();
        // Comparing with an object operand is a reference check, so a newer vehicle registered
        // under the same id stays; the data check guards a vehicle whose data was never set.
        if (data != null && BattleController.allVehicles.TryGetValue(data.playerId, out var registered) && registered == (object)this)
        {
            BattleController.allVehicles.Remove(data.playerId);
        }
    }

    protected virtual void Subscriptions()
    {
        // Priority 2 is above SubscriptionPriority.Default (0), so these handlers are called
        // before default-priority subscribers to the same events.
        Dispatcher.Subscribe(EventId.TankTakesDamage, OnVehicleTakesDamage, 2);
        Dispatcher.Subscribe(EventId.TargetAimed, OnTargetAimed, 2);
        Dispatcher.Subscribe(EventId.TankKilled, OnTankKilled, 2);
    }

    protected virtual void Unsubscriptions()
    {
        // Must mirror Subscriptions so destroyed vehicles receive no further events.
        Dispatcher.Unsubscribe(EventId.TankTakesDamage, OnVehicleTakesDamage);
        Dispatcher.Unsubscribe(EventId.TargetAimed, OnTargetAimed);
        Dispatcher.Unsubscribe(EventId.TankKilled, OnTankKilled);
    }

    [PunRPC]
    public virtual void Respawn(Vector3 position, Quaternion rotation, bool restoreLife)
    {
        transform.position = position;
        transform.rotation = rotation;
        // Vehicles without a rigidbody skip the velocity reset.
        if (rb != null)
        {
            rb.velocity = Vector3.zero;
        }
        // Without restoreLife Armor stays as it was: a vehicle that died comes back at 0, and any
        // later damage event, even of 0, takes it to its deadly damage again.
        if (restoreLife)
        {
            Armor = MaxArmor;
        }
        // Damage events apply again from here.
        isAvailable = true;
        if (IsBot && PhotonNetwork.isMasterClient)
        {
            ReanimateBot();
        }
        Dispatcher.Send(EventId.TankRespawned, new EventInfo_I(data.playerId));
        if (IsMain)
        {
            Dispatcher.Send(EventId.MyTankRespawned, new EventInfo_I(data.playerId));
        }
    }

    public virtual void ReanimateBot()
    {
    }

    /// <summary>
    /// The damage event [victim id, damage, attacker id, shell type, hits, hit point]: the victim
    /// loses armor; at none it takes its deadly damage, once.
    /// </summary>
    protected virtual void OnVehicleTakesDamage(EventId id, EventInfo ei)
    {
        var info = (EventInfo_U)ei;
        // Every copy of every vehicle gets each damage event; only the victim's copies go on, and
        // only while available.
        if ((int)info[0] != data.playerId || !isAvailable)
        {
            return;
        }
        // Clamped at zero: Armor 30 hit for 50 becomes 0, not -20.
        Armor = Mathf.Max(0, Armor - (int)info[1]);
        OnShellHit(id, ei);
        Dispatcher.Send(EventId.TankHealthChanged, new EventInfo_II(data.playerId, Armor));
        // Only the owning client runs the extra reaction to its own damage.
        if (IsMine)
        {
            OurVehicleTakeDamage();
        }
        if (Armor == 0)
        {
            // Recorded before VehicleTakeDeadlyDamage so the death event can name the killer and
            // the shell type.
            LastAttackerId = (int)info[2];
            // The boxed value is an int, so it is unboxed as int before becoming the enum.
            LastShellType = (GunShellInfo.ShellType)(int)info[3];
            VehicleTakeDeadlyDamage();
        }
    }

    protected virtual void OnShellHit(EventId id, EventInfo ei)
    {
    }

    protected virtual void OurVehicleTakeDamage()
    {
    }

    protected virtual void OnTargetAimed(EventId id, EventInfo ei)
    {
    }

    /// <summary>The vehicle is out of the battle; the death event follows.</summary>
    protected virtual void VehicleTakeDeadlyDamage()
    {
        // Cleared first, so every later damage event for this vehicle stops at the availability
        // check.
        isAvailable = false;
        CallDeathEvent(LastAttackerId, LastShellType);
    }

    protected void CallDeathEvent(int attackerId, GunShellInfo.ShellType shellType)
    {
        // OnTankKilled on each client compares int1 with its own player id to decide whether to
        // explode.
        Dispatcher.Send(EventId.TankKilled, new EventInfo_III(data.playerId, attackerId, (int)shellType));
    }

    private void OnTankKilled(EventId id, EventInfo ei)
    {
        // Each copy plays effects only for its own death.
        if (((EventInfo_III)ei).int1 != data.playerId)
        {
            return;
        }
        PlayExplosionEffect();
        AudioDispatcher.PlayClipAtPosition(explosionSound, transform.position);
    }

    protected virtual void EffectItself(VehicleEffect effect, bool inverted = false)
    {
    }
    #endregion

    #region Helpers for the kinds of vehicle
    public void SetRightWeaponType(UsualWeaponTypes type)
    {
        _rightWeaponType = type;
    }

    public void SetLeftWeaponType(UsualWeaponTypes type)
    {
        _leftWeaponType = type;
    }

    public void MarkActivity()
    {
    }

    public void StoreVehiclePosition()
    {
    }

    protected Transform FindShotPoint(string path)
    {
        // A path not found under the vehicle falls back to ShotPoint.
        return transform.Find(path) ?? ShotPoint;
    }

    protected void UpdateEffects()
    {
    }

    public static bool AreFriends(VehicleController first, VehicleController second)
    {
        // Same object, or the same team other than 0; team 0 means no team, so two team-0 vehicles
        // are enemies while two team-1 vehicles are friends.
        return first == second || (first.data.team != 0 && first.data.team == second.data.team);
    }
    #endregion
}
