/// <summary>
/// The AI of a bot vehicle on the master client. It supplies the vehicle's axes, turret and fire input.
/// </summary>
public class TankBotAI : BotAI
{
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
    }

    public virtual void OthersBotUpdate()
    {
    }

    public virtual void OnBotDestroy()
    {
    }

    public virtual void OnBotTakesDamage(EventId id, EventInfo info)
    {
    }
}

/// <summary>
/// The AI of a bot on the other clients: it takes no decisions.
/// </summary>
public class DummyTankBotAI : TankBotAI
{
    public DummyTankBotAI(VehicleController vehicle) : base(vehicle)
    {
    }
}
