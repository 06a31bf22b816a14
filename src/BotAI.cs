/// <summary>
/// A bot's mind: its target and the behaviour that decides how it reacts.
/// </summary>
public class BotAI
{
    public VehicleController Target { get; set; }

    public BotBehaviour CurrentBehaviour { get; protected set; }
}

/// <summary>
/// How a bot reacts to what happens around it.
/// </summary>
public class BotBehaviour
{
    private BotAI _owner;

    internal void Attach(BotAI owner)
    {
        _owner = owner;
    }

    /// <summary>An enemy came into the bot's aim: it becomes the target.</summary>
    public virtual void ReactOnEnemyInAimingZone(VehicleController enemy)
    {
        _owner.Target = enemy;
    }
}
