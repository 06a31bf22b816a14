using System.Collections.Generic;

/// <summary>
/// A module of the shop: its type and the price of each level.
/// </summary>
public class ModuleData : EntityData
{
    private readonly List<ProfileInfo.Price> upgradePrices = new List<ProfileInfo.Price>();

    public ModuleType type;

    /// <summary>
    /// From the entity's fields and { "prices": [ level 1's price, level 2's, .. ] }.
    /// </summary>
    public ModuleData(ModuleType type, JsonPrefs prefs) : base(prefs)
    {
        this.type = type;
        foreach (object price in prefs.ValueList("prices"))
        {
            upgradePrices.Add(ProfileInfo.Price.FromData(price));
        }
    }

    public override ShopItemType Type
    {
        get { return ShopItemType.Module; }
    }

    public int MaxLevel
    {
        get { return upgradePrices.Count; }
    }

    /// <summary>
    /// The price of the installed vehicle's next level of this module.
    /// </summary>
    public ProfileInfo.Price GetPriceForNextUpgrade()
    {
        return upgradePrices[ProfileInfo.InstalledVehicleUpgrades.ModuleLevels[type]];
    }
}
