/*
 * Drives the module shop and the bodykit cells through Program's builders and EngineHost frames,
 * then checks what the window, the cells and the outgoing requests show. Each test starts from
 * TestScene.Reset in the constructor. OpenShop builds a shop from a profile JSON string, runs one
 * frame and only then makes the shop's page active. Text and ButtonsOn read tk2d labels and button
 * states by child path. Server replies are simulated by calling Answer on the last recorded Http
 * request.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Clears the engine, event bus and battle registry before every test, so nothing built by an
    /// earlier test is still in the scene.
    /// </summary>
    public ShopTests()
    {
        TestScene.Reset();
    }

    /// <summary>
    /// Tests that need a step between building and activating, such as shortening the list, make
    /// these three calls themselves.
    /// </summary>
    private static (ModuleShop shop, HangarModuleWindow window) OpenShop(string profile = Program.ModulesProfile)
    {
        var (shop, window) = Program.BuildModuleShop(profile);
        EngineHost.Frame();
        GUIPager.SetActivePage(shop.GuiPageName);
        return (shop, window);
    }

    /// <summary>
    /// Used both for the window's own fields and for a cell's Level label.
    /// </summary>
    private static string Text(Component parent, string path)
    {
        return parent.transform.Find(path).GetComponent<tk2dTextMesh>().text;
    }

    /// <summary>
    /// Keeps this fixed order and only the buttons whose own GameObject is active, so comparing the
    /// whole array also proves that no other button shows.
    /// </summary>
    private static string[] ButtonsOn(HangarModuleWindow window)
    {
        return new[] { "btnBuy", "btnDeliver", "btnDeliverFree", "btnInstalled" }.Where(name => window.transform.Find(name).gameObject.activeSelf).ToArray();
    }

    [Fact]
    public void TheShopFillsACellPerModuleOfTheInstalledVehicle()
    {
        var (shop, _) = OpenShop();

        var cells = shop.GetComponentsInChildren<ModuleShopItemCell>();
        // Cells follow the vehicle's module order, and each cell's Level holds the current level:
        // Cannon 1, Armor 2, Engine 0. The first cell, Cannon, is the one in view after opening.
        Assert.Equal(new[] { "btnModule_Cannon:1", "btnModule_Armor:2", "btnModule_Engine:0" }, cells.Select(cell => $"{cell.name}:{Text(cell, "Level")}"));
        Assert.Equal(ModuleType.Cannon, shop.ModuleInViewType);
    }

    [Theory]
    [InlineData(ModuleType.Cannon, "Cannon", "Level 2", "btnBuy")]
    [InlineData(ModuleType.Armor, "Armor", "Level 2", "btnInstalled")]
    [InlineData(ModuleType.Engine, "Engine", "Level 1", "btnDeliver")]
    public void SelectingAModuleShowsItsNameNextLevelAndButtons(ModuleType module, string title, string level, string button)
    {
        var (shop, window) = OpenShop();

        shop.SelectItem(GameData.moduleInfos[module].Id);

        // Cannon, at 1 in its cell, shows Level 2 and Buy. Armor, at 2, shows Level 2 and
        // Installed. Engine, at 0, shows Level 1 and Deliver. The picture is Module_ plus the enum
        // name, and exactly one button shows in each case.
        Assert.Equal(module, shop.ModuleInViewType);
        Assert.Equal(title, Text(window, "Title"));
        Assert.Equal(level, Text(window, "Level"));
        Assert.Equal("Module_" + module, window.transform.Find("Picture").GetComponent<tk2dSprite>().SpriteName);
        Assert.Equal(new[] { button }, ButtonsOn(window));
    }

    [Fact]
    public void PressingBuyAsksForTheModuleAndChangesNothingUntilAPaidAnswer()
    {
        var (shop, window) = OpenShop();
        Assert.Equal("200", Text(window, "btnBuy/Value"));

        // Buy only sends a buyModule request naming the module. The profile keeps level 1 and the
        // window keeps Level 2 until a reply arrives.
        window.transform.Find("btnBuy").GetComponent<tk2dUIItem>().Click();

        var request = Http.Manager.Instance().Requests.Last();
        Assert.Equal("buyModule", request.Method);
        Assert.Equal("Cannon", request.Parameters["module"]);
        Assert.Equal(1, ProfileInfo.InstalledVehicleUpgrades.ModuleLevels[ModuleType.Cannon]);
        Assert.Equal("Level 2", Text(window, "Level"));

        // A paid reply carrying Cannon 2 moves the window to Level 3, the price from 200 to 400
        // and the list cell to 2.
        request.Answer(@"{ ""paid"": true, ""vehicles"": { ""3"": { ""modules"": { ""Cannon"": 2, ""Armor"": 2, ""Engine"": 0 } } } }");
        Assert.Equal("Level 3", Text(window, "Level"));
        Assert.Equal("400", Text(window, "btnBuy/Value"));
        Assert.Equal("2", Text(shop.transform.Find("List/btnModule_Cannon"), "Level"));
    }

    [Fact]
    public void AModuleOnItsWayShowsItsQuickDeliveryTimeAndProgress()
    {
        var (shop, window) = OpenShop();
        shop.SelectItem(GameData.moduleInfos[ModuleType.Engine].Id);
        Assert.Equal("20", Text(window, "btnDeliver/Value"));
        Assert.Equal("0:15:00", Text(window, "btnDeliver/TimeRemaining"));

        // At the 50 frames a second the FPS test shows, 110 frames are 2.2 s. That takes the quick
        // delivery's remaining time from 0:15:00 to 0:14:58.
        EngineHost.Frames(110);

        Assert.Equal("0:14:58", Text(window, "btnDeliver/TimeRemaining"));
        Assert.Equal(0.102f, window.transform.Find("btnDeliver/Progress").GetComponent<ProgressBar>().Percentage, 3);

        // Deliver sends a deliverModule request.
        window.transform.Find("btnDeliver").GetComponent<tk2dUIItem>().Click();
        Assert.Equal("deliverModule", Http.Manager.Instance().Requests.Last().Method);
    }

    [Fact]
    public void TheFirstCellScrollsTheShownListSmoothlyToItsStart()
    {
        var (shop, _) = OpenShop();
        var list = shop.GetComponentInChildren<tk2dUIScrollableArea>();
        // One frame brings this list from 0.5 to 0.46. The short list moves from 0 to 0.04 in one
        // frame. Both fit a step of 0.04 a frame toward the target.
        list.Value = 0.5f;

        EngineHost.Frame();

        Assert.Equal(0.46f, list.Value, 3);
    }

    [Fact]
    public void AShortListScrollsToItsStartForTheFirstCellAndToItsEndForTheLast()
    {
        // Vehicle 7 becomes current, and the list is shortened before the first frame and the page
        // activation, so both of them see the short list.
        var (shop, _) = Program.BuildModuleShop(Program.TwoVehiclesProfile.Replace(@"""currentVehicle"": 4", @"""currentVehicle"": 7"));
        var list = Program.ShortenModuleList(shop);
        EngineHost.Frame();
        GUIPager.SetActivePage(shop.GuiPageName);
        // With the first cell selected, the list rests at its start after 50 frames.
        EngineHost.Frames(50);
        Assert.Equal(0f, list.Value);

        // Engine is the last cell, so the list heads for its end: 0.04 after one frame, 1 after 50
        // more.
        shop.SelectItem(GameData.moduleInfos[ModuleType.Engine].Id);
        EngineHost.Frame();
        Assert.Equal(0.04f, list.Value, 3);
        EngineHost.Frames(50);
        Assert.Equal(1f, list.Value);

        shop.SelectItem(GameData.moduleInfos[ModuleType.Cannon].Id);
        EngineHost.Frames(50);
        Assert.Equal(0f, list.Value);
    }

    [Fact]
    public void InstallingAVehicleWithFewerModulesHidesTheCellsItLacks()
    {
        var (shop, _) = OpenShop(Program.TwoVehiclesProfile);
        // Vehicle 7 shows four cells. Switching to vehicle 4 leaves only its Cannon cell at level
        // 2, so the cells it lacks are hidden rather than left over.
        Program.InstallVehicle(7);
        Assert.Equal(4, shop.GetComponentsInChildren<ModuleShopItemCell>().Length);

        Program.InstallVehicle(4);

        Assert.Equal(new[] { "btnModule_Cannon:2" }, shop.GetComponentsInChildren<ModuleShopItemCell>().Select(cell => $"{cell.name}:{Text(cell, "Level")}"));
    }

    [Theory]
    [InlineData(Game.WarfareRobots, "Module_Cannon")]
    [InlineData(Game.IronTanks, "Module_Cannon10")]
    public void ALevel46ModuleShowsItsPictureWithoutItsTwoDigitIndex(Game game, string picture)
    {
        GameData.CurrentGame = game;
        // The profile raises Cannon from 1 to 46. The game is set only while the shop is built and
        // is restored before the assertion, so the picture name is fixed at build time.
        var (_, window) = OpenShop(Program.ModulesProfile.Replace(@"""Cannon"": 1", @"""Cannon"": 46"));
        GameData.CurrentGame = Game.WarfareRobots;

        Assert.Equal(picture, window.transform.Find("Picture").GetComponent<tk2dSprite>().SpriteName);
    }

    [Fact]
    public void ADeliveryNotStartedHidesTheDeliverButton()
    {
        // With 900 replaced by 1000 the Engine's delivery has not started, and none of the four
        // buttons shows.
        var (shop, window) = OpenShop(Program.ModulesProfile.Replace("900", "1000"));

        shop.SelectItem(GameData.moduleInfos[ModuleType.Engine].Id);

        Assert.Empty(ButtonsOn(window));
    }

    [Fact]
    public void TheFreeDeliveryForAnAdShowsInsteadOfTheDescriptionAndGrantsNothing()
    {
        // Adding moduleDeliveryForAds to the profile shows the free-delivery button, and the
        // Description is hidden in its place.
        var (shop, window) = OpenShop(Program.ModulesProfile.Replace(@"""level""", @"""moduleDeliveryForAds"": true, ""level"""));
        shop.SelectItem(GameData.moduleInfos[ModuleType.Engine].Id);
        Assert.Contains("btnDeliverFree", ButtonsOn(window));
        Assert.False(window.transform.Find("Description").gameObject.activeSelf);

        int ads = RewardedVideoController.Instance.DeliveryRequests;
        // The free button only asks the rewarded video controller for one more delivery. The
        // Engine level stays at 0.
        window.transform.Find("btnDeliverFree").GetComponent<tk2dUIItem>().Click();

        Assert.Equal(ads + 1, RewardedVideoController.Instance.DeliveryRequests);
        Assert.Equal(0, ProfileInfo.InstalledVehicleUpgrades.ModuleLevels[ModuleType.Engine]);
    }

    [Fact]
    public void ClosingTheShopPageWithNothingSelectedDoesNotThrow()
    {
        // A profile with only a current vehicle leaves nothing selected, so switching to another
        // page must cope with a null selection.
        var (shop, _) = OpenShop(@"{ ""currentVehicle"": 5 }");

        GUIPager.SetActivePage("Bank");

        Assert.Null(shop.SelectedItemData);
    }

    [Theory]
    [InlineData(20, "", true)]
    [InlineData(0, "", false)]
    [InlineData(20, @"""1004"": {}", false)]
    public void APatternCellShowsItsSpriteLockVipAndSaleWhenDiscountedAndNotOwned(int discount, string owned, bool sale)
    {
        // The owned text is spliced into vehicle 3's ownedCamouflages. With id 1004 in it the
        // pattern counts as owned, and the sale sticker stays hidden even at 20 % off.
        ProfileInfo.LoadFromServer(@"{ ""level"": 5, ""currentVehicle"": 3, ""vehicles"": { ""3"": { ""ownedCamouflages"": { " + owned + " } } } }");

        var cell = Program.BuildBodykitCell<PatternShopItemCell>(
            @"{ ""id"": 1004, ""type"": ""Pattern"", ""idString"": ""camo_4"", ""description"": ""Desert"", ""availabilityLevel"": 3, ""vip"": true }", discount);

        // The cell is named after the bodykit id, and the image sprite for idString camo_4 is
        // camo_4_03. With the player at level 5 and the pattern at 3, the lock button is not
        // activated.
        Assert.Equal("btnBodykit_1004", cell.name);
        Assert.Equal("camo_4_03", cell.transform.Find("Image").GetComponent<tk2dSprite>().SpriteName);
        Assert.Equal("Desert", Text(cell, "Description"));
        Assert.False(cell.GetComponentInChildren<ActivatedUpDownButton>().Activated);
        Assert.True(cell.transform.Find("Vip").gameObject.activeSelf);
        Assert.Equal(sale, cell.saleSticker.gameObject.activeSelf);
        // A discount of 20 reads -20%, and no discount leaves the label empty.
        Assert.Equal(discount > 0 ? "-20%" : "", Text(cell, "Discount"));
    }

    [Theory]
    [InlineData(@"""armor"": 0.15", "param1 15%")]
    [InlineData(@"""armor"": 0.15, ""speed"": 0.05, ""luck"": 0", "param2 15%, param3 5%")]
    [InlineData(@"""armor"": 0.1, ""speed"": 0.1, ""luck"": 0.1", "")]
    public void ADecalCellShowsOneOrTwoBonusesAndItsLevelLock(string parameters, string shown)
    {
        // Each nonzero parameter counts as a bonus: one shows in param1, two show in param2 and
        // param3 (luck 0 is dropped), and three show in no slot. 0.15 is written as 15%.
        ProfileInfo.LoadFromServer(@"{ ""level"": 9, ""vip"": true }");

        var cell = Program.BuildBodykitCell<DecalShopItemCell>(
            @"{ ""id"": 7, ""type"": ""Decal"", ""idString"": ""decal_7"", ""availabilityLevel"": 9, ""parameters"": { " + parameters + " } }");

        var bonuses = new[] { "param1", "param2", "param3" }.Where(name => cell.transform.Find(name).gameObject.activeSelf).Select(name => $"{name} {Text(cell, name)}");
        Assert.Equal(shown, string.Join(", ", bonuses));
        // The player's level 9 equals the decal's, and the button is activated. Vip stays hidden
        // although the profile is vip, because the decal's data has no vip flag.
        Assert.True(cell.GetComponentInChildren<ActivatedUpDownButton>().Activated);
        Assert.False(cell.transform.Find("Vip").gameObject.activeSelf);
    }
}
