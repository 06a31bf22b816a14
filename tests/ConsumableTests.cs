/*
 * Exercises battle consumables and their helpers against a battle scene that the constructor
 * rebuilds for every test, with the local player robot spawned at the origin on team 1.
 * Consumables are spawned through Program and driven by stepping EngineHost frames. Results are
 * read from positions, armor, sounds recorded by TestScene and events caught on the Dispatcher.
 * The drone tests cover the owner's copy, which searches and deals damage, and a remote copy,
 * which only follows targets sent to it by RPC. The remaining tests check the idle-look rotation,
 * the search strategies, both shield kinds and the state machine's enter and exit order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Battle.AI.StateMachines;
using BattleDroneEnemySearching;
using Battle.VehicleControllers;
using UnityEngine;
using Xunit;

public class ConsumableTests
{
    private readonly RobotController _player;

    public ConsumableTests()
    {
        // Reset comes first so that sounds, events and objects from an earlier test cannot leak
        // into this one's assertions.
        TestScene.Reset();
        Program.BuildBattleScene();
        _player = Program.SpawnRobot(1, Vector3.zero, Quaternion.identity, team: 1);
    }

    /// <summary>
    /// Shared drone settings: the enemy the tests spawn starts about 21 units away, inside radius
    /// 40, and the lost-target test moves it to about 90, outside it.
    /// </summary>
    private static ConsumableInfo DroneInfo() =>
        new ConsumableInfo { range = 2, powerValue = 20f, radius = 40f, duration = 4f, SuperWeaponType = SuperWeaponType.Drone };

    [Fact]
    public void TheOwnersDroneAppearsFindsTheEnemyFiresEachBarrelPerReloadThenFallsAndIsDestroyed()
    {
        var enemy = Program.SpawnRemoteRobot(2, new Vector3(6f, 0f, 20f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        var destroyed = new List<int>();
        // Records the int1 of each destroyed-consumable event, so the drone's view id can still be
        // checked after the drone itself is gone.
        Dispatcher.Subscribe(EventId.CachedBattleConsumableDestroyed, (id, info) => destroyed.Add(((EventInfo_I)info).int1));
        var drone = Program.SpawnConsumable("Drone", _player, DroneInfo());
        int viewId = drone.GetComponent<PhotonView>().viewID;

        // The drone spawns 8 units straight above its owner, who stands at the origin.
        Assert.Equal(new Vector3(0f, 8f, 0f), drone.transform.position);
        EngineHost.Frames(60);
        // The model is still hidden after 60 frames because the appearance has not finished yet.
        Assert.False(drone.transform.Find("Model").gameObject.activeSelf);

        // Appeared after 1.5 s; then it finds the enemy, turns to it and fires 2 × 10 every 0.5 s.
        EngineHost.Frames(40);
        // Armor starts at 100, so 80 is exactly one volley of two 10-point shots, and 60 at the
        // next check is the second volley.
        Assert.Equal(80, enemy.Armor);
        EngineHost.Frames(25);
        Assert.Equal(60, enemy.Armor);

        EngineHost.Frames(150);
        // Unity's overloaded == makes a destroyed object compare equal to null, so this passes
        // only once the drone object has been destroyed after its duration.
        Assert.True(drone == null);
        Assert.Contains(viewId, destroyed);
        Assert.Contains("drone_explosion", TestScene.Sounds());
    }

    [Fact]
    public void AnotherPlayersDroneMirrorsTheTargetItIsSentWithoutDealingDamage()
    {
        var owner = Program.SpawnRemoteRobot(2, new Vector3(6f, 0f, 20f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        // Built as another player's copy, with owner id 2 and the same info passed in as
        // instantiation data.
        var drone = PhotonHost.InstantiateRemote("Drone", owner.transform.position, Quaternion.identity, 2, new object[] { 2, DroneInfo() });
        EngineHost.Frames(80);
        // On its own the remote copy plays no shot sound in 80 frames, because it does not search
        // for a target.
        Assert.Empty(TestScene.Sounds().Where(sound => sound == "drone_shot"));

        // 1 is the local player's id, so the remote drone is told to aim at _player.
        drone.GetComponent<PhotonView>().RPC("SetTarget_RPC", PhotonTargets.All, 1);
        EngineHost.Frames(60);

        Vector3 toTarget = _player.Turret.position - drone.transform.position;
        Assert.True(Vector3.Angle(drone.transform.forward, toTarget) < 1f);
        Assert.Contains("drone_shot", TestScene.Sounds());
        // It turns, aims and plays its shot sound, but the armor stays at 100, since damage comes
        // only from the owner's copy.
        Assert.Equal(100, _player.Armor);
    }

    [Fact]
    public void TheOwnersDroneThatLosesItsEnemySendsNoTargetOnce()
    {
        var enemy = Program.SpawnRemoteRobot(2, new Vector3(6f, 0f, 20f), Quaternion.Euler(0f, 180f, 0f), team: 2);
        // TargetRelay records each target id the drone sends.
        var relay = Program.SpawnConsumable("Drone", _player, DroneInfo()).AddComponent<TargetRelay>();
        EngineHost.Frames(100);

        // Moves the enemy well outside the drone's 40-unit radius.
        enemy.transform.position = new Vector3(6f, 0f, 90f);
        EngineHost.Frames(60);

        // One send for enemy 2, then a single -1 for no target, rather than one -1 for each of the
        // 60 frames.
        Assert.Equal(new[] { 2, -1 }, relay.Sent);
    }

    [Fact]
    public void AfterASecondRootsObjectIsDestroyedTheDronesMoverIsStillUnderTheMoverRoot()
    {
        var movers = new GameObject("Movers").transform;
        // The first roots object gets the movers transform as its mover root. The second is
        // created and destroyed, and the drone's parent chain must still reach the first root
        // afterwards.
        EngineHost.AddComponent<Common.RootForObjectGroups.RootForObjectGroups>(new GameObject("Roots"), ("RootForObjectsOfTypeMover", movers));
        Object.Destroy(new GameObject("Roots 2").AddComponent<Common.RootForObjectGroups.RootForObjectGroups>().gameObject);
        // One frame lets the destroy take effect before the drone spawns.
        EngineHost.Frame();

        var drone = Program.SpawnConsumable("Drone", _player, DroneInfo());

        // The drone sits in a mover object whose parent is the group root, which is why the check
        // reads parent.parent.
        Assert.Equal(movers, drone.transform.parent.parent);
    }

    [Fact]
    public void TheDronesIdleLookTurnsFromAnAxisAlignedDirectionToo()
    {
        // Vector3.forward is an axis-aligned input, the case the test name calls out.
        var look = RandomValuesGenerators.Vector3Rotations.LasyRotateOnSharpAngleInXzPlane(Vector3.forward, 0.35f, 0.8f);

        // 0.35 to 0.8 of the way to a right angle: 28° to 76° off forward, level.
        Assert.InRange(Vector3.Angle(Vector3.forward, look), 28f, 76.5f);
        // The result stays level, with no height component at all.
        Assert.Equal(0f, look.y);
    }

    [Fact]
    public void EachSearchStrategyRanksEnemiesAsItsNameSays()
    {
        var near = Program.SpawnRemoteRobot(2, new Vector3(0f, 0f, 5f), Quaternion.identity, team: 2);
        var far = Program.SpawnRemoteRobot(3, new Vector3(0f, 0f, 50f), Quaternion.identity, team: 2);
        // Player 3, the far robot, takes 60 damage from player 1, which makes it the more damaged
        // of the two.
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(3, 60, 1, 0, 1, Vector3.zero));
        // A higher attack value makes the far robot the stronger one for StrongestEnemy.
        far.data.attack = 30;
        var turret = new GameObject("Drone").AddComponent<BattleTurretMono>();

        var strategies = new SearchStrategy[] { new NearestEnemy(turret), new MostDamagedEnemy(turret), new LeastDamagedEnemy(turret), new StrongestEnemy(turret) };
        // A strictly higher suitability picks near, while a tie picks far, so a strategy that
        // scores both the same can never yield near.
        var best = strategies.Select(strategy => strategy.GetSuitability(near) > strategy.GetSuitability(far) ? near : far);

        // Nearest and least damaged pick near; most damaged and strongest pick far.
        Assert.Equal(new[] { near, far, near, far }, best);
    }

    [Fact]
    public void TheRobotShieldSitsOnItsPointFadesInPlaysItsSoundsAndGoesWhenTheOwnerDies()
    {
        // Quality level 3 makes the shield use its High child and leave Low hidden.
        QualitySettings.SetQualityLevel(3);
        var shield = Program.SpawnConsumable("ShieldWWR", _player, new ConsumableInfo { duration = 10f });
        var high = shield.transform.Find("High");
        EngineHost.Frames(30);

        Assert.Equal(_player.transform.Find("ShieldPoint"), shield.transform.parent);
        Assert.Equal(new Vector3(4f, 4f, 4f), high.localScale);
        Assert.False(shield.transform.Find("Low").gameObject.activeSelf);
        // A _Slice of 1 after 30 frames means the fade-in has finished.
        Assert.Equal(1f, high.GetComponent<MeshRenderer>().material.GetFloat("_Slice"), 2);
        Assert.Contains("shield_work", TestScene.Sounds());

        // Player 1, the shield's owner, is reported killed by player 2.
        Dispatcher.Send(EventId.TankKilled, new EventInfo_III(1, 2, 0));
        EngineHost.Frame();
        Assert.True(shield == null);
        // Once the shield is destroyed, its looping work sound is gone from the playing sounds.
        Assert.DoesNotContain("shield_work", TestScene.Sounds());
    }

    [Fact]
    public void TheTankShieldSitsOnTheBottomPointAndGoesAfterItsDurationWithItsSound()
    {
        var tank = Program.SpawnTank(2, new Vector3(10f, 0f, 0f), Quaternion.identity);
        // On a tank the shield parents to the middle bottom point instead of a shield point, and
        // it lasts 1 second.
        var shield = Program.SpawnConsumable("ShieldIT", tank, new ConsumableInfo { duration = 1f });
        EngineHost.Frame();
        Assert.Equal(tank.MiddleBottomPoint, shield.transform.parent);
        Assert.Contains("shield_on", TestScene.Sounds());

        // 50 frames are enough for the 1-second duration to run out.
        EngineHost.Frames(50);
        Assert.True(shield == null);
        Assert.Contains("shield_off", TestScene.Sounds());
    }

    /// <summary>
    /// Logs each enter and exit with the state names involved. OnExit reads nextState.Name
    /// directly, so the machine is expected to pass the next state on every exit.
    /// </summary>
    private class RecordingState : IState
    {
        private readonly List<string> _log;

        public RecordingState(string name, List<string> log)
        {
            Name = name;
            _log = log;
        }

        public string Name { get; }

        /// <summary>
        /// The first state has no previous state, so its log entry ends with an empty name: "enter
        /// A from ".
        /// </summary>
        public void OnEnter(IState prevState) => _log.Add($"enter {Name} from {prevState?.Name}");

        public void OnExit(IState nextState) => _log.Add($"exit {Name} to {nextState.Name}");

        public Task UpdateState() => Task.CompletedTask;
    }

    [Fact]
    public void TheStateMachineLeavesTheOldStateBeforeEnteringTheNewOneWhichGetsTheOldAsPrevious()
    {
        var log = new List<string>();
        var machine = new StateMachine();
        machine.InitiateStateMachine(new Dictionary<int, IState> { { 1, new RecordingState("A", log) }, { 2, new RecordingState("B", log) } });

        // This first SetState runs with no previous state at all.
        machine.SetState(1);
        machine.SetState(2);
        // Setting the current state again adds nothing to the log.
        machine.SetState(2);

        Assert.Equal(new[] { "enter A from ", "exit A to B", "enter B from A" }, log);
        Assert.Equal("B", machine.CurrentState.Name);
    }
}
