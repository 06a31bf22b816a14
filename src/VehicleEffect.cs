/// <summary>
/// An effect on a vehicle and where it came from.
/// </summary>
public class VehicleEffect
{
    public BonusItem.BonusType Source;
}

public class BonusItem
{
    public enum BonusType
    {
        Consumable
    }
}
