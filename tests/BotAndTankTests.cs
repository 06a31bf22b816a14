/*
 * Battle-scene tests of bots and tanks, each starting from a reset scene with the battle scene
 * built. On the master client a bot picks its nearest enemy, walks and turns toward it and fires.
 * On another client a bot gets a dummy AI that makes no decisions, even when damaged. Further
 * tests check that destroying a bot clears its cached room event, that the tank's ground check
 * follows terrain contact, that each respawn adds one effect, and which sounds a miss and damage
 * produce.
 */
using System.Linq;
using Battle.VehicleControllers;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class BotAndTankTests
{
    public BotAndTankTests()
    {
        TestScene.Reset();
        Program.BuildBattleScene();
    }

    [Fact]
    public void ABotOnTheMasterHeadsForTheNearestEnemyTurnsItsTurretToItAndFiresOnceAimed()
    {
        var player = Program.SpawnRobot(1, Vector3.zero, Quaternion.identity, team: 1);
        // Both team 1 robots are enemies of the team 2 bot at z 30. The player is 30 units away
        // and the remote robot 70, so the player becomes the target.
        Program.SpawnRemoteRobot(2, new Vector3(0f, 0f, -40f), Quaternion.identity, team: 1);
        var bot = Program.SpawnBot(3, new Vector3(0f, 0f, 30f), Quaternion.identity, team: 2);
        var legs = bot.transform.Find("Visual/Legs");

        // The turret turns at 50 % of 180 °/s: half a turn in two seconds.
        EngineHost.Frames(130);

        Assert.Equal(player, bot.BotAI.Target);
        // The player lies straight along -z from the bot, so the bot moves along (0, 0, -1) and
        // its legs and camera look direction both face 180 degrees.
        Assert.Equal(new Vector3(0f, 0f, -1f), bot.NeedMoveDirection);
        Assert.Equal(180f, legs.eulerAngles.y, 1);
        Assert.Equal(1, bot.GetComponentInChildren<Animator>().GetInteger("Walk"));
        Assert.Equal(180f, bot.CameraInModelLookDirection.eulerAngles.y, 1);
        Assert.True(bot.TargetAimed);
        Assert.True(player.Armor < 100);
    }

    [Fact]
    public void OnAnotherClientABotGetsTheDummyAiAndTakesNoDecisions()
    {
        // With this client not the master, the bot instantiated below belongs to another client
        // and must get the dummy AI.
        PhotonHost.IsMasterClient = false;
        Program.SpawnRobot(1, Vector3.zero, Quaternion.identity, team: 1);
        var data = new BotInstantiationData { Data = new VehicleData { playerId = 3, team = 2 }, BotBehaviour = new BotBehaviour() };
        var bot = PhotonHost.InstantiateRemote("RobotBot", new Vector3(0f, 0f, 30f), Quaternion.identity, 2, new object[] { data })
            .GetComponent<RobotBotController>();

        EngineHost.Frames(60);

        Assert.IsType<DummyTankBotAI>(bot.BotAI);
        Assert.Null(bot.BotAI.Target);
        Assert.Equal(Vector3.zero, bot.NeedMoveDirection);
        Assert.Equal(0, bot.GetComponentInChildren<Animator>().GetInteger("Walk"));
    }

    [Fact]
    public void OnAnotherClientADamagedBotTakesNoTargetAndKeepsItsSpineStill()
    {
        PhotonHost.IsMasterClient = false;
        Program.SpawnRobot(1, Vector3.zero, Quaternion.identity, team: 1);
        var bot = Program.SpawnBot(3, new Vector3(10f, 0f, 30f), Quaternion.identity, 2, remote: true);

        // Damage sent for id 3, the bot's id, still leaves the bot with no target and its turret
        // aim at 0 degrees.
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(3, 10, 1, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        EngineHost.Frames(50);

        Assert.Null(bot.BotAI.Target);
        Assert.Equal(0f, Program.Aim(bot.Turret).y, 1);
    }

    [Fact]
    public void DestroyingABotRemovesItsEventsFromTheRoomCache()
    {
        var bot = Program.SpawnBot(3, new Vector3(0f, 0f, 30f), Quaternion.identity);
        // An event raised with AddToRoomCache and the bot's view id is cached once. Destroying the
        // bot and running a frame must empty the cache.
        PhotonNetwork.RaiseEvent(2, new Hashtable { { "botPhotonId", bot.photonView.viewID } }, true,
            new RaiseEventOptions { CachingOption = EventCaching.AddToRoomCache });
        Assert.Single(PhotonHost.EventCache);

        Object.Destroy(bot.gameObject);
        EngineHost.Frame();

        Assert.Empty(PhotonHost.EventCache);
    }

    [Fact]
    public void TheTankIsGroundedOnlyWhileTouchingTerrainAndShowsItsRespawnEffectOncePerRespawn()
    {
        var tank = Program.SpawnTank(1, Vector3.zero, Quaternion.identity);
        EngineHost.Frames(5);
        Assert.True(tank.CheckIsOnGround());
        Assert.Equal(1, tank.MiddleBottomPoint.childCount);

        // The respawn RPC moves the tank 20 units ahead. Its effect adds a second child under the
        // bottom point, one for the first spawn and one for this respawn.
        tank.photonView.RPC("Respawn", PhotonTargets.All, new Vector3(0f, 0f, 20f), Quaternion.identity, true);
        EngineHost.Frames(5);
        Assert.Equal(2, tank.MiddleBottomPoint.childCount);
        Assert.True(tank.CheckIsOnGround());

        // Lifting the tank 10 units above the terrain makes the ground check fail within two
        // frames.
        tank.transform.position = new Vector3(0f, 10f, 20f);
        EngineHost.Frames(2);
        Assert.False(tank.CheckIsOnGround());
    }

    [Fact]
    public void TheTankPlaysTheTerrainSoundOnAMissAndVoicesDamageOnlyWhileArmorRemains()
    {
        var tank = Program.SpawnTank(1, Vector3.zero, Quaternion.identity);
        EngineHost.Frames(2);
        // With the turret tilted 40 degrees, a single press of Fire1 misses and plays the
        // terrain-hit sound.
        tank.Turret.localRotation = Quaternion.Euler(40f, 0f, 0f);
        Input.SetButton("Fire1", true);
        EngineHost.Frame();
        Input.SetButton("Fire1", false);
        Assert.Contains("tank_hit_terrain", TestScene.Sounds());

        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 30, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        Assert.Contains("Voice/DamageTaken", TestScene.Sounds());

        // The first hit of 30 voices damage. After 60 frames, a hit of 70 takes the armour to 0,
        // and the damage voice is expected only while armour remains.
        EngineHost.Frames(60);
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 70, 2, 0, 1, Vector3.zero), Dispatcher.EventTargetType.ToAll);
        Assert.Equal(0, tank.Armor);
        Assert.DoesNotContain("Voice/DamageTaken", TestScene.Sounds());
    }
}
