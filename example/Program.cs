// The host's part: Unity would load a scene, set the serialized fields and run the frames. This
// program builds each scene in code on the engine stand-in, runs its frames and prints what the
// game's scripts did. Usage: dotnet run --project example -- <scene>
using System;
using System.Collections.Generic;
using System.Linq;
using _11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo;
using _11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.VisualEffects.HolidayEffects;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.EffectsController;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.AnimationEvents;
using BankKits;
using Battle.ColliderMarker;
using Battle.VehicleControllers;
using BotGroupAI;
using ClipMaker;
using ClipMakerWWR;
using UnityEngine;
using UnityEngine.Playables;

public static class Program
{
    private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
    {
        ["follow"] = Follow,
        ["battle"] = Battle,
        ["tank"] = Tank,
        ["drone"] = Drone,
        ["shield"] = Shield,
        ["debug"] = DebugTools,
        ["bank"] = BankScene,
        ["shop"] = ShopScene,
        ["hangar"] = HangarScene,
        ["tutorial"] = TutorialScene,
        ["analytics"] = AnalyticsScene,
        ["clip"] = Clip,
        ["clipchain"] = ClipChain,
    };

    /// <summary>The project's own layers, as its settings name them.</summary>
    public const int TerrainLayer = 9;
    public const int VehicleLayer = 10;

    public static int Main(string[] args)
    {
        if (args.Length != 1 || !Scenes.TryGetValue(args[0], out Action scene))
        {
            Console.WriteLine("usage: dotnet run --project example -- <scene>; scenes: " + string.Join(", ", Scenes.Keys));
            return 1;
        }
        EngineHost.Reset();
        scene();
        return 0;
    }

    /// <summary>
    /// A target moves; a camera point keeps its offset to it (MoverToTarget) and a weather point
    /// follows it on x and z only, keeping its own height (SynchronisePosition).
    /// </summary>
    private static void Follow()
    {
        var target = new GameObject("Target");
        var cameraPoint = new GameObject("CameraPoint");
        cameraPoint.transform.position = new Vector3(0f, 3f, -6f);
        EngineHost.AddComponent<MoverToTarget>(cameraPoint,
            ("_forMoveTransform", cameraPoint.transform), ("_targetTransform", target.transform));

        var weatherPoint = new GameObject("WeatherPoint");
        weatherPoint.transform.position = new Vector3(0f, 20f, 0f);
        var synchroniser = EngineHost.AddComponent<SynchronisePosition>(weatherPoint,
            ("_synchronisationType", "Update"), ("_yAxisSynchronisation", false));
        synchroniser.SetTarget(target.transform);

        // The first frame starts the scene: MoverToTarget takes its offset in Start.
        EngineHost.Frame();
        var step = new Vector3(0.5f, 0.25f, 1f);
        for (int frame = 1; frame <= 10; frame++)
        {
            target.transform.position += step;
            EngineHost.Frame();
            Console.WriteLine($"frame {frame,2}: target {target.transform.position}  camera point {cameraPoint.transform.position}  weather point {weatherPoint.transform.position}");
        }
    }

    /// <summary>
    /// The battle scene's fixed parts: ground, camera, network rate, holiday decorations and the
    /// weather point that follows the player's vehicle.
    /// </summary>
    public static (GameObject weather, GameObject decorations) BuildBattleScene()
    {
        LayerMask.Define("Terrain", TerrainLayer);
        LayerMask.Define("Vehicle", VehicleLayer);
        new GameObject("BattleController").AddComponent<ColliderMarker>().gameObject.AddComponent<BattleController>();
        var ground = new GameObject("Ground") { layer = TerrainLayer };
        ground.AddComponent<ColliderMark>().ColliderMaterial = ColliderMark.MaterialType.Ground;
        var groundCollider = ground.AddComponent<BoxCollider>();
        groundCollider.size = new Vector3(200f, 1f, 200f);
        groundCollider.center = new Vector3(0f, -0.5f, 0f);

        new GameObject("BattleCamera").AddComponent<BattleCamera>();
        var gui = new GameObject("BattleGUI");
        var fireButton = new GameObject("FireButton");
        fireButton.transform.SetParent(gui.transform);
        fireButton.AddComponent<FireButton>();
        gui.AddComponent<BattleGUI>();

        var settings = new GameObject("SceneSettings");
        EngineHost.AddComponent<PhotonNetworkRateController>(settings, ("_needRate", 30));
        var decorations = new GameObject("NewYearDecorations");
        decorations.transform.SetParent(settings.transform);
        EngineHost.AddComponent<NewYearEffects>(settings, ("_objectsContainer", decorations));

        var weather = new GameObject("WeatherPoint");
        weather.transform.position = new Vector3(0f, 30f, 0f);
        var rain = new GameObject("Rain").AddComponent<ParticleSystem>();
        rain.transform.SetParent(weather.transform, false);
        EngineHost.AddComponent<SynchronisePosition>(weather, ("_synchronisationType", "ForCustomSyncCallsOnly"), ("_yAxisSynchronisation", false));
        EngineHost.AddComponent<PointForWeatherEffectsController>(weather, ("_effectsForPlay", new[] { rain }));
        return (weather, decorations);
    }

    /// <summary>Spawns this player's robot through Photon.</summary>
    public static RobotController SpawnRobot(int playerId, Vector3 position, Quaternion rotation, int team = 0)
    {
        return PhotonNetwork.Instantiate("Robot", position, rotation, 0, RobotData(playerId, team)).GetComponent<RobotController>();
    }

    /// <summary>Another player's robot, as it arrives from the room.</summary>
    public static RobotController SpawnRemoteRobot(int playerId, Vector3 position, Quaternion rotation, int team = 0)
    {
        return PhotonHost.InstantiateRemote("Robot", position, rotation, playerId, RobotData(playerId, team)).GetComponent<RobotController>();
    }

    /// <summary>A bot robot, spawned by this client as the room's master, or by the master for this other client.</summary>
    public static RobotBotController SpawnBot(int playerId, Vector3 position, Quaternion rotation, int team = 0, bool remote = false)
    {
        var data = new object[] { new BotInstantiationData { Data = new VehicleData { playerId = playerId, team = team, spineRotationPercentagesSpeed = 50f }, BotBehaviour = new BotBehaviour() } };
        return (remote ? PhotonHost.InstantiateRemote("RobotBot", position, rotation, 2, data) : PhotonNetwork.Instantiate("RobotBot", position, rotation, 0, data)).GetComponent<RobotBotController>();
    }

    /// <summary>This player's tank.</summary>
    public static TankControllerIT SpawnTank(int playerId, Vector3 position, Quaternion rotation)
    {
        var data = new VehicleInstantiationData { Data = new VehicleData { playerId = playerId, reloadTime = 0.5f } };
        return PhotonNetwork.Instantiate("Tank", position, rotation, 0, new object[] { data }).GetComponent<TankControllerIT>();
    }

    /// <summary>A consumable of the owner's (drone, shield), through Photon as the battle spawns it.</summary>
    public static GameObject SpawnConsumable(string prefab, VehicleController owner, ConsumableInfo info)
    {
        return PhotonNetwork.Instantiate(prefab, owner.transform.position, owner.transform.rotation, 0, new object[] { owner.data.playerId, info });
    }

    private static object[] RobotData(int playerId, int team)
    {
        return new object[] { new VehicleInstantiationData { Data = new VehicleData { playerId = playerId, team = team, spineRotationPercentagesSpeed = 50f } } };
    }

    /// <summary>
    /// A player's robot drops onto the ground, walks, turns, aims the camera, and is killed.
    /// </summary>
    private static void Battle()
    {
        GameData.LoadFromServer(@"{ ""isNewYear"": true }");
        var (weather, decorations) = BuildBattleScene();
        ProfileInfo.LoadFromServer(@"{ ""battleTutorialCompleted"": true }");
        // The aiming places the first active reticle: the robot's; SJ and TW wait for their turn at the end.
        var gunSights = new[] { "WWR", "SJ", "TW" }.Select(BuildGunSight).ToArray();
        gunSights[1].gameObject.SetActive(false);
        gunSights[2].gameObject.SetActive(false);
        var gunSightRoot = gunSights[0].transform.Find("Wrapper/Root");
        Func<string> reticle = () => $"reticle {(gunSightRoot.gameObject.activeInHierarchy ? gunSightRoot.position.ToString() : "hidden")} " +
                                     $"{(gunSightRoot.Find("Active").gameObject.activeSelf ? "on target" : "no target")}";
        foreach (var id in new[] { EventId.TankJoinedBattle, EventId.MainTankAppeared, EventId.TankHealthChanged, EventId.TankKilled,
                     EventId.TargetAimed, EventId.AoeAverageDamagePerHit, EventId.TankShotMissed })
        {
            Dispatcher.Subscribe(id, (eventId, info) => Console.WriteLine($"  event {eventId} {Describe(info)}"));
        }
        Console.WriteLine($"network send rate {PhotonNetwork.sendRate}, server data with the new-year flag: decorations shown {decorations.activeSelf}");

        var robot = SpawnRobot(1, new Vector3(0f, 6f, 0f), Quaternion.identity, team: 1);
        var animator = robot.GetComponentInChildren<Animator>();
        Action<string> print = phase => Console.WriteLine(
            $"{phase,-8} t={Time.time:F2} pos {robot.transform.position} legs yaw {robot.transform.eulerAngles.y:F1} spine (pitch, heading, roll) {Aim(robot.Turret)} " +
            $"Walk {animator.GetInteger("Walk")} WalkSpeed {animator.GetFloat("WalkSpeed"):F2} Fall {animator.GetBool("Fall")} " +
            $"JetPackEnd {animator.GetBool("JetPackEnd")} Death {animator.GetBool("Death")} camera {BattleCamera.Instance.transform.position} " +
            $"weather {weather.transform.position} sounds [{string.Join(", ", PlayingSounds())}] {reticle()}");

        Run(40, "drop", print);
        Input.SetAxis("Vertical", 1f);
        var steps = robot.GetComponentInChildren<AnimationStepEventListener>();
        for (int step = 0; step < 4; step++)
        {
            // The walk animation's foot-step events, as its clip would send them.
            steps.FootStepAnimEvent(0);
            Run(step == 1 ? 5 : 10, "forward", print);
        }
        Input.SetAxis("Vertical", 0f);
        Input.SetAxis("Horizontal", 1f);
        Run(30, "right", print);
        Input.SetAxis("Horizontal", 0f);
        Console.WriteLine("the camera turns 90 degrees right; the spine follows at its capped speed");
        Input.SetAxis("Mouse X", 0.05f);
        EngineHost.Frames(10);
        Input.SetAxis("Mouse X", 0f);
        Run(50, "aim", print);
        Console.WriteLine("the legs walk round to -90 degrees; the spine keeps its heading");
        Input.SetAxis("Vertical", -1f);
        Run(70, "back", print);
        Input.SetAxis("Vertical", 0f);

        Console.WriteLine("two enemies and a friend stand 18 m ahead of the spine, behind a 1.6 m wall halfway; the player fires: " +
                          "hands alternate, rockets fly straight, grenades arc over the wall");
        var wall = new GameObject("Wall") { layer = TerrainLayer };
        wall.transform.position = new Vector3(9f, 0.8f, 0f);
        wall.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1.6f, 10f);
        var enemy = SpawnRemoteRobot(2, new Vector3(18f, 0f, 0f), Quaternion.Euler(0f, -90f, 0f), team: 2);
        var secondEnemy = SpawnRemoteRobot(3, new Vector3(19f, 0f, -2.5f), Quaternion.Euler(0f, -90f, 0f), team: 2);
        var friend = SpawnRemoteRobot(5, new Vector3(19f, 0f, 2.5f), Quaternion.Euler(0f, -90f, 0f), team: 1);
        EngineHost.Frames(10);
        Input.SetButton("Fire1", true);
        for (int i = 1; i <= 150; i++)
        {
            EngineHost.Frame();
            if (i % 10 == 0)
            {
                var shells = Array.FindAll(UnityEngine.Object.FindObjectsOfType<Shell>(), shell => shell.gameObject.activeInHierarchy);
                Console.WriteLine($"fire     t={Time.time:F2} shells flying [{string.Join(", ", Array.ConvertAll(shells, shell => $"{shell.shellName} {shell.transform.position}"))}] " +
                                  $"enemy armor {enemy.Armor} energy-block glow {Glow(enemy):F2}, second enemy armor {secondEnemy.Armor} glow {Glow(secondEnemy):F2}, friend armor {friend.Armor}, " +
                                  $"sounds [{string.Join(", ", PlayingSounds())}] {reticle()}");
            }
        }
        Input.SetButton("Fire1", false);
        UnityEngine.Object.Destroy(wall);

        Console.WriteLine("the enemy's copy fires its grenade at the player; the enemy's own client deals the damage");
        Dispatcher.Send(EventId.StartBurstFireWithPositionAndWeaponId, new EventInfo_IIIV(2, 1, (int)WeaponHand.Left, Vector3.up), Dispatcher.EventTargetType.ToAll);
        EngineHost.Frames(60);
        Console.WriteLine($"player armor {robot.Armor}");
        UnityEngine.Object.Destroy(friend.gameObject);

        Console.WriteLine("the first enemy's shot reaches this client (its Shoot RPC) and hits the player: its shot flash and sound, the hit effect at the hit point");
        enemy.photonView.RPC("Shoot", PhotonTargets.All, 1, new Vector3(0f, 1.5f, 0f), 10);
        Func<string, ParticleSystem> playingEffect = effect =>
            Array.Find(UnityEngine.Object.FindObjectsOfType<ParticleSystem>(), p => p.isPlaying && p.gameObject.name == effect + "(Clone)");
        foreach (var effect in new[] { "Shot", "VehicleHit" })
        {
            var shown = playingEffect(effect);
            Console.WriteLine($"  {effect} {(shown ? "at " + shown.transform.position : "not shown")}");
        }
        Console.WriteLine($"  the enemy's cannon end {enemy.CannonEnd.position}; sounds [{string.Join(", ", PlayingSounds())}], player armor {robot.Armor}");

        Console.WriteLine("a bot of the enemies' team appears: it picks the player, walks toward it (its legs and animator; no root " +
                          "motion here), turns its spine to it and, brought near, fires once its aim is on the player");
        var bot = SpawnBot(4, new Vector3(-10f, 0f, 40f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        for (int i = 1; i <= 160; i++)
        {
            if (i == 61)
            {
                bot.transform.position = new Vector3(-3f, 0f, 12f);
            }
            EngineHost.Frame();
            if (i % 20 == 0)
            {
                Console.WriteLine($"bot      t={Time.time:F2} target {(bot.BotAI.Target ? bot.BotAI.Target.data.playerId : 0)} move {bot.NeedMoveDirection} " +
                                  $"legs yaw {bot.transform.eulerAngles.y:F1} spine {Aim(bot.Turret)} Walk {bot.GetComponentInChildren<Animator>().GetInteger("Walk")} " +
                                  $"aimed {bot.TargetAimed} player armor {robot.Armor}");
            }
        }
        Console.WriteLine("a robot of the player's team at (0,0,24) sends its Shoot RPC at the bot, brought to (-6,0,4), hitting it at its local (0,1,0)");
        var botPosition = bot.transform.position;
        bot.transform.position = new Vector3(-6f, 0f, 4f);
        var ally = SpawnRemoteRobot(6, new Vector3(0f, 0f, 24f), Quaternion.Euler(0f, 180f, 0f), team: 1);
        var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>();
        ally.photonView.RPC("Shoot", PhotonTargets.All, 4, new Vector3(0f, 1f, 0f), 10);
        var hit = playingEffect("VehicleHit");
        Console.WriteLine($"  sounds [{string.Join(", ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Except(playing).Select(a => $"{a.clip.name} at {a.transform.position}"))}], " +
                          $"VehicleHit at {hit.transform.position}, bot armor {bot.Armor}, room property {bot.KeyForHealth} {PhotonNetwork.room.CustomProperties[bot.KeyForHealth]}");
        UnityEngine.Object.Destroy(ally.gameObject);
        bot.transform.position = botPosition;

        Console.WriteLine("an enemy's shell takes 50 armor: the low-HP smoke starts");
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 50, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        PrintLowHpEffects(robot);

        Console.WriteLine("an enemy's shell deals deadly damage");
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 1000, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        PrintLowHpEffects(robot);
        Run(100, "dying", print);
        PrintLowHpEffects(robot);

        Console.WriteLine("the host sends the Respawn RPC: the robot respawns elsewhere; the weather point follows it");
        robot.photonView.RPC("Respawn", PhotonTargets.All, new Vector3(5f, 0f, 0f), Quaternion.Euler(0f, 90f, 0f), true);
        Run(10, "respawn", print);

        Console.WriteLine("with each reticle in use: the player is killed and respawns at the same place, the enemy still in the aim");
        for (int i = 0; i < 3; i++)
        {
            Array.ForEach(gunSights, gunSight => gunSight.gameObject.SetActive(gunSight == gunSights[i]));
            var shown = gunSights[i].transform.Find(new[] { "Wrapper/Root/Active", "Wrapper/Target", "Wrapper/Sight" }[i]);
            Action<string> show = phase => Console.WriteLine($"{gunSights[i].name} {phase}: target {robot.Target?.data.playerId ?? 0}, target reticle " +
                (shown.gameObject.activeInHierarchy ? shown.position.ToString() : "hidden") + (robot.Target ? $", aimed point on the GUI {OnGui(robot.TargetPosition)}" : ""));
            EngineHost.Frames(60);
            show("aimed");
            Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 1000, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
            EngineHost.Frames(100);
            show("killed");
            robot.photonView.RPC("Respawn", PhotonTargets.All, new Vector3(5f, 0f, 0f), Quaternion.Euler(0f, 90f, 0f), true);
            EngineHost.Frames(60);
            show("respawned");
        }

        Console.WriteLine("the robot stands on a 30 degree slope (the host holds it still: the stand-in has no friction); its ankle tilts until both probes touch");
        HoldOnSlope(robot, new Vector3(50f, 5f, 50f), 30f);
        var ankle = robot.GetComponentInChildren<LegAnkleController>();
        for (int i = 1; i <= 60; i++)
        {
            EngineHost.Frame();
            if (i % 10 == 0)
            {
                Console.WriteLine($"slope    t={Time.time:F2} ankle tilt {Mathf.DeltaAngle(0f, ankle.transform.localEulerAngles.z):F1} " +
                                  $"front probe {HeightAboveGround(ankle.CheckPointFront):F2} m above the ground, back probe {HeightAboveGround(ankle.CheckPointBack):F2} m");
            }
        }

        Console.WriteLine("on a client that is not the master, a bot's copy damaged by the player takes no target and its spine stays still");
        PhotonHost.IsMasterClient = false;
        var copy = SpawnBot(6, new Vector3(20f, 0f, 0f), Quaternion.identity, 2, remote: true);
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(6, 10, 1, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        Run(30, "bot copy", phase => Console.WriteLine($"{phase} t={Time.time:F2} target {copy.BotAI.Target?.data.playerId ?? 0} spine (pitch, heading, roll) {Aim(copy.Turret)}"));
    }

    /// <summary>
    /// A slope of the terrain rising forward (+z) at that angle, its surface through the point, and the
    /// robot standing there facing up it, held still (the stand-in has no friction).
    /// </summary>
    public static void HoldOnSlope(VehicleController robot, Vector3 point, float angle)
    {
        var slope = new GameObject("Slope") { layer = TerrainLayer };
        slope.transform.rotation = Quaternion.Euler(-angle, 0f, 0f);
        slope.transform.position = point - slope.transform.up * 0.5f;
        slope.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
        robot.transform.position = point;
        robot.transform.rotation = Quaternion.identity;
        robot.GetComponent<Rigidbody>().useGravity = false;
        robot.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    /// <summary>How far above the terrain a point is (negative: inside it), as a probe ray from half a metre above finds it.</summary>
    public static float HeightAboveGround(Transform point)
    {
        Physics.Raycast(point.position + Vector3.up * 0.5f, Vector3.down, out RaycastHit hit, 5f, 1 << TerrainLayer);
        return hit.distance - 0.5f;
    }

    /// <summary>
    /// A tank on the ground: grounded by its contacts, its respawn effect once, a shot into the
    /// ground with the terrain sound, damage voiced while armor remains, then lifted off the ground.
    /// </summary>
    private static void Tank()
    {
        var (_, decorations) = BuildBattleScene();
        Console.WriteLine($"no new-year flag: decorations shown {decorations.activeSelf}");
        var tank = SpawnTank(1, Vector3.zero, Quaternion.identity);
        Action<string> print = phase => Console.WriteLine(
            $"{phase,-9} t={Time.time:F2} pos {tank.transform.position} on ground {tank.CheckIsOnGround()} armor {tank.Armor} " +
            $"respawn effects {tank.MiddleBottomPoint.childCount} sounds [{string.Join(", ", PlayingSounds())}]");
        Run(10, "spawn", print);
        Input.SetAxis("Vertical", 1f);
        Run(20, "drive", print);
        Input.SetAxis("Vertical", 0f);
        tank.Turret.localRotation = Quaternion.Euler(40f, 0f, 0f);
        Input.SetButton("Fire1", true);
        Run(10, "fire", print);
        Input.SetButton("Fire1", false);
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 30, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        Run(10, "damaged", print);
        tank.photonView.RPC("Respawn", PhotonTargets.All, new Vector3(0f, 0f, 20f), Quaternion.identity, true);
        Run(10, "respawned", print);
        tank.transform.position = new Vector3(0f, 10f, 20f);
        Run(10, "lifted", print);
    }

    /// <summary>The bank window with its kits tab and the tab's button.</summary>
    public static (KitsBankTab tab, GameObject tabButton) BuildBank()
    {
        var bank = new GameObject("Bank");
        var tabButton = new GameObject("KitsTabButton");
        tabButton.transform.SetParent(bank.transform);
        var tabObject = new GameObject("KitsTab");
        tabObject.transform.SetParent(bank.transform);
        var tab = EngineHost.AddComponent<KitsBankTab>(tabObject);
        EngineHost.AddComponent<Bank>(bank, ("kitsTab", tab), ("kitsTabButton", tabButton));
        return (tab, tabButton);
    }

    /// <summary>The lots a bank tab shows.</summary>
    public static KitBehaviour[] Lots(BankTab tab)
    {
        return tab.GetComponentsInChildren<KitBehaviour>();
    }

    /// <summary>
    /// The bank's kits tab on the profile's arrival: a VIP kit that starts later, a gold kit without
    /// its daily reward and a vehicle kit inside its dates, which then runs out.
    /// </summary>
    private static void BankScene()
    {
        var (tab, tabButton) = BuildBank();
        Action print = () => Console.WriteLine(
            $"server time {GameData.CorrectedCurrentTimeStamp}: lots [{string.Join(", ", Array.ConvertAll(Lots(tab), Describe))}], kits tab shown {tabButton.activeSelf}");
        ProfileInfo.LoadFromServer(@"{ ""serverTime"": 1000, ""bankKits"": { ""Newbie"": {
            ""telrono.vip_kit"": { ""needToShow"": true, ""availableFrom"": 1500, ""availableTo"": 9000 },
            ""telrono.gold_kit"": { ""needToShow"": true, ""availableFrom"": 900, ""availableTo"": 9000, ""displayedAmount"": 500, ""duration"": 30 },
            ""telrono.vehicle_kit"": { ""needToShow"": true, ""availableFrom"": 900, ""availableTo"": 1003, ""content"": { ""Vehicle"": 1, ""Decal"": 2 } } } } }");
        Console.WriteLine($"profile kits: [{string.Join(", ", ProfileInfo.bankKits[BankKits.Type.Newbie].Keys)}] (the gold kit lacks its daily reward)");
        EngineHost.Frame();
        print();
        for (int second = 1; second <= 4; second++)
        {
            EngineHost.Frames(50);
            print();
        }
    }

    private static string Describe(KitBehaviour lot)
    {
        var vehicleKit = (lot as VehicleKitBehaviour)?.VehicleKit;
        string content = vehicleKit?.Content == null ? "" : $" ({string.Join(", ", vehicleKit.Content.Select(item => $"{item.Key} {item.Value}"))})";
        return $"{lot.NewbieKit.ID} {lot.NewbieKit.AvailableFrom}..{lot.NewbieKit.AvailableTo}{content}";
    }

    /// <summary>The game server's data of the shop's modules: their ids and the price of each level.</summary>
    public const string ModulesData = @"{ ""modules"": {
        ""Cannon"": { ""id"": 1, ""prices"": [ { ""value"": 100, ""currency"": ""Silver"" }, { ""value"": 200, ""currency"": ""Silver"" }, { ""value"": 400, ""currency"": ""Silver"" } ] },
        ""Reloader"": { ""id"": 2, ""prices"": [ { ""value"": 110, ""currency"": ""Silver"" } ] },
        ""Armor"": { ""id"": 3, ""prices"": [ { ""value"": 150, ""currency"": ""Silver"" }, { ""value"": 300, ""currency"": ""Silver"" } ] },
        ""Engine"": { ""id"": 4, ""prices"": [ { ""value"": 120, ""currency"": ""Silver"" }, { ""value"": 240, ""currency"": ""Silver"" } ] } } }";

    /// <summary>
    /// A profile whose installed vehicle 3 has its cannon at level 1, its armor at its last level and
    /// an engine on its way (delivery from 900 to 1900, the server's time being 1000).
    /// </summary>
    public const string ModulesProfile = @"{ ""serverTime"": 1000, ""level"": 5, ""currentVehicle"": 3, ""vehicles"": { ""3"": {
        ""modules"": { ""Cannon"": 1, ""Armor"": 2, ""Engine"": 0 },
        ""awaitedModule"": { ""type"": ""Engine"", ""deliveryStart"": 900, ""deliveryEnd"": 1900, ""quickDeliveryPrice"": { ""value"": 20, ""currency"": ""Gold"" } } } } }";

    /// <summary>A profile with vehicle 4 installed, which has only a cannon, and vehicle 7 with a cannon, reloader, armor and engine.</summary>
    public const string TwoVehiclesProfile = @"{ ""serverTime"": 1000, ""level"": 5, ""currentVehicle"": 4, ""vehicles"": {
        ""4"": { ""modules"": { ""Cannon"": 2 } }, ""7"": { ""modules"": { ""Cannon"": 1, ""Reloader"": 1, ""Armor"": 0, ""Engine"": 1 } } } }";

    /// <summary>Installs a vehicle of the profile, as the vehicle shop does.</summary>
    public static void InstallVehicle(int vehicleId)
    {
        ProfileInfo.currentVehicle = vehicleId;
        Dispatcher.Send(EventId.VehicleInstalled, new EventInfo_I(vehicleId));
    }

    /// <summary>Makes the module shop's list 1500 long, its cells 300 apart from x 150.</summary>
    public static tk2dUIScrollableArea ShortenModuleList(ModuleShop shop)
    {
        var list = shop.GetComponentInChildren<tk2dUIScrollableArea>();
        list.ContentLength = 1500f;
        foreach (var cell in list.GetComponentsInChildren<ModuleShopItemCell>(true))
        {
            cell.transform.localPosition = new Vector3(300f * (int)cell.ModuleType - 150f, 0f, 0f);
        }
        return list;
    }

    /// <summary>
    /// The hangar's module shop (a cell for each module type in its list) and the module window, with
    /// the shop's data and the profile from the game server.
    /// </summary>
    public static (ModuleShop shop, HangarModuleWindow window) BuildModuleShop(string profile = ModulesProfile)
    {
        GameData.LoadFromServer(ModulesData);
        ProfileInfo.LoadFromServer(profile);
        new GameObject("Hangar").AddComponent<HangarController>();

        var shopObject = new GameObject("ModuleShop");
        var list = UiChild<tk2dUIScrollableArea>(shopObject, "List", ("_contentLength", 2400f));
        foreach (ModuleType moduleType in new[] { ModuleType.Cannon, ModuleType.Reloader, ModuleType.Armor, ModuleType.Engine, ModuleType.Tracks })
        {
            var cell = new GameObject("btnModule_" + moduleType);
            cell.transform.SetParent(list.transform, false);
            cell.transform.localPosition = new Vector3(500f * (int)moduleType - 50f, 0f, 0f);
            cell.AddComponent<tk2dUIToggleButton>();
            EngineHost.AddComponent<ModuleShopItemCell>(cell, ("moduleType", moduleType),
                ("sprUpgradeArrow", UiChild<tk2dSprite>(cell, "Arrow")), ("lblLevel", UiChild<tk2dTextMesh>(cell, "Level")));
        }
        var shop = EngineHost.AddComponent<ModuleShop>(shopObject,
            ("toggleButtonGroup", UiChild<tk2dUIToggleButtonGroup>(shopObject, "Toggles")), ("scrollableArea", list));

        var windowObject = new GameObject("ModuleWindow");
        var level = UiChild<tk2dTextMesh>(windowObject, "Level");
        EngineHost.AddComponent<LabelLocalizationAgent>(level.gameObject, ("key", "ModuleLevel"));
        Func<string, GameObject> button = name =>
        {
            var item = UiChild<tk2dUIItem>(windowObject, name);
            item.sendMessageTarget = windowObject;
            return item.gameObject;
        };
        var btnBuy = button("btnBuy");
        var btnDeliver = button("btnDeliver");
        Func<GameObject, PriceRenderer> price = parent =>
            UiChild<PriceRenderer>(parent, "Price", ("lblValue", UiChild<tk2dTextMesh>(parent, "Value")), ("sprCurrency", UiChild<tk2dSprite>(parent, "Currency")));
        var window = EngineHost.AddComponent<HangarModuleWindow>(windowObject,
            ("sprPicture", UiChild<tk2dSprite>(windowObject, "Picture")), ("lblTitle", UiChild<tk2dTextMesh>(windowObject, "Title")),
            ("lblDescription", UiChild<tk2dTextMesh>(windowObject, "Description")), ("lblLevel", level),
            ("btnDeliveryTimeRemaining", UiChild<tk2dTextMesh>(btnDeliver, "TimeRemaining")),
            ("btnBuy", btnBuy), ("btnDeliver", btnDeliver), ("btnDeliverFree", button("btnDeliverFree")), ("btnInstalled", button("btnInstalled")),
            ("btnBuyPriceRenderer", price(btnBuy)), ("btnDeliverPriceRenderer", price(btnDeliver)),
            ("deliverProgressBar", UiChild<ProgressBar>(btnDeliver, "Progress", ("fill", new GameObject("Fill").transform))),
            ("objectsToHideWhenBtnDeliveryForAdsViewingShown", new GameObject[0]));
        return (shop, window);
    }

    /// <summary>A GUI element under its parent, with its serialized fields.</summary>
    public static T UiChild<T>(GameObject parent, string name, params (string field, object value)[] fields) where T : Component
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return EngineHost.AddComponent<T>(child, fields);
    }

    /// <summary>What the module window shows: its labels and the buttons that are on.</summary>
    public static string DescribeModuleWindow(HangarModuleWindow window)
    {
        Func<string, string> text = path => window.transform.Find(path).GetComponent<tk2dTextMesh>().text;
        var buttons = new[] { "btnBuy", "btnDeliver", "btnDeliverFree", "btnInstalled" }.Where(name => window.transform.Find(name).gameObject.activeSelf);
        return $"{text("Title")} / {text("Description")} / {text("Level")} / picture {window.transform.Find("Picture").GetComponent<tk2dSprite>().SpriteName} / " +
               $"buttons [{string.Join(", ", buttons)}] buy {text("btnBuy/Value")} deliver {text("btnDeliver/Value")} in {text("btnDeliver/TimeRemaining")} " +
               $"progress {window.transform.Find("btnDeliver/Progress").GetComponent<ProgressBar>().Percentage:F3}";
    }

    /// <summary>A pattern or decal cell of the bodykit shops, filled with its data.</summary>
    public static T BuildBodykitCell<T>(string data, int discount = 0) where T : BodykitShopItemCell
    {
        var cell = new GameObject("Cell");
        var vip = new GameObject("Vip");
        vip.transform.SetParent(cell.transform, false);
        var fields = new List<(string, object)>
        {
            ("lockScript", UiChild<ActivatedUpDownButton>(cell, "Lock")), ("sprImage", UiChild<tk2dSprite>(cell, "Image")),
            ("icoVipObject", vip), ("lblLockedUntilLevel", UiChild<tk2dTextMesh>(cell, "LockedUntil")),
            ("saleSticker", UiChild<SaleSticker>(cell, "Sale", ("lblDiscount", UiChild<tk2dTextMesh>(cell, "Discount")))),
            ("descriptionLabels", new[] { UiChild<tk2dTextMesh>(cell, "Description") }),
        };
        if (typeof(T) == typeof(DecalShopItemCell))
        {
            fields.AddRange(new[] { "param1", "param2", "param3" }.Select(name => (name, (object)UiChild<tk2dTextMesh>(cell, name))));
        }
        var script = EngineHost.AddComponent<T>(cell, fields.ToArray());
        var bodykitData = new BodykitData(new JsonPrefs(data));
        bodykitData.SetDiscount(new TelroNo.DiscountInfo(discount));
        script.Init(bodykitData, UiChild<tk2dUIScrollableArea>(cell, "List"));
        script.UpdateElements();
        return script;
    }

    /// <summary>What a bodykit cell shows.</summary>
    public static string DescribeBodykitCell(BodykitShopItemCell cell)
    {
        var labels = cell.GetComponentsInChildren<tk2dTextMesh>().Where(label => label.text != "" && label.name != "Discount").Select(label => $"{label.name} {label.text}");
        return $"{cell.name}: sprite {cell.transform.Find("Image").GetComponent<tk2dSprite>().SpriteName}, unlocked {cell.GetComponentInChildren<ActivatedUpDownButton>().Activated}, " +
               $"VIP icon {cell.transform.Find("Vip").gameObject.activeSelf}, sale {cell.saleSticker.gameObject.activeSelf} " +
               $"{cell.transform.Find("Discount").GetComponent<tk2dTextMesh>().text}, labels [{string.Join(", ", labels)}]";
    }

    /// <summary>
    /// The module shop of the installed vehicle: its cells, the module window for the module in view
    /// and for each module selected, a press of buy and the request it sends; then a pattern cell and
    /// a decal cell; then a shorter list on vehicles with fewer modules.
    /// </summary>
    private static void ShopScene()
    {
        var (shop, window) = BuildModuleShop();
        EngineHost.Frame();
        GUIPager.SetActivePage(shop.GuiPageName);
        EngineHost.Frame();
        foreach (var cell in shop.GetComponentsInChildren<ModuleShopItemCell>())
        {
            var arrow = cell.transform.Find("Arrow");
            Console.WriteLine($"cell {cell.name}: level {cell.transform.Find("Level").GetComponent<tk2dTextMesh>().text}, " +
                              $"upgrade arrow {(arrow.gameObject.activeSelf ? arrow.GetComponent<tk2dSprite>().SpriteName : "hidden")}");
        }
        var list = shop.GetComponentInChildren<tk2dUIScrollableArea>();
        foreach (ModuleType module in new[] { ModuleType.Engine, ModuleType.Armor, ModuleType.Cannon })
        {
            shop.SelectItem(GameData.moduleInfos[module].Id);
            foreach (int frames in new[] { 1, 49, 50 })
            {
                EngineHost.Frames(frames);
                Console.WriteLine($"{module,-6} selected, t={Time.time:F2}: list scroll {list.Value:F2}, {DescribeModuleWindow(window)}");
            }
        }
        window.transform.Find("btnBuy").GetComponent<tk2dUIItem>().Click();
        var request = Http.Manager.Instance().Requests.Last();
        Console.WriteLine($"buy pressed: request {request.Method} ({string.Join(", ", request.Parameters.Select(p => $"{p.Key} {p.Value}"))}), " +
                          $"answered not paid; cannon level still {ProfileInfo.InstalledVehicleUpgrades.ModuleLevels[ModuleType.Cannon]}");

        Console.WriteLine(DescribeBodykitCell(BuildBodykitCell<PatternShopItemCell>(
            @"{ ""id"": 1004, ""type"": ""Pattern"", ""idString"": ""camo_4"", ""description"": ""Desert"", ""availabilityLevel"": 3, ""vip"": true }", 20)));
        Console.WriteLine(DescribeBodykitCell(BuildBodykitCell<DecalShopItemCell>(
            @"{ ""id"": 7, ""type"": ""Decal"", ""idString"": ""decal_7"", ""description"": ""Tiger"", ""availabilityLevel"": 9, ""parameters"": { ""armor"": 0.15, ""speed"": 0.05 } }")));
        foreach (var game in new[] { Game.WarfareRobots, Game.IronTanks })
        {
            GameData.CurrentGame = game;
            foreach (int level in new[] { 45, 46 })
            {
                ProfileInfo.LoadFromServer(ModulesProfile.Replace(@"""Cannon"": 1", @"""Cannon"": " + level));
                Dispatcher.Send(EventId.VehiclesUpgradesReceived, new EventInfo_SimpleEvent());
                Console.WriteLine($"{game} cannon at level {level}: picture {window.transform.Find("Picture").GetComponent<tk2dSprite>().SpriteName}");
            }
        }

        Console.WriteLine("the list made 1500 long, its cells 300 apart from x 150; vehicles 4, 7, 4 and 7 installed with the shop open");
        ShortenModuleList(shop);
        ProfileInfo.LoadFromServer(TwoVehiclesProfile);
        foreach (int vehicle in new[] { 4, 7, 4, 7 })
        {
            InstallVehicle(vehicle);
            Console.WriteLine($"vehicle {vehicle} installed: cells [{string.Join(", ", list.GetComponentsInChildren<ModuleShopItemCell>().Select(cell => $"{cell.ModuleType} {cell.transform.Find("Level").GetComponent<tk2dTextMesh>().text}"))}]");
        }
        Console.WriteLine("the page closed and opened again with the cannon in view; then the last cell selected, then the first");
        GUIPager.SetActivePage("Hangar");
        GUIPager.SetActivePage(shop.GuiPageName);
        Action<string> scroll = phase =>
        {
            foreach (int frames in new[] { 1, 12, 12, 25 })
            {
                EngineHost.Frames(frames);
                Console.WriteLine($"{phase,-15} t={Time.time:F2}: list scroll {list.Value:F3}");
            }
        };
        scroll("opened");
        foreach (ModuleType module in new[] { ModuleType.Engine, ModuleType.Cannon })
        {
            shop.SelectItem(GameData.moduleInfos[module].Id);
            scroll(module + " selected");
        }
    }

    /// <summary>The energy-block glow on a robot's body: its second material's rim value.</summary>
    public static float Glow(VehicleController robot)
    {
        return robot.transform.Find("Visual/Legs/Spine/Body").GetComponent<MeshRenderer>().materials[1].GetFloat("_RimMult");
    }

    /// <summary>The game server's data of the vehicles: vehicle 3 has its hangar model, vehicle 5 is coming soon.</summary>
    public const string VehiclesData = @"{ ""vehicles"": { ""3"": { ""prefabNameHangar"": ""HangarRobot"" }, ""5"": { ""comingSoon"": true } } }";

    /// <summary>
    /// The hangar with its camera, and the hangar vehicle of the given id, not yet enabled; the
    /// profile's vehicle 3 wears camouflage 4 and decal 7.
    /// </summary>
    public static HangarVehicle BuildHangar(int vehicleId, string profile = @"{ ""vehicles"": { ""3"": { ""camouflage"": 4, ""decal"": 7 } } }")
    {
        GameData.LoadFromServer(VehiclesData);
        ProfileInfo.LoadFromServer(profile);
        new GameObject("Hangar").AddComponent<HangarController>();
        var camera = new GameObject("HangarCamera");
        camera.transform.position = new Vector3(0f, 3f, 0f);
        camera.AddComponent<HangarCameraController>();
        var vehicleObject = new GameObject(vehicleId + "_Vehicle");
        vehicleObject.SetActive(false);
        var vehicle = vehicleObject.AddComponent<HangarVehicle>();
        vehicle.Id = vehicleId;
        VehicleShop.VehicleInViewInfo = GameData.vehicleInfos[vehicleId];
        return vehicle;
    }

    /// <summary>What a hangar model's renderers show: material, shader, camouflage and decal.</summary>
    public static string DescribeMaterials(HangarVehicle vehicle)
    {
        return string.Join("; ", vehicle.GetComponentsInChildren<MeshRenderer>().SelectMany(renderer => renderer.materials).Select(material =>
            $"{material.name} shader {material.shader?.name ?? "-"} camouflage {material.GetTexture(BodykitController.CAMOUFLAGE_TEXTURE)?.name ?? "-"} " +
            $"decal {material.GetTexture(BodykitController.DECAL_TEXTURE)?.name ?? "-"}"));
    }

    /// <summary>
    /// The hangar shows the installed vehicle: its model is loaded, centred under the hangar camera,
    /// painted with the profile's camouflage and decal and given the graphics level's materials; then
    /// the graphics level is raised.
    /// </summary>
    private static void HangarScene()
    {
        foreach (var id in new[] { EventId.HangarVehicleGeometryLoaded, EventId.QualityLevelChanged })
        {
            Dispatcher.Subscribe(id, (eventId, info) => Console.WriteLine($"  event {eventId} {Describe(info)}"));
        }
        var vehicle = BuildHangar(3);
        EngineHost.Frame();
        vehicle.CamParamsLoaded += camParams => Console.WriteLine($"  camera parameters from {camParams.name}");
        vehicle.gameObject.SetActive(true);
        Action<string> print = phase => Console.WriteLine(
            $"{phase}: vehicle at {vehicle.transform.position}, body centre {(vehicle.Body ? vehicle.BodyBounds.center.ToString() : "-")}, materials [{DescribeMaterials(vehicle)}]");
        print("enabled");
        for (int frame = 1; frame <= 4; frame++)
        {
            EngineHost.Frame();
            print("frame " + frame);
        }
        Console.WriteLine("the graphics level is raised");
        QualityManager.SetQualityLevel(GraphicsLevel.highQuality);
        EngineHost.Frames(3);
        print("high quality");
        vehicle.gameObject.SetActive(false);
        EngineHost.Frame();
        Console.WriteLine($"disabled: models left {vehicle.transform.childCount}");
    }

    /// <summary>
    /// The hangar's reward tutorial step with its anchors under its wrapper, the main menu's vehicle
    /// shop button it points at, and the hangar, which starts the tutorial; the profile is at the step.
    /// </summary>
    public static RewardTutorial BuildRewardTutorial(string profile = @"{ ""tutorialIndex"": 1 }")
    {
        LayerMask.Define("Character", 12);
        ProfileInfo.LoadFromServer(profile);
        var menuButton = new GameObject("VehicleShopBtn");
        menuButton.transform.position = new Vector3(400f, -300f, 0f);
        EngineHost.AddComponent<TutorialsController>(new GameObject("Tutorials"),
            ("mainMenuButtons", new TutorialsController.MainMenuButtons { VehicleShopBtn = menuButton.transform }));
        var tutorialObject = new GameObject("RewardTutorial");
        var wrapper = new GameObject("Wrapper");
        wrapper.transform.SetParent(tutorialObject.transform, false);
        var tutorial = EngineHost.AddComponent<RewardTutorial>(tutorialObject, ("holder", new TutorialHolder { Wrapper = wrapper }),
            ("CharacterAnchor", UiChild<tk2dUIMask>(wrapper, "CharacterAnchor").transform),
            ("TutorialMessageAnchor", UiChild<tk2dUIMask>(wrapper, "MessageAnchor").transform));
        UiChild<ScoresController>(new GameObject("Hangar").AddComponent<HangarController>().gameObject, "Scores");
        return tutorial;
    }

    /// <summary>The fortune wheel's button with its three captions.</summary>
    public static FortunePageMultiFuncButton BuildFortuneButton()
    {
        var button = new GameObject("FortuneButton");
        Func<string, GameObject> label = name => UiChild<tk2dTextMesh>(button, name).gameObject;
        return EngineHost.AddComponent<FortunePageMultiFuncButton>(button, ("_okLabel", label("OK")), ("_spinLabel", label("Spin")), ("_stopLabel", label("Stop")));
    }

    /// <summary>
    /// The reward tutorial: the hangar starts on another page; on the reward page the tutorial places
    /// its character near the vehicle shop button and its message beside the character, and the
    /// scores hide; the reward is taken and it closes. Then the fortune button's caption for each
    /// state of the wheel.
    /// </summary>
    private static void TutorialScene()
    {
        GUIPager.SetActivePage("Armory");
        var tutorial = BuildRewardTutorial();
        var wrapper = tutorial.transform.Find("Wrapper");
        Action<string> print = phase =>
        {
            var character = wrapper.Find("CharacterAnchor").GetComponentInChildren<SpriteFromRes>();
            var message = character ? character.GetComponentInChildren<tk2dTextMesh>() : null;
            Console.WriteLine($"{phase}: profile at step {ProfileInfo.TutorialIndex}, active {tutorial.IsActive}, shown {wrapper.gameObject.activeSelf}, " +
                              $"scores shown {HangarController.Instance.transform.Find("Scores").gameObject.activeSelf}" +
                              (character ? $", character at {character.transform.position} on layer {character.gameObject.layer} with sprite {character.Sprite.dimensions}" : ", no character") +
                              (message ? $", message \"{message.text}\" at {message.transform.localPosition} beside it" : ""));
        };
        EngineHost.Frames(2);
        print("hangar started on the armory page");
        GUIPager.SetActivePage(TutorialPages.Reward.ToString());
        EngineHost.Frames(2);
        print("reward page");
        Console.WriteLine("the reward is taken");
        Dispatcher.Send(EventId.GetTutorReward, new EventInfo_SimpleEvent());
        EngineHost.Frames(2);
        print("closed");

        var fortuneButton = BuildFortuneButton();
        foreach (var (state, activeForActions) in new[] { (FortunePage.RoulettState.NonActive, true), (FortunePage.RoulettState.NonActive, false), (FortunePage.RoulettState.Rotate, true) })
        {
            fortuneButton.SetCurrentFortunePageState(state, activeForActions);
            var shown = fortuneButton.GetComponentsInChildren<tk2dTextMesh>().Select(label => label.name);
            Console.WriteLine($"fortune wheel {state}, active for actions {activeForActions}: caption [{string.Join(", ", shown)}]");
        }
    }

    /// <summary>
    /// The battle's reticle of the given skin ("SJ", "TW" or "WWR") in the battle interface, its parts
    /// under the module's wrapper; the battle camera becomes the main camera and an orthographic GUI
    /// camera (640 units high) draws the interface.
    /// </summary>
    public static InterfaceModuleBase BuildGunSight(string skin)
    {
        var mainCamera = BattleCamera.Instance.gameObject;
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        var guiCamera = new GameObject("GuiCamera").AddComponent<Camera>();
        guiCamera.orthographic = true;
        guiCamera.orthographicSize = 320f;
        GameData.CurSceneGuiCamera = guiCamera;

        var module = new GameObject("GunSight" + skin);
        module.transform.SetParent(BattleGUI.Instance.transform, false);
        var wrapper = UiChild<tk2dUIMask>(module, "Wrapper").gameObject;
        switch (skin)
        {
            case "SJ":
                var target = UiChild<tk2dUIMask>(wrapper, "Target").gameObject;
                return EngineHost.AddComponent<Module_GunSightSJ>(module, ("wrapper", wrapper), ("staticGunsight", UiChild<tk2dSprite>(wrapper, "Static").gameObject),
                    ("targetGunsight", target), ("innerSprite", UiChild<tk2dSprite>(target, "Inner")), ("outerSprite", UiChild<tk2dSprite>(target, "Outer")));
            case "TW":
                return EngineHost.AddComponent<Module_GunSightTW>(module, ("wrapper", wrapper), ("gunsightWrapper", UiChild<tk2dSprite>(wrapper, "Sight")));
            default:
                var root = UiChild<tk2dUIMask>(wrapper, "Root").gameObject;
                // The default place is where the robot's aim line crosses the screen.
                var defaultPosition = UiChild<tk2dUIMask>(wrapper, "Default").transform;
                defaultPosition.position = new Vector3(0f, -2.7f, 0f);
                var activePicture = UiChild<tk2dSprite>(root, "Active").gameObject;
                activePicture.SetActive(false);
                return EngineHost.AddComponent<Module_GunSightWWR>(module, ("wrapper", wrapper), ("_gunsightRoot", root), ("_defaultPosition", defaultPosition),
                    ("_gunsightActivePicture", activePicture), ("_gunsightDisactivePicture", UiChild<tk2dSprite>(root, "Inactive").gameObject));
        }
    }

    /// <summary>Where a world point is drawn on the GUI, as the reticles place it.</summary>
    public static Vector3 OnGui(Vector3 world)
    {
        Vector3 viewport = Camera.main.WorldToViewportPoint(world);
        viewport.z = 0f;
        return GameData.CurSceneGuiCamera.ViewportToWorldPoint(viewport);
    }

    /// <summary>The analytics wrapper of the game, started as the first scene starts it, and the profile it reports.</summary>
    public static Scripts.Analytics.DevToDevAnalyticsWrapper StartAnalytics()
    {
        ProfileInfo.LoadFromServer(@"{ ""id"": ""1042"", ""level"": 5, ""silver"": 1200, ""gold"": 30, ""currentVehicle"": 3 }");
        return new GameObject("Analytics").AddComponent<Scripts.Analytics.DevToDevAnalyticsWrapper>();
    }

    /// <summary>
    /// The analytics: a level-up before the server data is dropped; the server data initialises the
    /// SDK and sends the start event once; the hangar's start sends the buffered events; then a
    /// level-up, silver earned, a battle start and the battle's frame rate reach the SDK stand-in.
    /// </summary>
    private static void AnalyticsScene()
    {
        StartAnalytics();
        Action<string> print = phase => Console.WriteLine($"{phase}: SDK initialised {DevToDev.Analytics.IsInitialized} " +
            $"user {DevToDev.Analytics.UserId ?? "-"} version {DevToDev.Analytics.ApplicationVersion ?? "-"}, received [{string.Join("; ", DevToDev.Analytics.Received)}]");
        Scripts.Analytics.DTDShortSender.LevelUp();
        print("level-up before the server data");
        Dispatcher.Send(EventId.ServerDataReceived, new EventInfo_SimpleEvent());
        Dispatcher.Send(EventId.ServerDataReceived, new EventInfo_SimpleEvent());
        print("server data received twice");
        new GameObject("Hangar").AddComponent<HangarController>();
        EngineHost.Frame();
        Scripts.Analytics.DTDShortSender.LevelUp();
        Scripts.Analytics.DTDShortSender.CurrencyEarned(Disconnect.CurrencyType.Silver, 250);
        Scripts.Analytics.DTDShortSender.GoToBattle(GameManager.MapId.Map2);
        Scripts.Analytics.DTDShortSender.FpsStat(29.2, 0.4);
        print("hangar started, then level-up, silver earned, battle start and frame rate");
    }

    /// <summary>
    /// The player's drone appears above the robot, follows it, finds the enemy, turns and fires a
    /// shell per barrel, switches off after its duration, falls and explodes.
    /// </summary>
    private static void Drone()
    {
        BuildBattleScene();
        var movers = new GameObject("Movers").transform;
        EngineHost.AddComponent<Common.RootForObjectGroups.RootForObjectGroups>(new GameObject("Roots"), ("RootForObjectsOfTypeMover", movers));
        UnityEngine.Object.Destroy(new GameObject("Roots 2").AddComponent<Common.RootForObjectGroups.RootForObjectGroups>().gameObject);
        EngineHost.Frame();
        var robot = SpawnRobot(1, Vector3.zero, Quaternion.identity, team: 1);
        var enemy = SpawnRemoteRobot(2, new Vector3(6f, 0f, 20f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        var mate = SpawnRemoteRobot(3, new Vector3(4f, 0f, 0f), Quaternion.identity, team: 1);
        Dispatcher.Subscribe(EventId.DroneActivated, (id, info) => Console.WriteLine("  event DroneActivated"));
        Dispatcher.Subscribe(EventId.CachedBattleConsumableDestroyed, (id, info) => Console.WriteLine($"  event CachedBattleConsumableDestroyed ({((EventInfo_I)info).int1})"));
        var info = new ConsumableInfo { range = 2, powerValue = 20f, radius = 40f, duration = 5f, SuperWeaponType = SuperWeaponType.Drone };
        var drone = SpawnConsumable("Drone", robot, info);
        Console.WriteLine($"a second roots object turned itself off and was destroyed; the drone's mover is under {drone.transform.parent.parent?.name ?? "the scene's root"}");
        // The drone's copy as another client runs it; here it flies with a teammate, whose shells are not this client's.
        var copy = PhotonHost.InstantiateRemote("Drone", mate.transform.position, Quaternion.identity, 2, new object[] { 3, info });
        drone.AddComponent<TargetRelay>().Copy = copy.GetComponent<PhotonView>();
        var model = drone.transform.Find("Model").gameObject;
        for (int i = 1; i <= 400 && drone != null; i++)
        {
            if (i == 150)
            {
                robot.transform.position = new Vector3(-4f, 0f, 0f);
            }
            if (i == 160)
            {
                Console.WriteLine("the enemy walks 70 m away");
                enemy.transform.position = new Vector3(6f, 0f, 90f);
            }
            EngineHost.Frame();
            if (i % 25 == 0)
            {
                var shells = Array.FindAll(UnityEngine.Object.FindObjectsOfType<Shell>(), shell => shell.gameObject.activeInHierarchy).Length;
                Console.WriteLine(drone == null ? $"t={Time.time:F2} the drone is gone" :
                    $"t={Time.time:F2} drone at {drone.transform.position} facing {drone.transform.forward} visible {model.activeInHierarchy} " +
                    $"shells flying {shells} enemy armor {enemy.Armor} sounds [{string.Join(", ", PlayingSounds())}]");
            }
        }
    }

    /// <summary>
    /// A shield on the robot (placed on its shield point, sized, fading in) and one on the tank (on
    /// its bottom point); both go after their duration, the tank's with the sound of the end.
    /// </summary>
    private static void Shield()
    {
        BuildBattleScene();
        var robot = SpawnRobot(1, Vector3.zero, Quaternion.identity);
        var tank = SpawnTank(2, new Vector3(10f, 0f, 0f), Quaternion.identity);
        var robotShield = SpawnConsumable("ShieldWWR", robot, new ConsumableInfo { duration = 1f });
        var tankShield = SpawnConsumable("ShieldIT", tank, new ConsumableInfo { duration = 1.5f });
        var high = robotShield.transform.Find("High");
        for (int i = 1; i <= 100; i++)
        {
            EngineHost.Frame();
            if (i % 10 == 0)
            {
                Console.WriteLine($"t={Time.time:F2} robot shield " + (robotShield == null ? "gone" :
                    $"on {robotShield.transform.parent.name} size {high.localScale} high quality {high.gameObject.activeSelf} slice {high.GetComponent<MeshRenderer>().material.GetFloat("_Slice"):F2}") +
                    " tank shield " + (tankShield == null ? "gone" : $"on {tankShield.transform.parent.name}") +
                    $" sounds [{string.Join(", ", PlayingSounds())}]");
            }
        }
    }

    /// <summary>The debug panel's quality changer (levels 1 to 4) with its label and fog button.</summary>
    public static (QualityChanger changer, UnityEngine.UI.Text label, UnityEngine.UI.Image fogButton) BuildQualityChanger()
    {
        var panel = new GameObject("QualityPanel");
        var label = new GameObject("Level").AddComponent<UnityEngine.UI.Text>();
        var fogButton = new GameObject("Fog");
        fogButton.AddComponent<UnityEngine.UI.Image>();
        var changer = EngineHost.AddComponent<QualityChanger>(panel, ("_minQualityLevel", 1), ("_maxQualityLevel", 4),
            ("_currentQualityLevelText", label), ("_fogButtoon", fogButton.AddComponent<UnityEngine.UI.Button>()),
            ("_fogButtoonOnColor", Color.green), ("_fogButtoonOffColor", Color.gray));
        return (changer, label, fogButton.GetComponent<UnityEngine.UI.Image>());
    }

    /// <summary>A robot's visual controller under the debug input reader, and the FPS counter.</summary>
    public static (InputReader reader, FPSCounter fps) BuildDebugScene()
    {
        BuildBattleScene();
        var robot = SpawnRemoteRobot(2, Vector3.zero, Quaternion.identity);
        var cameraRoot = new GameObject("DebugCamera");
        var reader = EngineHost.AddComponent<InputReader>(new GameObject("InputReader"),
            ("CameraTransform", cameraRoot.transform), ("RobotUnderPlayerControll", robot.GetComponentInChildren<BaseMonoRobotVisualController>()));
        var fpsText = new GameObject("FPS");
        fpsText.AddComponent<UnityEngine.UI.Text>();
        var fps = EngineHost.AddComponent<FPSCounter>(fpsText);
        return (reader, fps);
    }

    /// <summary>
    /// Keys and mouse drive a robot's visual controller (walk, turn, camera, weapons) through the
    /// debug input reader; the FPS counter shows the frame rate and its colour.
    /// </summary>
    private static void DebugTools()
    {
        var (reader, fps) = BuildDebugScene();
        var visual = reader.RobotUnderPlayerControll;
        var legs = visual.transform.Find("Legs");
        var animator = visual.GetComponent<Animator>();
        var fpsText = fps.GetComponent<UnityEngine.UI.Text>();
        Action<string> print = phase => Console.WriteLine(
            $"{phase,-10} t={Time.time:F2} legs yaw {legs.eulerAngles.y:F1} Walk {animator.GetInteger("Walk")} camera yaw {reader.CameraTransform.eulerAngles.y:F1} " +
            $"Fire_Big_L {animator.GetBool("Fire_Big_L")} Fire_Big_R {animator.GetBool("Fire_Big_R")} {fpsText.text} ({fpsText.color}) sounds [{string.Join(", ", PlayingSounds())}]");
        Run(60, "idle", print);
        Input.SetKey(KeyCode.W, true);
        Input.SetKey(KeyCode.D, true);
        Run(30, "W+D", print);
        Input.SetKey(KeyCode.W, false);
        Input.SetKey(KeyCode.D, false);
        Input.SetAxis("Mouse X", 3f);
        Run(20, "mouse", print);
        Input.SetAxis("Mouse X", 0f);
        foreach (var key in new[] { KeyCode.Alpha0, KeyCode.Alpha1, KeyCode.Alpha2 })
        {
            Input.SetKey(key, true);
            EngineHost.Frame();
            Input.SetKey(key, false);
            print(key.ToString());
        }
        Console.WriteLine("slow frames: 20 per second");
        EngineHost.FrameTime = 0.05f;
        Run(40, "slow", print);

        var (quality, label, fogButton) = BuildQualityChanger();
        Func<string> describe = () => $"quality {QualitySettings.GetQualityLevel()} shown as \"{label.text}\", " +
                                      $"fog {RenderSettings.fog} (button {fogButton.color})";
        Console.WriteLine("quality panel: " + describe());
        foreach (var (name, step) in new (string, Action)[] { ("up", quality.UpQualityValue), ("up", quality.UpQualityValue), ("up", quality.UpQualityValue),
                     ("down", quality.DownQualityValue), ("down", quality.DownQualityValue), ("down", quality.DownQualityValue), ("down", quality.DownQualityValue),
                     ("fog", quality.ChangeFogEnableState) })
        {
            step();
            Console.WriteLine($"{name,-4}: " + describe());
        }
    }

    /// <summary>A scene of the clip, played in its order.</summary>
    public static SceneClip AddClipScene(string name, int order, bool userAllowedPlay = true)
    {
        return EngineHost.AddComponent<SceneClip>(new GameObject(name), ("_order", order), ("_userAllowedPlay", userAllowedPlay));
    }

    /// <summary>A route of the scene, run by the bot of its target (a spawner).</summary>
    public static PointsManager AddRoute(SceneClip scene, GameObject target, bool loopPlay = false, bool playAtStart = true)
    {
        var route = new GameObject("Route " + target.name);
        route.transform.SetParent(scene.transform);
        return EngineHost.AddComponent<PointsManager>(route, ("_target", target), ("_loopPlay", loopPlay), ("_playAtStart", playAtStart));
    }

    public static PointActions AddWaypoint(PointsManager route, Vector3 position)
    {
        var point = new GameObject("Point");
        point.transform.SetParent(route.transform);
        point.transform.position = position;
        return point.AddComponent<PointActions>();
    }

    /// <summary>An action of the waypoint, with its inspector fields.</summary>
    public static T AddAction<T>(PointActions point, params (string field, object value)[] fields) where T : TaskAdapterWWR
    {
        var action = new GameObject(typeof(T).Name);
        action.transform.SetParent(point.transform, false);
        return EngineHost.AddComponent<T>(action, fields);
    }

    /// <summary>A camera for an action: a plain one, or a Cinemachine virtual camera; with a timeline of that length.</summary>
    public static GameObject AddActionCamera(string name, bool virtualCamera = false, double timeline = 0)
    {
        var camera = new GameObject(name);
        if (virtualCamera)
        {
            camera.AddComponent<Cinemachine.CinemachineVirtualCamera>();
        }
        else
        {
            camera.AddComponent<Camera>();
        }
        if (timeline > 0)
        {
            camera.AddComponent<PlayableDirector>().duration = timeline;
        }
        return camera;
    }

    /// <summary>A spawner of a bot robot, with its paint and the points to bind to the bot's body parts.</summary>
    public static SpawnWWR AddSpawner(string name, Vector3 position, Quaternion rotation, int camouflageId, int stickerId,
        params (Transform point, string binding)[] bindings)
    {
        var spawner = new GameObject(name);
        spawner.transform.position = position;
        spawner.transform.rotation = rotation;
        var layer = new BotLayer();
        EngineHost.Set(layer, "_layer", VehicleLayer);
        var list = bindings.Select(b =>
        {
            var binding = new Binding();
            EngineHost.Set(binding, "_point", b.point);
            EngineHost.Set(binding, "_typeBinding", b.binding);
            return binding;
        }).ToList();
        return EngineHost.AddComponent<SpawnWWR>(spawner, ("_vehicleID", 1), ("_camouflageID", camouflageId), ("_stickerID", stickerId),
            ("_botLayer", layer), ("_bindings", list));
    }

    /// <summary>
    /// The battle begins: the player's robot joins (the spawners ask for their bots and get them),
    /// then the battle respawns every vehicle, the bots first. The animator stand-in has no walk clip,
    /// so the host moves a walking bot as the clip's root motion would.
    /// </summary>
    public static RobotController StartClipBattle()
    {
        var player = SpawnRobot(1, new Vector3(0f, 0f, -30f), Quaternion.identity);
        foreach (var vehicle in BattleController.allVehicles.Values.OrderBy(v => v.IsBot ? 0 : 1).ToList())
        {
            if (vehicle.IsBot)
            {
                vehicle.gameObject.AddComponent<WalkRootMotion>();
            }
            vehicle.photonView.RPC("Respawn", PhotonTargets.All, vehicle.transform.position, vehicle.transform.rotation, true);
        }
        return player;
    }

    /// <summary>
    /// Three clip scenes played by two bots: they are spawned for the spawners and put at their poses,
    /// then the first scene moves one bot, turns its body and fires while the other waits for its
    /// camera's animation and teleports; the second scene teleports the first bot and waits; the third
    /// turns its legs twice and then the whole robot.
    /// </summary>
    private static void Clip()
    {
        BuildBattleScene();
        ClipMakerData.TempData.ActiveClipMode = true;
        var cameraPoint = new GameObject("CameraPointA");
        cameraPoint.transform.localPosition = new Vector3(0f, 3f, -6f);
        var spawnerA = AddSpawner("SpawnerA", Vector3.zero, Quaternion.identity, 3, 7, (cameraPoint.transform, "BodyCustom"));
        var spawnerB = AddSpawner("SpawnerB", new Vector3(10f, 0f, 0f), Quaternion.identity, 4, 8);

        var first = AddClipScene("Scene 1", 0);
        var routeA = AddRoute(first, spawnerA.gameObject);
        var pointA = AddWaypoint(routeA, new Vector3(0f, 0f, 10f));
        AddAction<TaskAdapterMove>(pointA, ("_camera", AddActionCamera("Camera follow")));
        AddAction<TaskAdapterRotateBody>(pointA, ("_lookAt", new Vector3(-10f, 0f, 10f)), ("_camera", AddActionCamera("Camera side", true)));
        AddAction<TaskAdapterShot>(pointA, ("_timeShot", 0.2f));
        AddAction<TaskAdapterWait>(AddWaypoint(routeA, new Vector3(0f, 0f, 10f)), ("_seconds", 1f));
        var routeB = AddRoute(first, spawnerB.gameObject);
        var pointB = AddWaypoint(routeB, new Vector3(10f, 0f, 0f));
        AddAction<TaskAdapterWait>(pointB, ("_seconds", 0.5f));
        AddAction<TaskAdapterWaitCamera>(pointB, ("_camera", AddActionCamera("Camera crane", timeline: 1.5)));
        AddAction<TaskAdapterTeleport>(AddWaypoint(routeB, new Vector3(15f, 0f, 20f)), ("_lookAt", new Vector3(0f, 0f, 20f)));

        var second = AddClipScene("Scene 2", 1);
        var pointC = AddWaypoint(AddRoute(second, spawnerA.gameObject), new Vector3(-5f, 0f, 25f));
        AddAction<TaskAdapterWait>(pointC, ("_seconds", 0.5f));
        AddAction<TaskAdapterTeleport>(pointC, ("_lookAt", new Vector3(15f, 0f, 20f)));
        AddAction<TaskAdapterWait>(pointC, ("_seconds", 0.5f));

        var third = AddClipScene("Scene 3", 2);
        var pointD = AddWaypoint(AddRoute(third, spawnerA.gameObject), Vector3.zero);
        AddAction<TaskAdapterTeleport>(pointD, ("_lookAt", new Vector3(0f, 0f, 10f)));
        AddAction<TaskAdapterRotateLeg>(pointD, ("_lookAt", new Vector3(-10f, 0f, 0f)));
        AddAction<TaskAdapterTeleport>(pointD, ("_lookAt", new Vector3(0f, 0f, 10f)));
        AddAction<TaskAdapterRotateLeg>(pointD, ("_lookAt", new Vector3(6f, 0f, 8f)), ("_isRightSideRotation", true));
        AddAction<TaskAdapterRotateRobot>(pointD, ("_lookAt", new Vector3(0f, 0f, -10f)), ("_isRightSideRotation", true));
        AddAction<TaskAdapterWait>(pointD, ("_seconds", 0.2f));

        EngineHost.Frame();
        var player = StartClipBattle();
        Console.WriteLine($"battle UI shown: {BattleGUI.Instance.gameObject.activeSelf}; {cameraPoint.name} bound to {cameraPoint.transform.parent.name} at {cameraPoint.transform.position}");
        foreach (var spawner in new[] { spawnerA, spawnerB })
        {
            var bot = spawner.Unit;
            Console.WriteLine($"{spawner.name}: bot {bot.data.playerId} of vehicle {bot.id} on layer {bot.OwnLayer}, " +
                              $"{Painted(bot, BodykitController.CAMOUFLAGE_TEXTURE)}, {Painted(bot, BodykitController.DECAL_TEXTURE)}, at {bot.transform.position}");
        }

        PlayClip(first, second, third);
        Console.WriteLine($"t={Time.time:F2} the clip has ended: scene 1 complete {first.Complete}, scene 2 complete {second.Complete}, scene 3 complete {third.Complete}; " +
                          $"battle UI shown: {BattleGUI.Instance.gameObject.activeSelf}; player at {player.transform.position}");
    }

    /// <summary>
    /// Three clip scenes for one bot: First waits 0.3 s, Empty has no routes, and Next waits 0.2 s, passes
    /// a waypoint with no actions and waits 0.2 s. Nothing is started before the battle's respawn.
    /// </summary>
    private static void ClipChain()
    {
        BuildBattleScene();
        ClipMakerData.TempData.ActiveClipMode = true;
        var spawner = AddSpawner("Spawner", Vector3.zero, Quaternion.identity, 3, 7).gameObject;
        var first = AddClipScene("First", 0);
        AddAction<TaskAdapterWait>(AddWaypoint(AddRoute(first, spawner), Vector3.zero), ("_seconds", 0.3f));
        var empty = AddClipScene("Empty", 1);
        var next = AddClipScene("Next", 2);
        var route = AddRoute(next, spawner);
        AddAction<TaskAdapterWait>(AddWaypoint(route, Vector3.zero), ("_seconds", 0.2f));
        AddWaypoint(route, Vector3.zero);
        AddAction<TaskAdapterWait>(AddWaypoint(route, Vector3.zero), ("_seconds", 0.2f));

        EngineHost.Frames(25);
        var started = new[] { first, empty, next }.Where(scene => scene.AllowedPlay).Select(scene => scene.name).ToList();
        Console.WriteLine($"t={Time.time:F2} before the battle's first respawn: scenes started [{string.Join(", ", started)}]");
        StartClipBattle();
        PlayClip(first, empty, next);
        Console.WriteLine($"t={Time.time:F2} the clip has ended: Next's waypoints complete " +
                          string.Join(", ", route.GetComponentsInChildren<PointActions>().Select(point => point.Complete)));
    }

    /// <summary>
    /// Runs the frames until the last scene is complete; prints each scene as it starts and ends, and each
    /// action as it starts and ends with where its bot is and which camera is on.
    /// </summary>
    private static void PlayClip(params SceneClip[] scenes)
    {
        var started = new HashSet<SceneClip>();
        var ended = new HashSet<SceneClip>();
        Action printScenes = () =>
        {
            foreach (var scene in scenes)
            {
                if (scene.AllowedPlay && started.Add(scene))
                {
                    Console.WriteLine($"t={Time.time:F2} {scene.name} starts");
                }
                if (scene.Complete && ended.Add(scene))
                {
                    Console.WriteLine($"t={Time.time:F2} {scene.name} ends");
                }
            }
        };
        printScenes();
        // The tasks are made on their route's first step: the host hears of them after it, when the
        // route's first action is already in work.
        var heard = new HashSet<ITaskAdapter>();
        for (int frame = 1; frame <= 2500 && !scenes.Last().Complete; frame++)
        {
            EngineHost.Frame();
            printScenes();
            foreach (var action in UnityEngine.Object.FindObjectsOfType<TaskAdapterWWR>().Where(a => a.IsInitTask && heard.Add(a)))
            {
                var bot = action.GetComponentInParent<PointsManager>().Target.GetComponent<SpawnWWR>().Unit;
                Vector3? lookAt = (action as TaskAdapterRotateLeg)?.LookAt ?? (action as TaskAdapterRotateRobot)?.LookAt;
                Action<string> print = what => Console.WriteLine(
                    $"t={Time.time:F2} {action.GetName()} {what}: bot {bot.data.playerId} at {bot.transform.position} legs yaw " +
                    $"{bot.transform.Find("Visual/Legs").eulerAngles.y:F0} turret aim {bot.Turret.up} shells {UnityEngine.Object.FindObjectsOfType<Shell>().Length}" +
                    $" cameras on [{string.Join(", ", Camera.allCameras.Select(c => c.name))}] solo {Cinemachine.CinemachineBrain.SoloCamera?.Name}" +
                    (lookAt.HasValue ? $"; facing {lookAt.Value}: root off by {HeadingOff(bot.transform.forward, lookAt.Value - bot.transform.position):F0}, " +
                                       $"turret off by {HeadingOff(bot.Turret.up, lookAt.Value - bot.Turret.position):F0}" : ""));
                action.Task.Subscribe(TaskEvent.StartExecution, task => print("starts"));
                action.Task.Subscribe(TaskEvent.EndExecution, task => print("ends"));
                if (action.Task.IsInWork)
                {
                    print("starts");
                }
            }
        }
    }

    /// <summary>The angle between two directions seen from above.</summary>
    public static float HeadingOff(Vector3 facing, Vector3 toPoint)
    {
        return Vector3.Angle(new Vector3(facing.x, 0f, facing.z), new Vector3(toPoint.x, 0f, toPoint.z));
    }

    /// <summary>The art painted on the vehicle's body under that texture name.</summary>
    public static string Painted(VehicleController vehicle, string texture)
    {
        return vehicle.BodykitController.GetComponentInChildren<Renderer>().material.GetTexture(texture)?.name;
    }

    private static void PrintLowHpEffects(RobotController robot)
    {
        foreach (var particles in robot.GetComponentsInChildren<ParticleSystem>())
        {
            if (particles.transform.parent.name == "LowHp(Clone)")
            {
                Console.WriteLine($"  low-HP effect {particles.name} at {particles.transform.parent.parent.name}: playing {particles.isPlaying}, size {particles.main.startSize:F2}");
            }
        }
    }

    /// <summary>How a robot's spine aims (its up axis; its left axis is the world's up): pitch, heading and roll.</summary>
    public static Vector3 Aim(Transform spine)
    {
        Vector3 angles = Quaternion.LookRotation(spine.up, -spine.right).eulerAngles;
        return new Vector3(Mathf.DeltaAngle(0f, angles.x), Mathf.DeltaAngle(0f, angles.y), Mathf.DeltaAngle(0f, angles.z));
    }

    private static string[] PlayingSounds()
    {
        return Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => a.clip.name);
    }

    private static void Run(int frames, string phase, Action<string> print)
    {
        for (int i = 1; i <= frames; i++)
        {
            EngineHost.Frame();
            if (i % 10 == 0)
            {
                print(phase);
            }
        }
    }

    private static string Describe(EventInfo info)
    {
        switch (info)
        {
            case EventInfo_I i: return $"({i.int1})";
            case EventInfo_II ii: return $"({ii.int1}, {ii.int2})";
            case EventInfo_III iii: return $"({iii.int1}, {iii.int2}, {iii.int3})";
            case EventInfo_IIB iib: return $"({iib.int1}, {iib.int2}, {iib.bool1})";
            default: return info.GetType().Name;
        }
    }
}

/// <summary>
/// The room's part for a drone's target: each target its owner's client sends is printed, kept and
/// handed on to the drone's copy, as the room hands the RPC to the other clients.
/// </summary>
public class TargetRelay : MonoBehaviour
{
    public readonly List<int> Sent = new List<int>();
    public PhotonView Copy;

    [PunRPC]
    private void SetTarget_RPC(int targetId)
    {
        Console.WriteLine($"  RPC SetTarget_RPC ({targetId})");
        Sent.Add(targetId);
        Copy?.RPC("SetTarget_RPC", PhotonTargets.All, targetId);
    }
}

/// <summary>
/// The host's stand-in for the walk clip's root motion, which the animator stand-in lacks: while the
/// robot walks with root motion on, its body moves along its legs at its speed.
/// </summary>
public class WalkRootMotion : MonoBehaviour
{
    private VehicleController _vehicle;
    private Animator _animator;
    private Transform _legs;

    private void Awake()
    {
        _vehicle = GetComponent<VehicleController>();
        _animator = GetComponentInChildren<Animator>();
        _legs = transform.Find("Visual/Legs");
    }

    private void FixedUpdate()
    {
        if (_animator.applyRootMotion && _animator.GetInteger("Walk") == 1)
        {
            transform.position += _legs.forward * (_vehicle.MaxSpeed * _animator.GetFloat("WalkSpeed") * Time.fixedDeltaTime);
        }
    }
}
