/*
 * Only the owning client drives the vehicle, in FixedUpdate, by setting the rigidbody's horizontal
 * velocity and rotating the body from the axis values. The base Update turns the turret and calls
 * PrimaryFire, which spends a shot on the default weapon and casts one ray from ShotPoint. Heat
 * and cooling feed the weapon that the base class builds at instantiation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// A vehicle on wheels: it drives by its axes (forward and back along its body, turning on the
/// spot), turns its turret, and fires its cannon straight from the shot point: a vehicle hit takes
/// damage, anything else is a miss.
/// </summary>
public class TankController : VehicleController
{
    [SerializeField] protected Transform turret;
    /// <summary>
    /// GetHeating returns this for every shell type, as GetCooling does coolingSpeed, and both seed
    /// the weapon the base class builds in OnPhotonInstantiate.
    /// </summary>
    [SerializeField] protected float gunHeatPerShot = 0.1f;
    [SerializeField] protected float coolingSpeed = 0.2f;
    [SerializeField] protected float turretRotationSpeed = 60f;

    protected Wheel[] wheels;

    public override Transform Turret
    {
        get { return turret; }
        set { turret = value; }
    }

    public override Vector3 PositionForDrone => transform.position + Vector3.up * 6f;
    public override Vector3 LookDirection => ShotPoint.forward;
    public override Transform CameraInModelLookDirection => turret;
    public override Transform CameraForwardPoint => ShotPoint;
    public override Transform CameraBackPoint => ForCam;
    public override Transform ShotPoint
    {
        get { return shotPoint; }
        set { shotPoint = value; }
    }
    public override SpecialPointsForAimingContainerBase SpecialPointsForAiming => null;
    public override Transform WeaponInRightHandShotPoint => shotPoint;
    public override Transform WeaponInLeftHandShotPoint => shotPoint;
    public override Transform CannonEnd => shotPoint;
    public override SphereCollider ColliderForEnemyAiming => GetComponent<SphereCollider>();
    public override Transform Body => transform;
    public override float MaxShootAngle => 10f;
    protected override float OdometerRatioLegacy => 1f;
    protected override float SpeedRatio => 1f;
    protected override float SpeedRatioLegacy => 1f;
    protected override bool NeedCorrectAimY => false;
    protected override float CorrectionTime => 0f;
    protected override Vector3 IndicatorDeltaOffset => new Vector3(0f, 4f, 0f);
    protected override Transform IndicatorPoint => transform;
    protected override Transform CritZones => null;
    protected override Transform Bumper => transform;

    public override float GetHeating(GunShellInfo.ShellType shellType) => gunHeatPerShot;

    public override float GetCooling(GunShellInfo.ShellType shellType) => coolingSpeed;

    public override async Task OnPhotonInstantiate(PhotonMessageInfo info)
    {
        wheels = GetComponentsInChildren<Wheel>(true);
        await base.OnPhotonInstantiate(info);
    }

    protected override void FixedUpdate()
    {
        // Only the owner simulates movement; other clients' copies are not driven here.
        if (IsMine)
        {
            MovePlayerOrOurBot();
        }
    }

    public override void MovePlayerOrOurBot()
    {
        // Unavailable vehicles are left to physics; CheckIsOnGround returns true here, so only a
        // subclass override can block driving.
        if (!IsAvailable || !CheckIsOnGround())
        {
            return;
        }
        // Example: YAxisControl 1 and MaxSpeed 10 give 10 units per second along the body's
        // forward; -1 drives backward at the same speed.
        Vector3 velocity = transform.forward * (YAxisControl * MaxSpeed);
        // The vertical component is kept from the rigidbody so gravity and falling stay under
        // physics.
        rb.velocity = new Vector3(velocity.x, rb.velocity.y, velocity.z);
        // Degrees per step around world up: XAxisControl 1, MaxSpeed 10, qualifier 1 and a 0.02
        // second step give 0.2 degrees.
        transform.Rotate(Vector3.up, XAxisControl * MaxSpeed * rotationSpeedQualifier * Time.deltaTime, Space.World);
        StoreVehiclePosition();
    }

    public override void TurretRotation()
    {
        // Around the turret's own up axis; for example Mouse X 0.5 at 60 degrees a second over a
        // 0.016 second frame turns 0.48 degrees.
        turret.Rotate(Vector3.up, TurretAxisControl * turretRotationSpeed * TurretRotationSpeedQualifier * Time.deltaTime, Space.Self);
    }

    protected override float GetCurrentTurretRotation() => turret.localEulerAngles.y;

    public override bool PrimaryFire()
    {
        MarkActivity();
        // Returning false makes the base Update skip StartBurst, so no flash or sound plays.
        if (!weapons[DefaultShellType].IsReady)
        {
            return false;
        }
        // The shot is registered before the ray is cast, so it is spent even when the ray hits
        // nothing.
        weapons[DefaultShellType].RegisterShot();
        RaycastHit hit;
        if (!Physics.Raycast(ShotPoint.position, ShotPoint.forward, out hit, MaxAimDistance, hitMask))
        {
            // Nothing within MaxAimDistance on hitMask: the shot still counts as fired, but no
            // miss event is sent.
            return true;
        }
        var victim = hit.collider.GetComponentInParent<VehicleController>();
        if (victim == null)
        {
            Dispatcher.Send(EventId.TankShotMissed, new EventInfo_II(data.playerId, (int)WeaponIndex.Main));
            MissedShootSoundPlay(hit.point);
        }
        else if (!AreFriends(this, victim))
        {
            // Damage is data.attack with a hit count of 1 and the hit point in the victim's local
            // space; every client's copy of the victim applies it in OnVehicleTakesDamage. A
            // friendly victim gets no event at all.
            Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(victim.data.playerId, data.attack, data.playerId,
                (int)DefaultShellType, 1, victim.transform.InverseTransformPoint(hit.point)), Dispatcher.EventTargetType.ToAll);
        }
        return true;
    }

    /// <summary>The shot's flash and sound.</summary>
    public override void StartBurst()
    {
        EffectPoolDispatcher.GetFromPool(shotPrefab, CannonEnd.position, CannonEnd.rotation, true, CannonEnd);
        AudioDispatcher.PlayClipAtPosition(shotSound, CannonEnd.position);
    }

    protected virtual void MissedShootSoundPlay(Vector3 positionForPlay)
    {
    }

    public virtual bool CheckIsOnGround()
    {
        return true;
    }

    protected virtual void OnCollisionEnter(Collision collision)
    {
    }

    protected override void PlayExplosionEffect()
    {
        EffectPoolDispatcher.GetFromPool(explosionPrefab, transform.position, transform.rotation);
    }

    public override void BoundPointsToList(List<Vector3> points)
    {
        points.Clear();
        points.Add(transform.position);
    }

    public override Transform GetShotPoint(BattleItem weapon) => ShotPoint;

    public override void UpdateBotPrefabs(VehicleController nativeController)
    {
    }

    protected override void OnMaxSpeedChanged()
    {
    }

    protected override void ApplyState(State state)
    {
        // Position, rotation and velocity are set directly with no interpolation.
        transform.position = state.pos;
        transform.rotation = state.rot;
        rb.velocity = state.vel;
        turret.localRotation = state.tRotQ;
    }
}
