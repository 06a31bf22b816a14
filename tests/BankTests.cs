/*
 * Drives bank kits through profile JSON whose server time is 1000. LoadProfile wraps the given kit
 * entries in the Newbie section. Shown lists the sorted kit IDs of the lots in a built bank tab.
 * The tests cover which kit class each key produces, dropping a kit that lacks a field, the time
 * window in which a kit is shown, and how a vehicle kit keeps or discards its content entries.
 */
using System.Linq;
using BankKits;
using UnityEngine;
using Xunit;

public class BankTests
{
    /// <summary>
    /// Both kits have started by the server time of 1000. The VIP kit ends at 1002 and the gold kit
    /// at 1004, so the test expects the VIP lot gone after 100 frames and both gone after 200.
    /// </summary>
    private const string Vip = @"""telrono.vip_kit"": { ""needToShow"": true, ""availableFrom"": 900, ""availableTo"": 1002 }";
    private const string Gold = @"""telrono.gold_kit"": { ""needToShow"": true, ""availableFrom"": 900, ""availableTo"": 1004, ""displayedAmount"": 500, ""dailyReward"": 50, ""duration"": 30 }";

    public BankTests()
    {
        TestScene.Reset();
    }

    private static void LoadProfile(params string[] kits)
    {
        ProfileInfo.LoadFromServer(@"{ ""serverTime"": 1000, ""bankKits"": { ""Newbie"": { " + string.Join(", ", kits) + " } } }");
    }

    private static string[] Shown(BankTab tab)
    {
        return Program.Lots(tab).Select(lot => lot.NewbieKit.ID).OrderBy(id => id).ToArray();
    }

    [Fact]
    public void KitsInsideTheirDatesAreShownOnceAndLeaveTheTabAsTheyExpire()
    {
        var (tab, tabButton) = Program.BuildBank();
        // Loading the same profile twice must not duplicate lots. The vehicle kit, though in date,
        // is not among the IDs this tab shows.
        LoadProfile(Vip, Gold, @"""telrono.vehicle_kit"": { ""needToShow"": true, ""availableFrom"": 900, ""availableTo"": 2000 }");
        LoadProfile(Vip, Gold, @"""telrono.vehicle_kit"": { ""needToShow"": true, ""availableFrom"": 900, ""availableTo"": 2000 }");
        EngineHost.Frame();

        Assert.Equal(new[] { "telrono.gold_kit", "telrono.vip_kit" }, Shown(tab));
        Assert.True(tabButton.activeSelf);

        EngineHost.Frames(100);
        Assert.Equal(new[] { "telrono.gold_kit" }, Shown(tab));
        Assert.Equal(1, tab.ItemsCount);
        Assert.True(tabButton.activeSelf);

        EngineHost.Frames(100);
        Assert.Empty(Shown(tab));
        // Once no lot remains, the tab's button is hidden.
        Assert.False(tabButton.activeSelf);
    }

    /// <summary>
    /// A key other than the three kit keys produces no kit, so the Newbie section stays empty and
    /// SingleOrDefault yields null.
    /// </summary>
    [Theory]
    [InlineData("telrono.vip_kit", typeof(VIPKit))]
    [InlineData("telrono.gold_kit", typeof(GoldKit))]
    [InlineData("telrono.vehicle_kit", typeof(VehicleKit))]
    [InlineData("telrono.other_kit", null)]
    public void TheFactoryMakesTheKitOfItsKey(string key, System.Type kitType)
    {
        LoadProfile($@"""{key}"": {{ ""needToShow"": true, ""availableFrom"": 1, ""availableTo"": 2, ""displayedAmount"": 5, ""dailyReward"": 1, ""duration"": 3, ""content"": {{ ""Pattern"": 1 }} }}");

        var kits = ProfileInfo.bankKits[BankKits.Type.Newbie];
        Assert.Equal(kitType, kits.Values.SingleOrDefault()?.GetType());
    }

    [Theory]
    [InlineData("telrono.vip_kit", "availableFrom")]
    [InlineData("telrono.gold_kit", "dailyReward")]
    [InlineData("telrono.vehicle_kit", "content")]
    public void AKitMissingAKeyIsDropped(string key, string missing)
    {
        // A field is removed by matching its name. The cases drop availableFrom from a VIP kit,
        // dailyReward from a gold kit and content from a vehicle kit, and each such kit is left
        // out of the section entirely.
        var fields = new[] { @"""needToShow"": true", @"""availableFrom"": 1", @"""availableTo"": 2", @"""displayedAmount"": 5",
            @"""dailyReward"": 1", @"""duration"": 3", @"""content"": { ""Vehicle"": 1 }" };
        LoadProfile($@"""{key}"": {{ {string.Join(", ", fields.Where(field => !field.Contains(missing)))} }}");

        Assert.Empty(ProfileInfo.bankKits[BankKits.Type.Newbie]);
    }

    /// <summary>
    /// With the server time at 1000, a window from 1000 to 1001 shows the kit. A start of 1001 is
    /// still ahead and an end of 1000 has passed, so neither shows, and needToShow false hides a
    /// kit that is in date.
    /// </summary>
    [Theory]
    [InlineData(true, 1000, 1001, true)]
    [InlineData(true, 1001, 2000, false)]
    [InlineData(true, 900, 1000, false)]
    [InlineData(false, 900, 2000, false)]
    public void AKitIsShownFromItsStartUntilBeforeItsEnd(bool needToShow, long from, long to, bool shown)
    {
        var (tab, _) = Program.BuildBank();
        LoadProfile($@"""telrono.vip_kit"": {{ ""needToShow"": {needToShow.ToString().ToLower()}, ""availableFrom"": {from}, ""availableTo"": {to} }}");

        Assert.Equal(shown ? 1 : 0, tab.ItemsCount);
    }

    [Fact]
    public void AVehicleKitKeepsTheContentItNamesWithWholeCounts()
    {
        var (tab, _) = Program.BuildBank();
        // Only Vehicle 1 and Decal "2" survive: the numeric string becomes the whole count 2. The
        // non-numeric count, the Engine entry and the key "1" are dropped.
        LoadProfile(@"""telrono.vehicle_kit"": { ""needToShow"": true, ""availableFrom"": 900, ""availableTo"": 2000,
            ""content"": { ""Vehicle"": 1, ""Decal"": ""2"", ""Pattern"": ""many"", ""Engine"": 4, ""1"": 5 } }");
        EngineHost.Frame();

        var lot = (VehicleKitBehaviour)Program.Lots(tab).Single();
        Assert.Equal(new[] { (Content.Vehicle, 1), (Content.Decal, 2) }, lot.VehicleKit.Content.Select(item => (item.Key, item.Value)));
    }

    [Fact]
    public void AVehicleKitWithNoContentItKnowsHasNone()
    {
        // When no named content survives, Content is null rather than empty.
        LoadProfile(@"""telrono.vehicle_kit"": { ""needToShow"": true, ""availableFrom"": 900, ""availableTo"": 2000, ""content"": { ""Engine"": 4 } }");

        Assert.Null(((VehicleKit)ProfileInfo.bankKits[BankKits.Type.Newbie]["telrono.vehicle_kit"]).Content);
    }
}
