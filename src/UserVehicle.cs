/// <summary>
/// A vehicle of the player's with its upgrades.
/// </summary>
public class UserVehicle
{
    public int Id { get; private set; }

    public VehicleUpgrades Upgrades { get; private set; }

    public UserVehicle(int id, VehicleUpgrades upgrades)
    {
        Id = id;
        Upgrades = upgrades;
    }
}
