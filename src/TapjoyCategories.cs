/// <summary>
/// Enum of Tapjoy event categories covering purchases, nickname change, joining and leaving battle,
/// bonuses, quests, special offers and social integration.
/// </summary>
public enum TapjoyCategories 
{
    VehicleBuying,
    NicknameChanging,
    FuelBuying,
    LeaveBattle,
    RespawnHastenBuying,
    FacebookIntegration,
    RespawnBonusBuying,
    SpecialOffer,
    JoinBattle,
    PickedUpBonus,
    VIPAccountBuying,
    CurrentQuest,
    ProlongGameForMoney,
    StickerBuying,
    CamouflageBuying
}
