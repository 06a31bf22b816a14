using UnityEngine;

/// <summary>
/// The AI of a bot vehicle on the master client. It picks its enemy (the one that damaged it, the
/// one it aimed at, else the nearest), heads for it until in fighting range, and holds fire while
/// its aim is on it.
/// </summary>
public class TankBotAI : BotAI
{
    /// <summary>Closer than this the bot stops and fights.</summary>
    private const float FIGHTING_DISTANCE = 12f;

    protected readonly VehicleController Vehicle;

    public TankBotAI(VehicleController vehicle)
    {
        Vehicle = vehicle;
    }

    public float XAxisControl { get; protected set; }

    public float YAxisControl { get; protected set; }

    public float TurretAxisControl { get; set; }

    public bool FireButtonPressed { get; protected set; }

    public virtual void Init(BotBehaviour behaviour)
    {
        CurrentBehaviour = behaviour ?? new BotBehaviour();
        CurrentBehaviour.Attach(this);
    }

    public virtual void MyBotUpdate()
    {
        if (Target == null || !Target.IsAvailable)
        {
            Target = NearestEnemy();
        }
        if (Target == null)
        {
            Stop();
            return;
        }
        Vector3 toTarget = Target.transform.position - Vehicle.transform.position;
        toTarget.y = 0f;
        bool needMove = toTarget.magnitude > FIGHTING_DISTANCE;
        Vehicle.NeedMoveDirection = needMove ? toTarget.normalized : Vector3.zero;
        YAxisControl = needMove ? 1f : 0f;
        FireButtonPressed = Vehicle.TargetAimed && Vehicle.Target == Target;
    }

    public virtual void OthersBotUpdate()
    {
    }

    public virtual void OnBotDestroy()
    {
        Target = null;
    }

    /// <summary>The one who damaged the bot becomes its enemy.</summary>
    public virtual void OnBotTakesDamage(EventId id, EventInfo info)
    {
        VehicleController attacker;
        if (BattleController.allVehicles.TryGetValue((int)((EventInfo_U)info)[2], out attacker) && attacker != Vehicle)
        {
            Target = attacker;
        }
    }

    private void Stop()
    {
        Vehicle.NeedMoveDirection = Vector3.zero;
        YAxisControl = 0f;
        FireButtonPressed = false;
    }

    private VehicleController NearestEnemy()
    {
        VehicleController nearest = null;
        float nearestDistance = float.PositiveInfinity;
        foreach (var vehicle in BattleController.allVehicles.Values)
        {
            float distance = Vector3.Distance(vehicle.transform.position, Vehicle.transform.position);
            if (vehicle != Vehicle && vehicle.IsAvailable && !VehicleController.AreFriends(Vehicle, vehicle) && distance < nearestDistance)
            {
                nearest = vehicle;
                nearestDistance = distance;
            }
        }
        return nearest;
    }
}

/// <summary>
/// The AI of a bot on the other clients: the master drives the bot, this one takes no decisions.
/// </summary>
public class DummyTankBotAI : TankBotAI
{
    public DummyTankBotAI(VehicleController vehicle) : base(vehicle)
    {
    }

    public override void MyBotUpdate()
    {
    }

    public override void OnBotTakesDamage(EventId id, EventInfo info)
    {
    }
}
