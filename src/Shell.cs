using Battle.ColliderMarker;
using UnityEngine;

/// <summary>
/// A pooled shell. Once activated it flies each physics step by CalculateDeltaPosForCurrentFrame,
/// checking the step for a hit; on a hit it damages its targets, plays its hit effect and goes back
/// to the pool, as it does when it has flown its shooting distance.
/// </summary>
public class Shell : MonoBehaviour
{
    private const int DEFAULT_SHOOTING_DISTANCE = 500;

    public string shellName;

    /// <summary>How far this flight may go before it counts as a miss.</summary>
    public int ShootingDistance;

    [SerializeField] protected float speed = 60f;
    [SerializeField] protected GameObject hitVehicleEffect;
    [SerializeField] protected GameObject hitTerrainEffect;

    protected int ownerId;
    protected int damage;
    protected int hitMask;
    protected int victimId;
    protected int AoeDistance;
    protected GunShellInfo.ShellType shellType;

    private float _flownDistance;

    public virtual void Activate(VehicleController owner, int damage, int hitMask, int victimId = -1, GunShellInfo.ShellType shellType = GunShellInfo.ShellType.None)
    {
        ownerId = owner != null ? owner.data.playerId : 0;
        this.damage = damage;
        this.hitMask = hitMask;
        this.victimId = victimId;
        this.shellType = shellType;
        _flownDistance = 0f;
        ShootingDistance = DEFAULT_SHOOTING_DISTANCE;
        gameObject.SetActive(true);
    }

    protected virtual void FixedUpdate()
    {
        Vector3 deltaPos = CalculateDeltaPosForCurrentFrame();
        RaycastHit hit;
        if (Physics.Raycast(transform.position, deltaPos.normalized, out hit, deltaPos.magnitude, hitMask))
        {
            VehicleController victim = FindAndDamageTargets(hit);
            var mark = hit.collider.GetComponent<ColliderMark>();
            PlayEffect(victim != null, mark != null ? mark.ColliderMaterial : ColliderMark.MaterialType.Standart,
                hit.point, Quaternion.LookRotation(hit.normal), victim);
            ShellPoolManager.ReturnShell(this);
            return;
        }
        RotateShell(null, deltaPos);
        transform.position += deltaPos;
        _flownDistance += deltaPos.magnitude;
        if (_flownDistance > ShootingDistance)
        {
            Dispatcher.Send(EventId.TankShotMissed, new EventInfo_II(ownerId, (int)shellType));
            ShellPoolManager.ReturnShell(this);
        }
    }

    /// <summary>A straight line along the shell's forward.</summary>
    protected virtual Vector3 CalculateDeltaPosForCurrentFrame()
    {
        return transform.forward * (speed * Time.deltaTime);
    }

    protected virtual void RotateShell(VehicleController victim, Vector3 deltaPos)
    {
    }

    /// <summary>The vehicle hit, damaged unless it is the owner's friend; a miss is reported.</summary>
    protected virtual VehicleController FindAndDamageTargets(RaycastHit hit)
    {
        var victim = hit.collider.GetComponentInParent<VehicleController>();
        if (victim == null)
        {
            Dispatcher.Send(EventId.TankShotMissed, new EventInfo_II(ownerId, (int)shellType));
            return null;
        }
        // Only the owner's own client deals the damage; its copies on other clients only show the shot.
        VehicleController owner;
        bool hasOwner = BattleController.allVehicles.TryGetValue(ownerId, out owner);
        if (!hasOwner || owner.IsMine && !VehicleController.AreFriends(owner, victim))
        {
            InflictDamage(victim, hit);
        }
        return victim;
    }

    /// <summary>Sends the damage event to all, with the hit point in the victim's space; returns the damage.</summary>
    protected int InflictDamage(VehicleController victim, RaycastHit hit)
    {
        Dispatcher.Send(EventId.TankTakesDamage,
            new EventInfo_U(victim.data.playerId, damage, ownerId, (int)shellType, 1, victim.transform.InverseTransformPoint(hit.point)),
            Dispatcher.EventTargetType.ToAll);
        return damage;
    }

    protected virtual GameObject PlayEffect(bool hitsVehicle, ColliderMark.MaterialType materialType, Vector3 position, Quaternion rotation, VehicleController victim)
    {
        return EffectPoolDispatcher.GetFromPool(hitsVehicle ? hitVehicleEffect : hitTerrainEffect, position, rotation);
    }
}
