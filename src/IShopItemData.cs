/*
 * Contract for a shop item's data: id, type, lock and VIP conditions, hidden and coming-soon
 * flags, availability level, description and position. Price is the base price, while SetDiscount
 * takes discount info that HasActiveDiscount and DiscountedPrice then report on.
 */
using System;

public interface IShopItemData
{
    int Id { get; }

    ShopItemType Type { get; }

    bool LockCondition { get; }

    bool IsForVip { get; }

    bool VipCondition { get; }

    bool IsHidden { get; }

    bool IsComingSoon { get; }

    int AvailabilityLevel { get; }

    bool IsAvailableByLevel { get; }

    string Description { get; }

    int Position { get; }

    ProfileInfo.Price Price { get; }

    void SetDiscount(TelroNo.DiscountInfo discount);

    bool HasActiveDiscount { get; }

    ProfileInfo.Price DiscountedPrice { get; }
}
