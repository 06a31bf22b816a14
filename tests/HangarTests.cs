/*
 * Checks hangar vehicles that load their model when enabled, unload it when disabled, paint it
 * from upgrade data and announce it with a geometry-loaded event. It also checks energy-block glow
 * in battle and two tools that work on energy-block points. The constructor records the vehicle id
 * of each geometry-loaded event in _loaded, so tests can count announcements. Enable runs a frame,
 * activates the vehicle and gives the load three frames, and Body reads the first material of the
 * first mesh renderer found. Race tests toggle activity mid-load, change the vehicle in view or
 * change the static current game, which is put back afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using TollsForEnergyBlocksAutoFill;
using UnityEngine;
using Xunit;

public class HangarTests
{
    private readonly List<int> _loaded = new List<int>();

    public HangarTests()
    {
        TestScene.Reset();
        // Medium quality selects the mobile shader that the first test checks.
        Settings.GraphicsLevel = GraphicsLevel.mediumQuality;
        Dispatcher.Subscribe(EventId.HangarVehicleGeometryLoaded, (id, info) => _loaded.Add(((EventInfo_I)info).int1));
    }

    private static HangarVehicle Enable(HangarVehicle vehicle)
    {
        EngineHost.Frame();
        vehicle.gameObject.SetActive(true);
        EngineHost.Frames(3);
        return vehicle;
    }

    private static Material Body(HangarVehicle vehicle)
    {
        return vehicle.GetComponentInChildren<MeshRenderer>().materials[0];
    }

    [Fact]
    public void AnEnabledHangarVehicleLoadsItsModelCentredPaintedWithTheGraphicsMaterialsAndSaysSo()
    {
        var vehicle = Enable(Program.BuildHangar(3));

        Assert.Equal("HangarRobot(Clone)", vehicle.transform.GetChild(0).name);
        Assert.Equal("camouflage_4", Body(vehicle).GetTexture(BodykitController.CAMOUFLAGE_TEXTURE).name);
        Assert.Equal("decal_7", Body(vehicle).GetTexture(BodykitController.DECAL_TEXTURE).name);
        Assert.Equal("Vehicle/mobile_max", Body(vehicle).shader.name);
        // One announcement, carrying vehicle id 3.
        Assert.Equal(new[] { 3 }, _loaded);
        // The body bounds are centred on the vehicle in X and Z.
        Assert.Equal(0f, vehicle.BodyBounds.center.x, 4);
        Assert.Equal(0f, vehicle.BodyBounds.center.z, 4);

        // Changing quality swaps the shader on the loaded model without loading or announcing it
        // again, so _loaded still holds a single 3.
        QualityManager.SetQualityLevel(GraphicsLevel.highQuality);
        EngineHost.Frames(3);
        Assert.Equal("Vehicle/pc_max", Body(vehicle).shader.name);
        Assert.Equal(new[] { 3 }, _loaded);
    }

    [Fact]
    public void AVehicleWithoutUpgradeDataIsNeitherPaintedNorAnnounced()
    {
        // "{}" as upgrade data leaves nothing to paint with.
        var vehicle = Enable(Program.BuildHangar(3, "{}"));

        // The model still loads as one child, but it stays unpainted, has no shader and raises no
        // event.
        Assert.Equal(1, vehicle.transform.childCount);
        Assert.Null(Body(vehicle).GetTexture(BodykitController.CAMOUFLAGE_TEXTURE));
        Assert.Null(Body(vehicle).shader);
        Assert.Empty(_loaded);
    }

    [Fact]
    public void DisablingTheVehicleUnloadsItsModel()
    {
        var vehicle = Enable(Program.BuildHangar(3));

        vehicle.gameObject.SetActive(false);
        // One frame is enough for the model to be removed.
        EngineHost.Frame();

        Assert.Equal(0, vehicle.transform.childCount);
    }

    [Fact]
    public void DisablingWhileTheModelLoadsLoadsNoneAndEnablingAgainLoadsOne()
    {
        var vehicle = Program.BuildHangar(3);
        EngineHost.Frame();

        vehicle.gameObject.SetActive(true);
        EngineHost.Frame();
        // The vehicle is disabled one frame after being enabled, before its model has loaded.
        vehicle.gameObject.SetActive(false);
        EngineHost.Frames(3);
        // The load in flight is dropped: no model appears later and nothing is announced.
        Assert.Equal(0, vehicle.transform.childCount);
        Assert.Empty(_loaded);

        // Several toggles within one frame end with the vehicle enabled and must produce exactly
        // one model and one event.
        vehicle.gameObject.SetActive(true);
        vehicle.gameObject.SetActive(false);
        vehicle.gameObject.SetActive(true);
        EngineHost.Frames(3);
        Assert.Equal(1, vehicle.transform.childCount);
        Assert.Equal(new[] { 3 }, _loaded);
    }

    [Fact]
    public void AComingSoonVehicleShowsTheComingSoonModelAndKeepsTheCameraParameters()
    {
        // An empty entry for vehicle 5 marks it as coming soon.
        var vehicle = Program.BuildHangar(5, @"{ ""vehicles"": { ""5"": {} } }");
        bool camParamsLoaded = false;
        vehicle.CamParamsLoaded += camParams => camParamsLoaded = true;

        Enable(vehicle);

        Assert.Equal("Vehicle_ComingSoon(Clone)", vehicle.transform.GetChild(0).name);
        // No CamParamsLoaded is raised, so the camera parameters stay as they were, yet the event
        // still fires with id 5.
        Assert.False(camParamsLoaded);
        Assert.Equal(new[] { 5 }, _loaded);
    }

    [Fact]
    public void AModelLoadedAfterTheShopMovedOnIsNotPainted()
    {
        var vehicle = Program.BuildHangar(3);
        // The shop now shows vehicle 5 while vehicle 3 is loading, so the model that finishes is
        // out of date.
        VehicleShop.VehicleInViewInfo = GameData.vehicleInfos[5];

        Enable(vehicle);

        Assert.Null(Body(vehicle).GetTexture(BodykitController.CAMOUFLAGE_TEXTURE));
        Assert.Empty(_loaded);
    }

    [Fact]
    public void OnIronTanksAmazonTheModelStandsOnTheHangarsVehiclePointUncentred()
    {
        // CurrentGame is static shared state; the finally block restores it so that later tests
        // run as WarfareRobots.
        GameData.CurrentGame = Game.IronTanksAmazon;
        try
        {
            var hangar = new GameObject("Hangar_IronTanks");
            var vehiclePoint = new GameObject("VehiclePoint");
            vehiclePoint.transform.SetParent(hangar.transform, false);
            vehiclePoint.transform.position = new Vector3(10f, 0f, 5f);
            vehiclePoint.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

            var vehicle = Enable(Program.BuildHangar(3));

            // Moved by the points' offset (the hangar point 1 ahead of the model), then turned by
            // their angle difference about the model's own origin.
            var model = vehicle.transform.GetChild(0);
            // Only the model moves; the vehicle root stays at the origin.
            Assert.Equal(Vector3.zero, vehicle.transform.position);
            Assert.Equal(new Vector3(10f, 0f, 4f), model.position);
            Assert.Equal(90f, model.eulerAngles.y, 3);
        }
        finally
        {
            GameData.CurrentGame = Game.WarfareRobots;
        }
    }

    [Fact]
    public void DamageMakesTheEnergyBlocksGlowByTheHitsSizeAndTheGlowFades()
    {
        Program.BuildBattleScene();
        // Three remote robots on team 2, with ids 2 to 4, placed 5 units apart.
        var robots = new[] { 5, 15, 40 }.Select((damage, i) => Program.SpawnRemoteRobot(2 + i, new Vector3(5f * i, 0f, 20f), Quaternion.identity, team: 2)).ToArray();
        EngineHost.Frame();

        for (int i = 0; i < robots.Length; i++)
        {
            // Robot i takes the i-th of 5, 15 and 40 damage from player 1.
            Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(robots[i].data.playerId, new[] { 5, 15, 40 }[i], 1, 0, 1, Vector3.zero));
        }
        EngineHost.Frames(10);

        float[] glows = robots.Select(robot => Program.Glow(robot)).ToArray();
        // Glow grows with the size of the hit, and the failure message lists all three values.
        Assert.True(0f < glows[0] && glows[0] < glows[1] && glows[1] < glows[2], string.Join(", ", glows));

        EngineHost.Frames(150);
        // After 150 more frames every glow has faded to 0.
        Assert.All(robots, robot => Assert.Equal(0f, Program.Glow(robot), 3));
    }

    [Fact]
    public void TheGlowIsScaledByTheDecalsBlueBlocks()
    {
        Program.BuildBattleScene();
        var decals = new[] { 7, 0, 99 };
        var robots = decals.Select((decalId, i) => Program.SpawnRemoteRobot(2 + i, new Vector3(5f * i, 0f, 20f), Quaternion.identity, team: 2)).ToArray();
        for (int i = 0; i < robots.Length; i++)
        {
            // Each robot gets its decal, then joins, then takes the same 50 damage, so the glows
            // differ only by decal.
            robots[i].data.decalId = decals[i];
            Dispatcher.Send(EventId.TankJoinedBattle, new EventInfo_I(robots[i].data.playerId));
            Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(robots[i].data.playerId, 50, 1, 0, 1, Vector3.zero));
        }
        EngineHost.Frame();

        // Decal 7 puts three blue blocks on (the full high frame), decal 0 one (75 % of it), decal 99 none.
        Assert.InRange(Program.Glow(robots[1]) / Program.Glow(robots[0]), 0.74f, 0.76f);
        // With no blue blocks there is no glow at all.
        Assert.Equal(0f, Program.Glow(robots[2]));
    }

    [Fact]
    public void TheAutoFillCopiesTheOriginalsBlockPointsToTheCloneAndRepointsIt()
    {
        var prefab = Resources.Load<GameObject>("vehicleshangar/HangarRobot");
        var original = Object.Instantiate(prefab);
        var clone = Object.Instantiate(prefab);
        // The original's centre point is moved so that the copy can be told apart from the prefab
        // default.
        original.GetComponent<BodykitController>().PointForCenterBlock.localPosition = new Vector3(0f, 0.7f, -0.9f);
        // The clone's container is cleared, so the check below shows it being filled from the
        // original.
        clone.GetComponent<BodykitController>().BlocksKitContainer = null;

        // MarkForWork set to true makes the tool copy the pair on the next frame.
        EngineHost.AddComponent<EnergyBlocksAutoFill>(new GameObject("Tools"),
            ("PairsForCopy", new[] { new PairForCopy { Original = original.transform, CloneForCopy = clone.transform } }), ("MarkForWork", true));
        EngineHost.Frame();

        var controller = clone.GetComponent<BodykitController>();
        // Exactly one points group ends up in the clone, so the copy is not doubled.
        Assert.Single(clone.transform.FindChildsInHierarchyByPartOfName("EnergyBlockPoints_WithShadows"));
        // The copied points belong to the clone and hang two levels below its Body.
        Assert.Equal(clone.transform, controller.PointForCenterBlock.root);
        Assert.Equal("Body", controller.PointForCenterBlock.parent.parent.name);
        Assert.Equal(new Vector3(0f, 0.7f, -0.9f), controller.PointForCenterBlock.localPosition);
        Assert.Equal(clone.transform, controller.PointForLeftBlock.root);
        // The solo point is left unset on the clone.
        Assert.Null(controller.PointForSoloBlock);
        // The clone shares the original's container object itself.
        Assert.Same(original.GetComponent<BodykitController>().BlocksKitContainer, controller.BlocksKitContainer);
    }

    [Fact]
    public void TheRendererOfferRemovesTheCollidersRenderersAndBlocksUnderTheBlockPoints()
    {
        var model = Object.Instantiate(Resources.Load<GameObject>("vehicleshangar/HangarRobot"));
        var points = model.transform.FindInHierarchy("EnergyBlockPoints_WithShadows");
        // Adds a collider, a renderer and a block under the points, which are the three kinds of
        // object the tool removes.
        points.gameObject.AddComponent<BoxCollider>();
        points.Find("PointForCenterBlock").gameObject.AddComponent<MeshRenderer>();
        new GameObject("EnergyBlock_SmallBlue").transform.SetParent(points.Find("PointForLeftBlock"));

        // MarkForActive set to true makes the tool clean the model on the next frame.
        EngineHost.AddComponent<EnergyBlockRendererOffer>(new GameObject("Tools"),
            ("TransfromsForClean", new[] { model.transform }), ("MarkForActive", true));
        EngineHost.Frame();

        Assert.Empty(points.GetComponentsInChildren<Collider>());
        Assert.Empty(points.GetComponentsInChildren<MeshRenderer>());
        Assert.Empty(points.FindChildsInHierarchyByPartOfName("EnergyBlock_"));
        // Only one renderer is left in the whole model, and it sits outside the points.
        Assert.Single(model.GetComponentsInChildren<MeshRenderer>());
    }
}
