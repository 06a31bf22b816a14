/// <summary>
/// The vehicle shop: the vehicle the player looks at in the hangar.
/// </summary>
public static class VehicleShop
{
    public static VehicleInfo VehicleInViewInfo { get; set; }
}
