/*
 * Checks the analytics layer through the log of calls it records. Each test resets the scene,
 * marks the wrapper not ready, sets medium graphics and starts analytics, then notes the log
 * length so Received returns only the entries the test caused. Sends made before the server data
 * arrive log nothing. After the server data, the SDK is started with the profile's user id and app
 * key, and each sender's entry is compared as text.
 */
using System.Linq;
using DevToDev;
using Disconnect;
using Scripts.Analytics;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
    private readonly int _before;

    public AnalyticsTests()
    {
        TestScene.Reset();
        DevToDevAnalyticsWrapper.IsReady = false;
        Settings.GraphicsLevel = GraphicsLevel.mediumQuality;
        Program.StartAnalytics();
        // Received skips this many entries, so output logged while starting analytics never
        // reaches a test's assertions.
        _before = Analytics.Received.Count;
    }

    private string[] Received()
    {
        return Analytics.Received.Skip(_before).ToArray();
    }

    private static void ServerData()
    {
        Dispatcher.Send(EventId.ServerDataReceived, new EventInfo_SimpleEvent());
    }

    [Fact]
    public void TheServerDataStartsTheSdkWithTheRegionAndProfileAndTheStartEventGoesOnce()
    {
        DTDShortSender.LevelUp();
        DTDHelpTools.RealPayment("p1", 0.99f, "gold_pack", "USD");
        Assert.Empty(Received());

        // The server data is sent twice and the hangar then opens, yet the log gets a single start
        // event and one send of the buffered events; the level-up and payment sent earlier do not
        // appear.
        ServerData();
        ServerData();
        new GameObject("Hangar").AddComponent<HangarController>();
        EngineHost.Frame();

        Assert.Equal("Europe1042", Analytics.UserId);
        Assert.Equal("<DEVTODEV_APP_ID>", Analytics.AppKey);
        Assert.Equal(new[] { $"CustomEvent PlayerEnterInGame {{Region: Europe, Platform: {Application.platform}}}", "SendBufferedEvents" }, Received());
    }

    [Fact]
    public void TheSendersReportLevelCurrencyAndBattleWithTheProfilesValues()
    {
        ServerData();

        DTDShortSender.LevelUp();
        DTDHelpTools.LevelUp(6);
        DTDShortSender.CurrencyEarned(CurrencyType.Silver, 250);
        DTDShortSender.CurrencyPurchased(CurrencyType.Gold, 40);
        DTDShortSender.GoToBattle(GameManager.MapId.Map2);

        // Skip(1) drops the one entry the server data logged. The first LevelUp takes level 5 and
        // both balances from the profile, while the LevelUp(6) call logs only its level.
        Assert.Equal(new[]
        {
            "LevelUp 5 {Silver: 1200, Gold: 30}", "LevelUp 6", "CurrencyAccrual 250 Silver earned", "CurrencyAccrual 40 Gold purchased",
            "CustomEvent GoToBattle {Map: Map2, VehicleId: 3, PlayerLvl: 5}"
        }, Received().Skip(1));
    }

    /// <summary>
    /// Each value is rounded up, then raised to at least 1: 29.2 and 0.4 give 30 and 1, 0.5 and -3
    /// give 1 and 1, and whole values such as 60 and 45 are reported as they are.
    /// </summary>
    [Theory]
    [InlineData(29.2, 0.4, 30, 1)]
    [InlineData(0.5, -3, 1, 1)]
    [InlineData(60, 45, 60, 45)]
    public void TheFrameRateIsReportedRaisedToAtLeastOneAndRoundedUp(double average, double minimal, int reportedAverage, int reportedMinimal)
    {
        ServerData();

        DTDShortSender.FpsStat(average, minimal);

        Assert.Equal($"CustomEvent FpsStat {{Average: {reportedAverage}, Minimal: {reportedMinimal}, ClientRole: Master, GraphicsLevel: mediumQuality}}", Received().Last());
    }
}
