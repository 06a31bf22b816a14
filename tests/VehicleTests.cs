/*
 * Checks a battle robot's movement, aiming, death, falling, ankle and camera, as well as the
 * battle scene's own objects. The constructor resets the scene and builds a fresh battle scene for
 * every test. Input axes and the event bus drive the robot, while EngineHost frames advance time.
 * Angles are compared through Yaw, and aims through AssertAimsLevelAt.
 */
using System.Collections.Generic;
using System.Linq;
using Battle.VehicleControllers;
using UnityEngine;
using Xunit;

public class VehicleTests
{
    /// <summary>
    /// Keeps the weather point and decorations built for this test so assertions can reach them.
    /// </summary>
    private readonly (GameObject weather, GameObject decorations) _scene;

    public VehicleTests()
    {
        TestScene.Reset();
        _scene = Program.BuildBattleScene();
    }

    private static RobotController SpawnOnGround()
    {
        // Robot 1 spawns at the origin, unrotated, and two frames run before the test acts.
        var robot = Program.SpawnRobot(1, Vector3.zero, Quaternion.identity);
        EngineHost.Frames(2);
        return robot;
    }

    /// <summary>
    /// DeltaAngle maps eulerAngles.y from 0–360 into -180–180, so a left turn reads -90 rather than
    /// 270.
    /// </summary>
    private static float Yaw(Transform t) => Mathf.DeltaAngle(0f, t.eulerAngles.y);

    /// <summary>
    /// A level aim means the aim's x and z are 0 and its y is the heading, each within 0.1.
    /// </summary>
    private static void AssertAimsLevelAt(float heading, Transform spine)
    {
        Vector3 aim = Program.Aim(spine);
        Assert.Equal(new[] { 0f, heading, 0f }, new[] { aim.x, aim.y, aim.z }, (a, b) => Mathf.Abs(a - b) < 0.1f);
    }

    [Fact]
    public void SideInputTurnsTheLegsAtTheirSpeedTowardTheCameraRightAndWalks()
    {
        var robot = SpawnOnGround();
        var legs = robot.transform.Find("Visual/Legs");
        var animator = robot.GetComponentInChildren<Animator>();

        Input.SetAxis("Horizontal", 1f);
        EngineHost.Frames(10);

        // Speed table 2..6 m/s at 4 m/s is 150 %: legs turn at 60 × 1.5² = 135 °/s, 2.7° a step.
        Assert.Equal(27f, Yaw(legs), 2);
        Assert.Equal(1, animator.GetInteger("Walk"));
        Assert.Equal(1.5f, animator.GetFloat("WalkSpeed"), 3);
        Assert.True(animator.applyRootMotion);

        // Forty more frames at 2.7° would add 108°, but the legs stop at 90°, the camera's right.
        EngineHost.Frames(40);
        Assert.Equal(90f, Yaw(legs), 1);

        // The walk flag drops two frames after the axis returns to 0.
        Input.SetAxis("Horizontal", 0f);
        EngineHost.Frames(2);
        Assert.Equal(0, animator.GetInteger("Walk"));
    }

    [Fact]
    public void MaxSpeedSetsTheWalkAnimationSpeedAndLegTurnSpeed()
    {
        var robot = SpawnOnGround();
        var legs = robot.transform.Find("Visual/Legs");

        robot.MaxSpeed = 6f;
        Input.SetAxis("Horizontal", 1f);
        EngineHost.Frames(5);

        // 6 m/s is the table's maximum: 200 %, legs at 60 × 2² = 240 °/s.
        Assert.Equal(2f, robot.GetComponentInChildren<Animator>().GetFloat("WalkSpeed"), 3);
        // At 240 °/s a frame turns 4.8°, so five frames give 24°.
        Assert.Equal(24f, Yaw(legs), 2);
    }

    [Fact]
    public void TurretInputTurnsTheCameraRootAndTheSpineTurnsAfterItAtItsCapAndHoldsWhileTheLegsTurn()
    {
        var robot = SpawnOnGround();
        var cameraRoot = robot.CameraInModelLookDirection;

        Input.SetAxis("Mouse X", 0.05f);
        EngineHost.Frames(10);
        Input.SetAxis("Mouse X", 0f);

        // 0.05 × 180 = 9° a frame for the camera; the spine at 50 % of 180 °/s, 1.8° a frame, level.
        Assert.Equal(90f, Yaw(cameraRoot), 2);
        AssertAimsLevelAt(18f, robot.Turret);
        // Forty-five more frames at 1.8° would reach 99°, so the spine stops at the camera's 90°.
        EngineHost.Frames(45);
        AssertAimsLevelAt(90f, robot.Turret);

        // Walking back from the camera turns the legs (the robot's root) to -90; the spine keeps its heading.
        Input.SetAxis("Vertical", -1f);
        EngineHost.Frames(70);
        Assert.Equal(-90f, Yaw(robot.transform), 1);
        AssertAimsLevelAt(90f, robot.Turret);

        // The logic rig left the robot's hierarchy and only follows its position.
        Assert.NotEqual(robot.transform, cameraRoot.root);
        // Moving the robot 3 along x reaches the rig's parent within one frame.
        robot.transform.position = new Vector3(3f, 0f, 0f);
        EngineHost.Frame();
        Assert.Equal(3f, cameraRoot.parent.position.x, 3);
    }

    [Fact]
    public void TheLogicRigBackAtItsHardPointFacesAsTheTurnedRobot()
    {
        var robot = SpawnOnGround();
        var rig = robot.CameraInModelLookDirection.parent.GetComponent<MonoStandartRobotLogicHierarchy>();
        robot.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

        // The robot is turned 90° while the rig is detached. Taking the rig back as a child leaves
        // the rig facing 90° too.
        rig.GoToHardPointInHierarchy();

        Assert.Same(robot.transform, rig.transform.parent);
        Assert.Equal(90f, Yaw(rig.transform), 1);
    }

    [Fact]
    public void AValueTimerOfAReferenceTypeTakesItsFirstValueAsAChange()
    {
        var timer = new ValueTimer<string>();
        EngineHost.Frames(5);

        // Five frames pass before the first SetValue. A string's first value still counts as a
        // change even for a window of 0 s.
        timer.SetValue("landed");

        Assert.Equal("landed", timer.GetValue());
        Assert.True(timer.CheckChangedDuring(0f));
    }

    [Fact]
    public void DeadlyDamagePlaysDeathAndPreDeathSoundThenSendsTheDeathEventOnceAfterTheAnimation()
    {
        var robot = SpawnOnGround();
        var killed = new List<float>();
        Dispatcher.Subscribe(EventId.TankKilled, (id, info) => killed.Add(Time.time));
        float hitTime = Time.time;

        // Each hit deals 60. The first leaves 40 of 100 armor and the robot still available. Two
        // more take it to 0, not below.
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 60, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        Assert.Equal(40, robot.Armor);
        Assert.True(robot.IsAvailable);

        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 60, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 60, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        EngineHost.Frame();

        Assert.Equal(0, robot.Armor);
        Assert.False(robot.IsAvailable);
        Assert.True(robot.GetComponentInChildren<Animator>().GetBool("Death"));
        Assert.Contains("robot_predeath", TestScene.Sounds());
        // The death event waits for the animation. There is none after one frame, then exactly one
        // after 100 more, about 1.75 s after the first hit.
        Assert.Empty(killed);

        EngineHost.Frames(100);
        Assert.Single(killed);
        Assert.Equal(1.75f, killed[0] - hitTime, 1);
    }

    [Fact]
    public void ARobotWithNoGroundBelowFallsThenLandsWithTheLandingSoundOfItsClass()
    {
        var robot = Program.SpawnRobot(1, new Vector3(0f, 6f, 0f), Quaternion.identity);
        var animator = robot.GetComponentInChildren<Animator>();

        // Spawned 6 above the ground, the robot is falling after 20 frames, with its leg movement
        // off.
        EngineHost.Frames(20);
        Assert.True(animator.GetBool("Fall"));
        Assert.False(robot.LegMoveSystemIsOn);
        Assert.False(animator.GetBool("JetPackEnd"));

        // Forty frames later it stands at y 0, JetPackEnd is set and leg movement is back on.
        // Robot 1's class plays landing_medium.
        EngineHost.Frames(40);
        Assert.Equal(0f, robot.transform.position.y, 2);
        Assert.True(animator.GetBool("JetPackEnd"));
        Assert.True(robot.LegMoveSystemIsOn);
        Assert.Contains("landing_medium", TestScene.Sounds());
    }

    [Fact]
    public void OnASlopeTheAnkleTiltsUntilBothProbesTouchThenStops()
    {
        var robot = SpawnOnGround();
        var ankle = robot.GetComponentInChildren<LegAnkleController>();
        Program.HoldOnSlope(robot, new Vector3(50f, 5f, 50f), 30f);

        // The robot is held on a 30° slope at (50, 5, 50). The ankle rotation taken after 50
        // frames must be exactly the same 20 frames later.
        EngineHost.Frames(50);
        Quaternion settled = ankle.transform.localRotation;
        EngineHost.Frames(20);

        Assert.Equal(settled, ankle.transform.localRotation);
        // The foot's front rose with the slope, both probes within the ray's reach of the ground.
        Assert.InRange(Mathf.DeltaAngle(0f, ankle.transform.localEulerAngles.z), -10f, -1f);
        Assert.InRange(Program.HeightAboveGround(ankle.CheckPointFront), -0.5f, 0.2f);
        Assert.InRange(Program.HeightAboveGround(ankle.CheckPointBack), -0.5f, 0.2f);
    }

    [Fact]
    public void TheCameraSwaysWithForwardMovementAfterItsDelayAndComesInFrontOfWalls()
    {
        var robot = SpawnOnGround();
        var sway = robot.CameraInModelLookDirection.Find("CameraPoint/Sway");
        // Ten idle frames leave the sway at z 0. Thirty frames of forward input push it past 0.1.
        EngineHost.Frames(10);
        Assert.Equal(0f, sway.localPosition.z, 3);

        Input.SetAxis("Vertical", 1f);
        EngineHost.Frames(30);
        Assert.True(sway.localPosition.z > 0.1f);

        var cameraPoint = sway.parent;
        var wall = new GameObject("Wall") { layer = Program.TerrainLayer };
        // The wall goes 1 up and 3 back in the camera root's frame, on the terrain layer. One
        // frame later the camera point is on the robot's side of the wall, above z -3.
        wall.transform.position = cameraPoint.parent.TransformPoint(new Vector3(0f, 1f, -3f));
        wall.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 0.5f);
        EngineHost.Frame();
        Assert.True(cameraPoint.localPosition.z > -3f);
    }

    [Fact]
    public void TheWeatherPointFollowsThePlayersVehicleOnTheGroundAndPlaysItsEffects()
    {
        var robot = SpawnOnGround();

        robot.transform.position = new Vector3(7f, 0f, -4f);
        // One frame after the robot moves, the weather point sits 30 above it at the same x and z,
        // with its particles playing.
        EngineHost.Frame();

        Assert.Equal(new Vector3(7f, 30f, -4f), _scene.weather.transform.position);
        Assert.True(_scene.weather.GetComponentInChildren<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void SceneOneShotsSetTheSendRateAndShowDecorationsOnlyAtNewYear()
    {
        // Building the scene sets Photon's send rate to 30 and keeps the decorations hidden
        // outside New Year.
        Assert.Equal(30, PhotonNetwork.sendRate);
        Assert.False(_scene.decorations.activeSelf);

        // Reset clears the New Year flag, so the flag is loaded after the reset and the scene is
        // rebuilt to show the decorations.
        TestScene.Reset();
        GameData.LoadFromServer(@"{ ""isNewYear"": true }");
        Assert.True(Program.BuildBattleScene().decorations.activeSelf);
    }

    [Fact]
    public void HigherPriorityHandlersRunFirstAndEventsToAllReachTheSender()
    {
        var calls = new List<string>();
        Dispatcher.Subscribe(EventId.BattleStart, (id, info) => calls.Add("low"), 1);
        Dispatcher.Subscribe(EventId.BattleStart, (id, info) => calls.Add("high"), 3);
        Dispatcher.Subscribe(EventId.BattleStart, (id, info) => calls.Add("low2"), 1);

        Dispatcher.Send(EventId.BattleStart, new EventInfo_SimpleEvent(), Dispatcher.EventTargetType.ToAll);

        // Priority 3 runs before both priority 1 handlers, which keep their subscription order.
        // The handlers belong to the sending test itself, so a ToAll send reaches its sender.
        Assert.Equal(new[] { "high", "low", "low2" }, calls);
    }
}
