/// <summary>
/// Enum of tutorial pages, from name entry and main menu to reward.
/// </summary>
public enum TutorialPages
{
    EnterName,
    MainMenu,
    Armory,
    PatternShop,
    VehicleShopWindow,
    Reward
}
