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
        ["clip"] = Clip,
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

    /// <summary>A bot robot, spawned by this client as the room's master.</summary>
    public static RobotBotController SpawnBot(int playerId, Vector3 position, Quaternion rotation, int team = 0)
    {
        var data = new BotInstantiationData { Data = new VehicleData { playerId = playerId, team = team, spineRotationPercentagesSpeed = 50f }, BotBehaviour = new BotBehaviour() };
        return PhotonNetwork.Instantiate("RobotBot", position, rotation, 0, new object[] { data }).GetComponent<RobotBotController>();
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
        var (weather, decorations) = BuildBattleScene();
        foreach (var id in new[] { EventId.TankJoinedBattle, EventId.MainTankAppeared, EventId.TankHealthChanged, EventId.TankKilled,
                     EventId.TargetAimed, EventId.AoeAverageDamagePerHit, EventId.TankShotMissed })
        {
            Dispatcher.Subscribe(id, (eventId, info) => Console.WriteLine($"  event {eventId} {Describe(info)}"));
        }
        Console.WriteLine($"network send rate {PhotonNetwork.sendRate}, new-year decorations shown: {decorations.activeSelf}");

        var robot = SpawnRobot(1, new Vector3(0f, 6f, 0f), Quaternion.identity, team: 1);
        var animator = robot.GetComponentInChildren<Animator>();
        var legs = robot.transform.Find("Visual/Legs");
        var spine = robot.transform.Find("Visual/Legs/Spine");
        Action<string> print = phase => Console.WriteLine(
            $"{phase,-8} t={Time.time:F2} pos {robot.transform.position} legs yaw {legs.eulerAngles.y:F1} spine {spine.eulerAngles} " +
            $"Walk {animator.GetInteger("Walk")} WalkSpeed {animator.GetFloat("WalkSpeed"):F2} Fall {animator.GetBool("Fall")} " +
            $"JetPackEnd {animator.GetBool("JetPackEnd")} Death {animator.GetBool("Death")} camera {BattleCamera.Instance.transform.position} " +
            $"weather {weather.transform.position} sounds [{string.Join(", ", PlayingSounds())}]");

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
        Input.SetAxis("Mouse X", 0.05f);
        Run(20, "aim", print);
        Input.SetAxis("Mouse X", 0f);

        Console.WriteLine("two enemies stand in front; the player fires: hands alternate, rockets and grenades fly");
        var enemy = SpawnRemoteRobot(2, new Vector3(0f, 0f, 25f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        var secondEnemy = SpawnRemoteRobot(3, new Vector3(2.5f, 0f, 26f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        robot.CameraInModelLookDirection.rotation = Quaternion.identity;
        EngineHost.Frames(10);
        Input.SetButton("Fire1", true);
        for (int i = 1; i <= 150; i++)
        {
            EngineHost.Frame();
            if (i % 10 == 0)
            {
                var shells = Array.FindAll(UnityEngine.Object.FindObjectsOfType<Shell>(), shell => shell.gameObject.activeInHierarchy);
                Console.WriteLine($"fire     t={Time.time:F2} shells flying [{string.Join(", ", Array.ConvertAll(shells, shell => $"{shell.shellName} {shell.transform.position}"))}] " +
                                  $"enemy armor {enemy.Armor}, second enemy armor {secondEnemy.Armor}, sounds [{string.Join(", ", PlayingSounds())}]");
            }
        }
        Input.SetButton("Fire1", false);

        Console.WriteLine("a bot of the enemies' team appears: it picks the player, walks toward it (its legs and animator; no root " +
                          "motion here), turns its spine to it and, brought near, fires once its aim is on the player");
        var bot = SpawnBot(4, new Vector3(-10f, 0f, 40f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        var botLegs = bot.transform.Find("Visual/Legs");
        var botSpine = bot.transform.Find("Visual/Legs/Spine");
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
                                  $"legs yaw {botLegs.eulerAngles.y:F1} spine {botSpine.eulerAngles} Walk {bot.GetComponentInChildren<Animator>().GetInteger("Walk")} " +
                                  $"aimed {bot.TargetAimed} player armor {robot.Armor}");
            }
        }
        Console.WriteLine("an enemy's shell takes 50 armor: the low-HP smoke starts");
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 50, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        PrintLowHpEffects(robot);

        Console.WriteLine("an enemy's shell deals deadly damage");
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 1000, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        PrintLowHpEffects(robot);
        Run(100, "dying", print);
        PrintLowHpEffects(robot);

        Console.WriteLine("the robot respawns elsewhere; the weather point follows it");
        robot.photonView.RPC("Respawn", PhotonTargets.All, new Vector3(10f, 0f, 5f), Quaternion.identity, true);
        Run(10, "respawn", print);
    }

    /// <summary>
    /// A tank on the ground: grounded by its contacts, its respawn effect once, a shot into the
    /// ground with the terrain sound, damage voiced while armor remains, then lifted off the ground.
    /// </summary>
    private static void Tank()
    {
        BuildBattleScene();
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

    /// <summary>
    /// The player's drone appears above the robot, follows it, finds the enemy, turns and fires a
    /// shell per barrel, switches off after its duration, falls and explodes.
    /// </summary>
    private static void Drone()
    {
        BuildBattleScene();
        var robot = SpawnRobot(1, Vector3.zero, Quaternion.identity, team: 1);
        var enemy = SpawnRemoteRobot(2, new Vector3(6f, 0f, 20f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        Dispatcher.Subscribe(EventId.DroneActivated, (id, info) => Console.WriteLine("  event DroneActivated"));
        Dispatcher.Subscribe(EventId.CachedBattleConsumableDestroyed, (id, info) => Console.WriteLine($"  event CachedBattleConsumableDestroyed ({((EventInfo_I)info).int1})"));
        var drone = SpawnConsumable("Drone", robot, new ConsumableInfo { range = 2, powerValue = 20f, radius = 40f, duration = 5f, SuperWeaponType = SuperWeaponType.Drone });
        var model = drone.transform.Find("Model").gameObject;
        for (int i = 1; i <= 400 && drone != null; i++)
        {
            if (i == 150)
            {
                robot.transform.position = new Vector3(-4f, 0f, 0f);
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
    /// Two clip scenes played by two bots: they are spawned for the spawners and put at their poses,
    /// then the first scene moves one bot, turns its body and fires while the other waits for its
    /// camera's animation and teleports; the second scene teleports the first bot and waits.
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

        EngineHost.Frame();
        var player = StartClipBattle();
        Console.WriteLine($"battle UI shown: {BattleGUI.Instance.gameObject.activeSelf}; {cameraPoint.name} bound to {cameraPoint.transform.parent.name} at {cameraPoint.transform.position}");
        foreach (var spawner in new[] { spawnerA, spawnerB })
        {
            var bot = spawner.Unit;
            Console.WriteLine($"{spawner.name}: bot {bot.data.playerId} of vehicle {bot.id} on layer {bot.OwnLayer}, camouflage " +
                              $"{bot.BodykitController.CamouflageId}, decal {bot.BodykitController.DecalId}, at {bot.transform.position}");
        }

        // The tasks are made on their route's first step: the host hears of them after it, when the
        // route's first action is already in work.
        var heard = new HashSet<ITaskAdapter>();
        for (int frame = 1; frame <= 1500 && !second.Complete; frame++)
        {
            EngineHost.Frame();
            foreach (var action in UnityEngine.Object.FindObjectsOfType<TaskAdapterWWR>().Where(a => a.IsInitTask && heard.Add(a)))
            {
                var bot = action.GetComponentInParent<PointsManager>().Target.GetComponent<SpawnWWR>().Unit;
                Action<string> print = what => Console.WriteLine(
                    $"t={Time.time:F2} {action.GetName()} {what}: bot {bot.data.playerId} at {bot.transform.position} legs yaw " +
                    $"{bot.transform.Find("Visual/Legs").eulerAngles.y:F0} turret aim {bot.Turret.up} shells {UnityEngine.Object.FindObjectsOfType<Shell>().Length}" +
                    $" cameras on [{string.Join(", ", Camera.allCameras.Select(c => c.name))}] solo {Cinemachine.CinemachineBrain.SoloCamera?.Name}");
                action.Task.Subscribe(TaskEvent.StartExecution, task => print("starts"));
                action.Task.Subscribe(TaskEvent.EndExecution, task => print("ends"));
                if (action.Task.IsInWork)
                {
                    print("starts");
                }
            }
        }
        Console.WriteLine($"t={Time.time:F2} the clip has ended: scene 1 complete {first.Complete}, scene 2 complete {second.Complete}; " +
                          $"battle UI shown: {BattleGUI.Instance.gameObject.activeSelf}; player at {player.transform.position}");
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
