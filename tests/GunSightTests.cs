/*
 * Checks the gun sight interface module in three skins against a battle with the local robot,
 * driven by profile data, spawns, damage, respawn and input. Battle loads the tutorial flag,
 * builds the module, spawns the robot and runs 60 frames so the module can settle. Part finds
 * pieces under the module's Wrapper, where an empty path means Wrapper itself. AssertAt requires a
 * piece to be shown and within 1 unit of a point. The tests cover reticle placement with and
 * without a target, hiding on death and at battle end, the return after respawn and the tutorial
 * rule.
 */
using Battle.VehicleControllers;
using UnityEngine;
using Xunit;

public class GunSightTests
{
    public GunSightTests()
    {
        TestScene.Reset();
        Program.BuildBattleScene();
    }

    private static (InterfaceModuleBase module, RobotController robot) Battle(string skin, bool tutorialCompleted = true)
    {
        // A profile without the battleTutorialCompleted field counts the tutorial as not done.
        ProfileInfo.LoadFromServer(tutorialCompleted ? @"{ ""battleTutorialCompleted"": true }" : "{}");
        var module = Program.BuildGunSight(skin);
        var robot = Program.SpawnRobot(1, Vector3.zero, Quaternion.identity);
        EngineHost.Frames(60);
        return (module, robot);
    }

    private static GameObject Part(InterfaceModuleBase module, string path)
    {
        return module.transform.Find(path == "" ? "Wrapper" : "Wrapper/" + path).gameObject;
    }

    private static void AssertAt(Vector3 expected, GameObject part)
    {
        Assert.True(part.activeInHierarchy, part.name + " is hidden");
        Assert.True(Vector3.Distance(expected, part.transform.position) < 1f, $"{part.name} at {part.transform.position}, not {expected}");
    }

    [Theory]
    [InlineData("SJ", "Target", "Static")]
    [InlineData("TW", "Sight", null)]
    [InlineData("WWR", "Root", "Root")]
    public void TheReticleShowsWithTheMainVehicleOnTheTargetsPointOrTheAimPoint(string skin, string targetPart, string staticPart)
    {
        var (module, robot) = Battle(skin);
        Assert.True(Part(module, "").activeSelf);

        // No target: the static reticle (SJ) on the point the shot point looks at, 200 ahead; the
        // robot's reticle (WWR) at its default place; the distance reticle (TW) has none.
        Vector3 aimPoint = robot.ShotPoint.position + robot.ShotPoint.forward * robot.MaxAimDistance;
        if (skin == "SJ")
        {
            AssertAt(Program.OnGui(aimPoint), Part(module, staticPart));
        }
        else if (skin == "WWR")
        {
            AssertAt(Part(module, "Default").transform.position, Part(module, staticPart));
        }
        // In WWR the target part is Root, the same piece as the static reticle, so it is expected
        // to be shown; the hidden check therefore applies only to the other skins.
        Assert.False(Part(module, targetPart).activeSelf && skin != "WWR");

        var enemy = Program.SpawnRemoteRobot(2, new Vector3(2f, 0f, 30f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        EngineHost.Frames(60);

        // The enemy at (2, 0, 30), facing the robot, becomes its target within 60 frames.
        Assert.Equal(enemy, robot.Target);
        AssertAt(Program.OnGui(robot.TargetPosition), Part(module, targetPart));
        if (skin == "TW")
        {
            float distance = Vector3.Distance(robot.ShotPoint.position, robot.TargetPosition);
            // The x scale is 2 × (25 / distance) clamped to 0.8–1. At about 30 units that gives 2
            // × 0.833 ≈ 1.67; closer than 25 units it stays at 2, and beyond 31.25 units it stays
            // at 1.6.
            Assert.Equal(2f * Mathf.Clamp(25f / distance, 0.8f, 1f), Part(module, targetPart).GetComponent<tk2dSprite>().scale.x, 3);
        }
    }

    [Theory]
    [InlineData("SJ", "Static")]
    [InlineData("TW", "Sight")]
    [InlineData("WWR", "Root")]
    public void TheReticleHidesOnItsVehiclesDeathAndTheModuleAtTheBattlesEnd(string skin, string part)
    {
        var (module, _) = Battle(skin);

        // 1000 damage from player 2 kills the local robot.
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 1000, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        EngineHost.Frames(100);
        Assert.False(Part(module, part).activeInHierarchy);
        // Death hides only the reticle; the wrapper stays up until the battle ends.
        Assert.True(Part(module, "").activeSelf);

        Dispatcher.Send(EventId.BattleEnd, new EventInfo_SimpleEvent());
        Assert.False(Part(module, "").activeSelf);
    }

    [Theory]
    [InlineData("SJ", "Target")]
    [InlineData("TW", "Sight")]
    [InlineData("WWR", "Root/Active")]
    public void AfterARespawnWithTheEnemyStillAimedTheTargetReticleShowsOnItAgain(string skin, string targetPart)
    {
        var (module, robot) = Battle(skin);
        Program.SpawnRemoteRobot(2, new Vector3(2f, 0f, 30f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        EngineHost.Frames(60);

        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 1000, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        EngineHost.Frames(100);
        // The robot respawns at the origin facing forward, where the enemy is still ahead, so the
        // enemy is targeted again.
        robot.photonView.RPC("Respawn", PhotonTargets.All, Vector3.zero, Quaternion.identity, true);
        EngineHost.Frames(60);
        AssertAt(Program.OnGui(robot.TargetPosition), Part(module, targetPart));
    }

    [Fact]
    public void InTheBattleTutorialTheReticleShowsOnTheFirstShot()
    {
        var (module, _) = Battle("WWR", tutorialCompleted: false);
        // Until the tutorial's first shot, the whole wrapper stays hidden.
        Assert.False(Part(module, "").activeSelf);

        // Holding Fire1 for one frame counts as that first shot.
        Input.SetButton("Fire1", true);
        EngineHost.Frame();

        Assert.True(Part(module, "").activeSelf);
    }
}
