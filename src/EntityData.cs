using TelroNo;

/// <summary>
/// An item of a shop as the game server describes it: its id, place, level and VIP conditions,
/// description and price, and the discount the shop puts on it.
/// </summary>
public abstract class EntityData : IShopItemData
{
    #region Fields

    private DiscountInfo discount;

    #endregion

    #region Initialization

    protected EntityData(JsonPrefs prefs)
    {
        Id = prefs.ValueInt("id");
        Position = prefs.ValueInt("position");
        AvailabilityLevel = prefs.ValueInt("availabilityLevel");
        IsForVip = prefs.ValueBool("vip");
        IsHidden = prefs.ValueBool("hidden");
        IsComingSoon = prefs.ValueBool("comingSoon");
        Description = prefs.ValueString("description");
        Price = ProfileInfo.Price.FromData(prefs.ValueObjectDict("price"));
    }

    #endregion

    #region IShopItemData

    public int Id { get; private set; }

    public abstract ShopItemType Type { get; }

    /// <summary>
    /// Locked while the player's level is too low or the item is for VIPs only and the player is not one.
    /// </summary>
    public bool LockCondition
    {
        get { return !IsAvailableByLevel || !VipCondition; }
    }

    public bool IsForVip { get; private set; }

    public bool VipCondition
    {
        get { return !IsForVip || ProfileInfo.IsPlayerVIP; }
    }

    public bool IsHidden { get; private set; }

    public bool IsComingSoon { get; private set; }

    public int AvailabilityLevel { get; private set; }

    public bool IsAvailableByLevel
    {
        get { return ProfileInfo.Level >= AvailabilityLevel; }
    }

    public string Description { get; private set; }

    public int Position { get; private set; }

    public ProfileInfo.Price Price { get; private set; }

    public void SetDiscount(DiscountInfo discount)
    {
        this.discount = discount;
    }

    public bool HasActiveDiscount
    {
        get { return discount != null && discount.Percent > 0; }
    }

    public ProfileInfo.Price DiscountedPrice
    {
        get { return HasActiveDiscount ? new ProfileInfo.Price(Price.value * (100 - discount.Percent) / 100, Price.currency) : Price; }
    }

    #endregion

    /// <summary>
    /// Percent off the price; 0 without a discount.
    /// </summary>
    public int DiscountVal
    {
        get { return HasActiveDiscount ? discount.Percent : 0; }
    }
}
