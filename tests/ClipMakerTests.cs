/*
 * Runs clip-maker scenarios on a reset scene built for clip making, with clip mode switched on for
 * each test and off again in Dispose. Scenes play in the order of their indices: a scene plays
 * once the one before it completes. Each route holds waypoints whose actions run one after
 * another, and each spawner places a bot when the clip battle starts. RunUntil steps frames until
 * a condition holds, and AddWait builds the common route of one waypoint with one wait. Other
 * tests cover camera switching, point-settings equality, the Cinemachine track and camera helpers,
 * the default task's lifecycle and looping routes.
 */
using System;
using System.Linq;
using BotGroupAI;
using Cinemachine;
using Cinemachine.Timeline;
using Cinemachine.Utility;
using ClipMaker;
using ClipMakerWWR;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

public class ClipMakerTests : IDisposable
{
    public ClipMakerTests()
    {
        TestScene.Reset(clipMaker: true);
        Program.BuildBattleScene();
        // Clip mode is global state, so Dispose switches it off and later tests run as normal
        // battles.
        ClipMakerData.TempData.ActiveClipMode = true;
    }

    public void Dispose()
    {
        ClipMakerData.TempData.ActiveClipMode = false;
    }

    /// <summary>
    /// Stops after at most 1000 frames and then asserts the condition, so a chain that stalls fails
    /// the test rather than looping forever.
    /// </summary>
    private static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 1000 && !done(); frame++)
        {
            EngineHost.Frame();
        }
        Assert.True(done());
    }

    /// <summary>
    /// Builds a route on the scene for the target, one waypoint at the origin, and a wait action
    /// with its _seconds field set. With loopPlay the route repeats.
    /// </summary>
    private static TaskAdapterWait AddWait(SceneClip scene, GameObject target, float seconds, bool loopPlay = false)
    {
        return Program.AddAction<TaskAdapterWait>(Program.AddWaypoint(Program.AddRoute(scene, target, loopPlay), Vector3.zero), ("_seconds", seconds));
    }

    [Fact]
    public void TwoScenesPlayInOrderOnceTheStarterFiresAfterSpawningAndTheBattleUiIsHidden()
    {
        var spawner = Program.AddSpawner("Spawner", Vector3.zero, Quaternion.identity, 0, 0);
        // The second scene is added first. The play order follows the indices 1 and 0, not the
        // order in which the scenes were added.
        var second = Program.AddClipScene("Second", 1);
        var first = Program.AddClipScene("First", 0);
        var waitFirst = AddWait(first, spawner.gameObject, 0.5f);
        var waitSecond = AddWait(second, spawner.gameObject, 0.5f);
        // Ten frames without the starter leave the first scene idle and the battle UI visible.
        EngineHost.Frames(10);
        Assert.False(first.Playing);
        Assert.True(BattleGUI.Instance.gameObject.activeSelf);

        // Starting the clip battle hides the battle UI at once. The first scene is playing one
        // frame later.
        Program.StartClipBattle();
        Assert.False(BattleGUI.Instance.gameObject.activeSelf);
        EngineHost.Frame();
        float start = Time.time;
        Assert.True(first.Playing);
        Assert.True(waitFirst.IsInitTask);
        Assert.False(waitSecond.IsInitTask);

        // The first wait ends 0.5 s after the start while the second scene's wait has not begun.
        // That wait starts on the next frame, so the two waits together end 1 s after the start.
        RunUntil(() => waitFirst.IsComplete);
        Assert.Equal(0.5f, Time.time - start, 1);
        Assert.False(waitSecond.IsInitTask);
        EngineHost.Frame();
        Assert.True(second.Playing);
        RunUntil(() => second.Complete);
        Assert.Equal(1f, Time.time - start, 1);
    }

    [Fact]
    public void ASceneWithNoRoutesWaitsForItsStartThenPassesTheChainOnAtOnce()
    {
        var spawner = Program.AddSpawner("Spawner", Vector3.zero, Quaternion.identity, 0, 0);
        var first = Program.AddClipScene("First", 0);
        // A scene with no routes completes as soon as its turn comes. In the frame in which First
        // completes, Empty is complete and Next is already playing.
        var empty = Program.AddClipScene("Empty", 1);
        var next = Program.AddClipScene("Next", 2);
        AddWait(first, spawner.gameObject, 0.3f);
        var waitNext = AddWait(next, spawner.gameObject, 0.2f);
        EngineHost.Frames(10);
        // Before the start, a later scene is not allowed to play.
        Assert.False(next.AllowedPlay);

        Program.StartClipBattle();
        RunUntil(() => first.Complete);
        Assert.Equal((true, true), (empty.Complete, next.Playing));
        RunUntil(() => next.Complete);
        Assert.True(waitNext.IsComplete);
    }

    [Fact]
    public void ARouteTheUserSwitchedOffDoesNotHoldItsScene()
    {
        var spawner = Program.AddSpawner("Spawner", Vector3.zero, Quaternion.identity, 0, 0);
        var first = Program.AddClipScene("First", 0);
        var next = Program.AddClipScene("Next", 1);
        AddWait(first, spawner.gameObject, 0.2f);
        // A second route on the first scene, switched off by the user. Its wait never has to
        // finish before the scene completes and passes on to Next.
        var off = Program.AddRoute(first, spawner.gameObject);
        off.UserAllowedPlay = false;
        Program.AddAction<TaskAdapterWait>(Program.AddWaypoint(off, Vector3.zero), ("_seconds", 0.2f));
        AddWait(next, spawner.gameObject, 0.2f);
        EngineHost.Frame();

        Program.StartClipBattle();
        RunUntil(() => first.Complete);
        EngineHost.Frame();

        Assert.True(next.Playing);
    }

    [Fact]
    public void AWaypointWithNoActionsIsCompleteAndItsRouteGoesOn()
    {
        var spawner = Program.AddSpawner("Spawner", Vector3.zero, Quaternion.identity, 0, 0);
        var scene = Program.AddClipScene("Scene", 0);
        var route = Program.AddRoute(scene, spawner.gameObject);
        Program.AddAction<TaskAdapterWait>(Program.AddWaypoint(route, Vector3.zero), ("_seconds", 0.2f));
        // An empty waypoint counts as complete at 100 percent. The two 0.2 s waits around it give
        // a total between 0.4 and 0.5 s.
        var empty = Program.AddWaypoint(route, Vector3.zero);
        var last = Program.AddAction<TaskAdapterWait>(Program.AddWaypoint(route, Vector3.zero), ("_seconds", 0.2f));
        EngineHost.Frame();
        Program.StartClipBattle();
        float start = Time.time;

        RunUntil(() => scene.Complete);
        Assert.Equal((true, 100), (empty.Complete, (int)empty.PercentPlay));
        Assert.True(last.IsComplete);
        Assert.InRange(Time.time - start, 0.4f, 0.5f);
    }

    [Fact]
    public void EachActionMovesTurnsFiresWaitsOrTeleportsTheBotAsNamedAndCompletes()
    {
        var spawner = Program.AddSpawner("Spawner", Vector3.zero, Quaternion.identity, 0, 0);
        var scene = Program.AddClipScene("Scene", 0);
        var route = Program.AddRoute(scene, spawner.gameObject);
        // The move, turret turn, 0.2 s of firing and 1 s wait share the waypoint 10 units ahead
        // and run in that order. The teleport sits on a second waypoint.
        var point = Program.AddWaypoint(route, new Vector3(0f, 0f, 10f));
        var move = Program.AddAction<TaskAdapterMove>(point);
        var turn = Program.AddAction<TaskAdapterRotateBody>(point, ("_lookAt", new Vector3(-10f, 0f, 10f)));
        var shot = Program.AddAction<TaskAdapterShot>(point, ("_timeShot", 0.2f));
        var wait = Program.AddAction<TaskAdapterWait>(point, ("_seconds", 1f));
        var teleport = Program.AddAction<TaskAdapterTeleport>(Program.AddWaypoint(route, new Vector3(20f, 0f, 20f)), ("_lookAt", new Vector3(20f, 0f, 0f)));
        EngineHost.Frame();
        Program.StartClipBattle();
        var bot = (RobotBotController)spawner.Unit;

        RunUntil(() => move.IsComplete);
        EngineHost.Frame();
        // The move ends within 2 units of its point, and the bot is no longer asked to move.
        Assert.True(Vector3.Distance(bot.transform.position, new Vector3(0f, 0f, 10f)) < 2f);
        Assert.Equal(Vector3.zero, bot.NeedMoveDirection);
        var atPoint = bot.transform.position;

        RunUntil(() => turn.IsComplete);
        // The turret's up axis is its aim here. The vector to the look-at point is flattened to
        // the horizontal before the 3 degree check.
        var toLookAt = new Vector3(-10f, 0f, 10f) - bot.Turret.position;
        toLookAt.y = 0f;
        Assert.True(Vector3.Angle(bot.Turret.up, toLookAt) < 3f);

        RunUntil(() => shot.IsComplete);
        float shotEnd = Time.time;
        // Firing for 0.2 s leaves ten shells and ends with the fire button released.
        Assert.Equal(10, UnityEngine.Object.FindObjectsOfType<Shell>().Length);
        Assert.False(((TankBotAI)bot.BotAI).FireButtonPressed);

        RunUntil(() => wait.IsComplete);
        Assert.Equal(1f, Time.time - shotEnd, 1);
        // Waiting leaves the bot exactly where the move put it.
        Assert.Equal(atPoint, bot.transform.position);

        RunUntil(() => teleport.IsComplete);
        // The teleport puts the bot exactly on (20, 0, 20), facing its look-at point (20, 0, 0),
        // which lies along -z, with its legs turned to 180 degrees.
        Assert.Equal(new Vector3(20f, 0f, 20f), bot.transform.position);
        Assert.Equal(new Vector3(0f, 0f, -1f), bot.transform.forward);
        Assert.Equal(180f, bot.transform.Find("Visual/Legs").eulerAngles.y, 1);
        RunUntil(() => scene.Complete);
    }

    [Fact]
    public void TheLegAndRobotTurnsEndWithTheRootFacingTheirPointAndTheRouteGoesOn()
    {
        var spawner = Program.AddSpawner("Spawner", Vector3.zero, Quaternion.identity, 0, 0);
        var scene = Program.AddClipScene("Scene", 0);
        var point = Program.AddWaypoint(Program.AddRoute(scene, spawner.gameObject), Vector3.zero);
        // Each action is paired with its look-at point. The teleport between the two leg turns
        // faces the bot to +z again, and the last two actions also set _isRightSideRotation.
        var turns = new (TaskAdapterWWR action, Vector3 lookAt)[]
        {
            (Program.AddAction<TaskAdapterRotateLeg>(point, ("_lookAt", new Vector3(-10f, 0f, 0f))), new Vector3(-10f, 0f, 0f)),
            (Program.AddAction<TaskAdapterTeleport>(point, ("_lookAt", new Vector3(0f, 0f, 10f))), new Vector3(0f, 0f, 10f)),
            (Program.AddAction<TaskAdapterRotateLeg>(point, ("_lookAt", new Vector3(6f, 0f, 8f)), ("_isRightSideRotation", true)), new Vector3(6f, 0f, 8f)),
            (Program.AddAction<TaskAdapterRotateRobot>(point, ("_lookAt", new Vector3(0f, 0f, -10f)), ("_isRightSideRotation", true)), new Vector3(0f, 0f, -10f)),
        };
        EngineHost.Frame();
        Program.StartClipBattle();
        var bot = spawner.Unit;

        foreach (var (action, lookAt) in turns)
        {
            RunUntil(() => action.IsComplete);
            // After each action, the bot's forward must be within 2 degrees of the direction to
            // that action's point. The action's name labels a failing check.
            Assert.True(Program.HeadingOff(bot.transform.forward, lookAt - bot.transform.position) <= 2f, action.GetName());
        }
        RunUntil(() => scene.Complete);
    }

    [Fact]
    public void AnActionsCameraBecomesTheOnlyOneAndItsDirectorPlays()
    {
        var spawner = Program.AddSpawner("Spawner", Vector3.zero, Quaternion.identity, 0, 0);
        // At first Other is the only enabled camera. Crane carries a 0.6 s timeline and is
        // switched off below, and Side is a virtual camera.
        var other = Program.AddActionCamera("Other");
        var crane = Program.AddActionCamera("Crane", timeline: 0.6);
        var side = Program.AddActionCamera("Side", virtualCamera: true);
        crane.GetComponent<Camera>().enabled = false;
        var point = Program.AddWaypoint(Program.AddRoute(Program.AddClipScene("Scene", 0), spawner.gameObject), Vector3.zero);
        var waitCamera = Program.AddAction<TaskAdapterWaitCamera>(point, ("_camera", crane));
        var wait = Program.AddAction<TaskAdapterWait>(point, ("_seconds", 0.1f), ("_camera", side));
        EngineHost.Frame();
        Assert.Equal(new[] { other.GetComponent<Camera>() }, Camera.allCameras);
        Program.StartClipBattle();
        // Once the wait-camera action runs, Crane becomes the only enabled camera and its director
        // plays. The action completes when the 0.6 s timeline ends.
        EngineHost.Frame();

        Assert.Equal(new[] { crane.GetComponent<Camera>() }, Camera.allCameras);
        Assert.Equal(PlayState.Playing, crane.GetComponent<PlayableDirector>().state);
        RunUntil(() => waitCamera.IsComplete);
        Assert.Equal(0.6f, Time.time - 0.04f, 1);
        EngineHost.Frame();
        // The next action is a wait with Side as its camera, which makes that virtual camera
        // Cinemachine's solo camera.
        Assert.Same(side.GetComponent<CinemachineVirtualCamera>(), CinemachineBrain.SoloCamera);
    }

    [Fact]
    public void SpawnersGetABotEachPaintedAtTheirPoseWithRoutePointsBoundToItsBodyParts()
    {
        var aim = new GameObject("Aim").transform;
        var follow = new GameObject("Follow").transform;
        follow.position = new Vector3(0f, 3f, -6f);
        // First gets camouflage 3 and decal 7 and two bound points: Aim bound to the turret
        // centre, and Follow bound with an empty kind.
        var first = Program.AddSpawner("First", new Vector3(5f, 0f, 5f), Quaternion.Euler(0f, 90f, 0f), 3, 7, (aim, "ToTurretCenter"), (follow, ""));
        var second = Program.AddSpawner("Second", new Vector3(-5f, 0f, 5f), Quaternion.identity, 4, 8);
        EngineHost.Frame();
        Program.StartClipBattle();

        Assert.NotSame(first.Unit, second.Unit);
        foreach (var (spawner, camouflage, decal) in new[] { (first, 3, 7), (second, 4, 8) })
        {
            var bot = spawner.Unit;
            Assert.IsType<ClipMakerBotAI>(bot.BotAI);
            // Each spawned bot has a clip-maker AI, id 1 and the vehicle layer, is painted with
            // its spawner's camouflage and decal numbers, and stands at its spawner's position and
            // rotation.
            Assert.Equal((1, Program.VehicleLayer), (bot.id, bot.OwnLayer));
            Assert.Equal(("camouflage_" + camouflage, "decal_" + decal),
                (Program.Painted(bot, BodykitController.CAMOUFLAGE_TEXTURE), Program.Painted(bot, BodykitController.DECAL_TEXTURE)));
            Assert.Equal(spawner.transform.position, bot.transform.position);
            Assert.Equal(spawner.transform.rotation, bot.transform.rotation);
        }
        // Aim is parented to the turret and moved to zero local offset.
        Assert.Same(first.Unit.Turret, aim.parent);
        Assert.Equal(Vector3.zero, aim.localPosition);
        // An empty binding kind is the settings' first: the body, keeping the point's offset.
        Assert.Same(first.Unit.Body, follow.parent);
        Assert.Equal(new Vector3(0f, 3f, -6f), follow.localPosition);
    }

    [Fact]
    public void ASpawnerThatRegistersAfterTheMainTankAppearedGetsItsBotWhenTheMainTankAppearsAgain()
    {
        // The spawner registers one frame after the player's robot appeared. It gets its bot only
        // when MainTankAppeared is sent again with the player's id.
        var player = Program.SpawnRobot(1, new Vector3(0f, 0f, -30f), Quaternion.identity);
        EngineHost.Frame();
        var spawner = Program.AddSpawner("Late", new Vector3(5f, 0f, 5f), Quaternion.identity, 3, 7);
        EngineHost.Frame();

        Dispatcher.Send(EventId.MainTankAppeared, new EventInfo_I(player.data.playerId));
        EngineHost.Frames(2);

        Assert.IsType<ClipMakerBotAI>(spawner.Unit.BotAI);
    }

    [Fact]
    public void PointSettingsAreEqualByTheirValues()
    {
        // Clone yields a copy that equals the original by value. Changing a single field such as
        // SizeGizmos breaks the equality.
        var settings = SettingsPointActions.GetDefault();
        var copy = settings.Clone();
        Assert.True(settings.Equals(copy));

        copy.SizeGizmos = 1f;
        Assert.False(settings.Equals(copy));
    }

    [Fact]
    public void TheTrackMixerNamesClipsAfterTheirCamerasAndTheCameraHelpersTurnTowardATarget()
    {
        var camera = new GameObject("Close-up").AddComponent<CinemachineVirtualCamera>();
        var director = new GameObject("Director").AddComponent<PlayableDirector>();
        // The director resolves the exposed name shot to the close-up camera, so the clip that
        // refers to it takes the camera's name. The clip with nothing to resolve keeps the display
        // name it was given.
        director.SetReferenceValue("shot", camera);
        var graph = PlayableGraph.Create();
        graph.SetResolver(director);
        var track = ScriptableObject.CreateInstance<CinemachineTrack>();
        var named = track.CreateClip<CinemachineShot>();
        ((CinemachineShot)named.asset).VirtualCamera.exposedName = "shot";
        var unresolved = track.CreateClip<CinemachineShot>();
        unresolved.displayName = "Wide";

        var mixer = (ScriptPlayable<CinemachineMixer>)track.CreateTrackMixer(graph, director.gameObject, 2);

        Assert.Equal("Close-up", named.displayName);
        Assert.Equal("Wide", unresolved.displayName);
        Assert.Equal(2, mixer.GetInputCount());

        // With the orientation yawed 30 degrees and the target at (1, 1, 1), the target's yaw is
        // 45 degrees, giving 15 relative to the orientation. Its pitch of 35.26 degrees up is
        // returned as -35.26. Applying that rotation points forward at the target, and a zero
        // target gives a zero rotation.
        var orient = Quaternion.Euler(0f, 30f, 0f);
        var target = new Vector3(1f, 1f, 1f);
        var rotation = orient.GetCameraRotationToTarget(target, Vector3.up);
        Assert.Equal(-35.26f, rotation.x, 2);
        Assert.Equal(15f, rotation.y, 2);
        Assert.True(Vector3.Angle(orient.ApplyCameraRotation(rotation, Vector3.up) * Vector3.forward, target) < 0.01f);
        Assert.Equal(Vector2.zero, orient.GetCameraRotationToTarget(Vector3.zero, Vector3.up));
        // Inflating by (1, 2) pushes each side outward: x and y drop by 1 and 2, and width and
        // height grow by 2 and 4.
        var inflated = new Rect(0f, 0f, 10f, 10f).Inflated(new Vector2(1f, 2f));
        Assert.Equal((-1f, -2f, 12f, 14f), (inflated.x, inflated.y, inflated.width, inflated.height));
    }

    /// <summary>
    /// An empty executor, used only to give the default task's constructor an executor.
    /// </summary>
    private class Unit : IUnitAI
    {
    }

    [Fact]
    public void TheDefaultTaskRunsStartStepsAndEndWithItsEventsAndNotWithoutItsExecutor()
    {
        // The default task is built from an executor, group settings and a number. A null
        // situation does nothing. The first real call starts the task at 0 percent, and two more
        // complete it at 100, with exactly one start event and one end event.
        var task = (ITaskAI)Activator.CreateInstance(ClipMakerData.GetTypeDefaultTask(), new Unit(), new SettingsGroupAI(), 0.06f);
        var events = new System.Collections.Generic.List<string>();
        task.Subscribe(TaskEvent.StartExecution, t => events.Add("start " + t.PercentComplete));
        task.Subscribe(TaskEvent.EndExecution, t => events.Add("end " + t.PercentComplete));

        task.Execution(null);
        Assert.Empty(events);
        task.Execution(CommonCM.Situation);
        Assert.True(task.IsInWork);
        Assert.Equal(new[] { "start 0" }, events);
        task.Execution(CommonCM.Situation);
        task.Execution(CommonCM.Situation);
        Assert.True(task.IsComplete);
        Assert.False(task.IsInWork);
        Assert.Equal("end 100", events.Last());
        Assert.Equal(2, events.Count);

        // With a null executor the task cannot execute, and running it never puts it in work.
        var noExecutor = (ITaskAI)Activator.CreateInstance(ClipMakerData.GetTypeDefaultTask(), null, new SettingsGroupAI(), 0.06f);
        Assert.False(noExecutor.IsCanExecute(CommonCM.Situation));
        noExecutor.Execution(CommonCM.Situation);
        Assert.False(noExecutor.IsInWork);
    }

    [Fact]
    public void AScenesTheUserDisallowsIsSkippedAndALoopingRouteOnTheVehicleItselfRewinds()
    {
        var spawner = Program.AddSpawner("Spawner", Vector3.zero, Quaternion.identity, 0, 0);
        var first = Program.AddClipScene("First", 0);
        // The user disallows the middle scene, so it is skipped: its wait never starts, and Last
        // still plays after First.
        var disallowed = Program.AddClipScene("Disallowed", 1, userAllowedPlay: false);
        var last = Program.AddClipScene("Last", 2);
        AddWait(first, spawner.gameObject, 0.2f);
        var skipped = AddWait(disallowed, spawner.gameObject, 0.2f);
        var lastWait = AddWait(last, spawner.gameObject, 0.2f);
        EngineHost.Frame();
        Program.StartClipBattle();
        // This looping route is added after the start and targets the spawned bot itself, with a
        // 0.1 s wait. The test expects two completed passes in 12 frames.
        var looping = AddWait(first, spawner.Unit.gameObject, 0.1f, loopPlay: true);

        RunUntil(() => last.Complete);
        Assert.False(skipped.IsInitTask);
        Assert.True(lastWait.IsComplete);

        // The looping route ends each pass and rewinds in the same step.
        Assert.True(first.Complete);
        // Passes are counted from EndExecution events, and they keep coming although the first
        // scene is already complete.
        int passes = 0;
        looping.Task.Subscribe(TaskEvent.EndExecution, task => passes++);
        EngineHost.Frames(12);
        Assert.Equal(2, passes);
    }
}
