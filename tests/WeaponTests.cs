/*
 * Xunit tests that build a battle scene, advance the engine frame by frame and check how weapons
 * fire. They cover held fire input, the remote burst event, the Shoot RPC, splash shells and shell
 * reuse. Each test spawns the robots it needs around a local player robot, triggers a shot, then
 * asserts on animator flags, active shells, recorded sounds, armor and dispatched events.
 */
using System.Collections.Generic;
using System.Linq;
using Battle.VehicleControllers;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    private readonly RobotController _player;

    /// <summary>
    /// xUnit constructs a fresh instance for every test, so reset, build and spawn run before each
    /// one, giving a local player with id 1 at the origin facing +z.
    /// </summary>
    public WeaponTests()
    {
        TestScene.Reset();
        Program.BuildBattleScene();
        _player = Program.SpawnRobot(1, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// Only shells active in the hierarchy count, so a shell that has been switched off after
    /// landing no longer shows up as flying.
    /// </summary>
    private static Shell[] FlyingShells() =>
        Object.FindObjectsOfType<Shell>().Where(shell => shell.gameObject.activeInHierarchy).ToArray();

    private static Animator AnimatorOf(RobotController robot) => robot.GetComponentInChildren<Animator>();

    [Fact]
    public void HeldFireShootsAtTheAimedEnemyWithAlternatingHandsShellsFromThePoolAndShotSounds()
    {
        // Id 2 stands 20 units straight ahead and is turned 180 degrees to face the player, so the
        // player's aim lands on it.
        var enemy = Program.SpawnRemoteRobot(2, new Vector3(0f, 0f, 20f), Quaternion.Euler(0f, 180f, 0f));
        // Two frames give the player time to pick its target before the trigger is pressed.
        EngineHost.Frames(2);
        Assert.Equal(enemy, _player.Target);

        Input.SetButton("Fire1", true);
        EngineHost.Frame();
        Assert.True(AnimatorOf(_player).GetBool("Fire_Big_R"));
        Assert.False(AnimatorOf(_player).GetBool("Fire_Big_L"));
        // The first shot comes from the right hand, so exactly one rocket is airborne.
        Assert.Equal(new[] { "Rocket" }, FlyingShells().Select(shell => shell.shellName));
        Assert.Contains("rocket_shot", TestScene.Sounds());
        // The reload bar restarts right after a shot, so its progress is still below a tenth.
        Assert.True(BattleGUI.FireButtons[GunShellInfo.ShellType.None].ReloadProgress < 0.1f);

        // By 55 frames later the left hand has taken over and launched a grenade.
        EngineHost.Frames(55);
        Assert.True(AnimatorOf(_player).GetBool("Fire_Big_L"));
        Assert.Contains("Grenade", FlyingShells().Select(shell => shell.shellName));
        Assert.Contains("grenade_shot", TestScene.Sounds());
        // The right weapon's streak ended: its after-smoke plays at its shot point.
        Assert.NotNull(_player.WeaponInRightHandShotPoint.Find("Smoke(Clone)"));
    }

    [Fact]
    public void TheBurstEventMakesTheShootersCopyFireTheSameHandAtTheSameTarget()
    {
        var shooter = Program.SpawnRemoteRobot(2, new Vector3(0f, 0f, 20f), Quaternion.Euler(0f, 180f, 0f));

        // The event carries shooter id 2, target id 1, the hand, and an aim offset in the target's
        // local space.
        Dispatcher.Send(EventId.StartBurstFireWithPositionAndWeaponId,
            new EventInfo_IIIV(2, 1, (int)WeaponHand.Right, new Vector3(0f, 1.8f, 0f)), Dispatcher.EventTargetType.ToAll);

        Assert.True(AnimatorOf(shooter).GetBool("Fire_Big_R"));
        Assert.False(AnimatorOf(_player).GetBool("Fire_Big_R"));
        Assert.Equal(_player, shooter.Target);
        var shell = Assert.Single(FlyingShells());
        // With the player at the origin and unrotated, the offset maps to (0, 1.8, 0), and the
        // shell must point within one degree of it.
        Vector3 aimed = _player.transform.TransformPoint(new Vector3(0f, 1.8f, 0f));
        Assert.True(Vector3.Angle(shell.transform.forward, aimed - shell.transform.position) < 1f);

        // The shooter's own client deals the damage; its copy here only shows the shot.
        EngineHost.Frames(30);
        Assert.Empty(FlyingShells());
        Assert.Equal(100, _player.Armor);
    }

    [Fact]
    public void TheShootersCopyOfASplashShellDamagesNobodyHere()
    {
        // The left hand fires the splash shell; team 2 marks this shooter as an enemy.
        Program.SpawnRemoteRobot(2, new Vector3(0f, 0f, 20f), Quaternion.Euler(0f, 180f, 0f), team: 2);

        Dispatcher.Send(EventId.StartBurstFireWithPositionAndWeaponId,
            new EventInfo_IIIV(2, 1, (int)WeaponHand.Left, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        EngineHost.Frames(60);

        Assert.Empty(FlyingShells());
        Assert.Equal(100, _player.Armor);
    }

    [Fact]
    public void TheShootRpcDamagesTheVictimAndUpdatesTheHealthPropertyOfItsOwner()
    {
        var shooter = Program.SpawnRemoteRobot(2, new Vector3(0f, 0f, 20f), Quaternion.Euler(0f, 180f, 0f));
        // The RPC arguments are victim id 1, a hit offset local to the victim, and 25 damage.
        // Moved here, the player takes the hit at (-6, 1.5, 4).
        _player.transform.position = new Vector3(-6f, 0f, 4f);

        shooter.photonView.RPC("Shoot", PhotonTargets.All, 1, new Vector3(0f, 1.5f, 0f), 25);

        // 100 armor minus 25 damage leaves 75, and the owner's "hl" property reports the same
        // value.
        Assert.Equal(75, _player.Armor);
        Assert.Equal(75, PhotonNetwork.player.CustomProperties["hl"]);
        Assert.Contains("robot_shot", TestScene.Sounds());
        // The blow of the shot and the victim's own blow of the damage event, both at the hit point.
        var blows = Object.FindObjectsOfType<AudioSource>().Where(source => source.clip.name == "robot_blow").Select(source => source.transform.position);
        Assert.Equal(new[] { new Vector3(-6f, 1.5f, 4f), new Vector3(-6f, 1.5f, 4f) }, blows);
        Transform Effect(string name) => Object.FindObjectsOfType<ParticleSystem>().Single(effect => effect.name == name + "(Clone)").transform;
        Assert.Equal(new Vector3(-6f, 1.5f, 4f), Effect("VehicleHit").position);
        Assert.Equal(shooter.CannonEnd.position, Effect("Shot").position);
    }

    [Fact]
    public void ASplashShellArcsToItsTargetAndDamagesEveryEnemyInItsRadiusButNoFriend()
    {
        var target = Program.SpawnRemoteRobot(2, new Vector3(0f, 0f, 20f), Quaternion.Euler(0f, 180f, 0f));
        // The near enemy is about 2.7 units from the target and the far one is 8 units away, so
        // only the near one falls inside the blast.
        var nearEnemy = Program.SpawnRemoteRobot(3, new Vector3(2.5f, 0f, 21f), Quaternion.identity);
        var farEnemy = Program.SpawnRemoteRobot(4, new Vector3(12f, 0f, 20f), Quaternion.identity);
        // The friend is as close as the near enemy, but it shares team 1 with the player, so it
        // must take no damage.
        var friend = Program.SpawnRemoteRobot(5, new Vector3(-2.5f, 0f, 21f), Quaternion.identity, team: 1);
        _player.data.team = 1;
        // The wall spans heights 0 to 1.6 between the player and the target, so a flat shot would
        // strike it.
        var wall = new GameObject("Wall") { layer = Program.TerrainLayer };
        wall.transform.position = new Vector3(0f, 0.8f, 10f);
        wall.AddComponent<BoxCollider>().size = new Vector3(10f, 1.6f, 0.5f);
        var averages = new List<int>();
        Dispatcher.Subscribe(EventId.AoeAverageDamagePerHit, (id, info) => averages.Add(((EventInfo_II)info).int2));
        // One frame lets the player acquire the target before the weapon is fired directly.
        EngineHost.Frame();

        _player.GetComponentInChildren<WeaponContainer>().GetLeftWeaponPrefab().Shot();
        var grenade = Assert.Single(FlyingShells()).transform;
        float start = grenade.position.y, apex = start;
        // The loop advances one frame after each body, recording the highest point over 60 frames.
        for (int frame = 0; frame < 60; frame++, EngineHost.Frame())
        {
            apex = Mathf.Max(apex, grenade.position.y);
        }

        // The arc rose over the wall instead of flying through it.
        Assert.True(apex > start + 1f);

        Assert.Equal(new[] { 90, 90, 100, 100 }, new[] { target.Armor, nearEnemy.Armor, farEnemy.Armor, friend.Armor });
        // Two enemies take 10 each, so the single event reports an average of (10 + 10) / 2 = 10.
        Assert.Equal(new[] { 10 }, averages);
        Assert.Empty(FlyingShells());
    }

    [Fact]
    public void ASplashShellWithNoOwnerArcsToItsDefaultDistanceStraightAhead()
    {
        _player.GetComponentInChildren<WeaponContainer>().GetLeftWeaponPrefab().Shot();
        var grenade = Assert.Single(FlyingShells()).transform;
        Vector3 start = grenade.position;

        // With no target, the shell flies to its default distance, dealing 10 damage and using the
        // player's hit mask.
        grenade.GetComponent<Shell>().Activate(null, 10, _player.HitMask);
        EngineHost.Frames(85);
        Assert.True(grenade.position.y > start.y + 30f);
        EngineHost.Frames(85);

        // The arc comes back to its start height 100 units ahead.
        Assert.Equal(start.x, grenade.position.x, 2);
        Assert.InRange(grenade.position.z - start.z, 100f, 106f);
        Assert.Equal(start.y, grenade.position.y, 2);
    }

    [Fact]
    public void AShellThatHitsNoVehicleSendsTheMissedShotEventAndThePoolReusesIt()
    {
        var missed = new List<int>();
        Dispatcher.Subscribe(EventId.TankShotMissed, (id, info) => missed.Add(((EventInfo_II)info).int1));
        // A 30-degree pitch tilts the aim downward, so the shot meets no vehicle.
        _player.CameraInModelLookDirection.rotation = Quaternion.Euler(30f, 0f, 0f);
        var rightWeapon = _player.GetComponentInChildren<WeaponContainer>().GetRightWeaponPrefab();

        rightWeapon.Shot();
        Shell first = Assert.Single(FlyingShells());
        EngineHost.Frames(30);

        Assert.Equal(new[] { 1 }, missed);
        Assert.Empty(FlyingShells());
        rightWeapon.Shot();
        // The second shot reuses the very shell object the first one switched off.
        Assert.Same(first, Assert.Single(FlyingShells()));
    }
}
