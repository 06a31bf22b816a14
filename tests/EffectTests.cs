/*
 * Checks the visual and sound effects that react to a robot's animation events, landings, damage
 * and super weapon state, along with the small helpers behind them. Each test starts from a reset
 * battle scene, spawns what it needs and steps frames with EngineHost. Count reports how many
 * entries in TestScene's sound list match a clip name. The last tests cover the debug settings
 * wrapper, per-group sound volumes and the singleton base class.
 */
using System.Linq;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.AnimationEvents;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.HelpTools;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.HelpTools.SpecialProgectSettings;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds.SpecialCoeffForSoundsType;
using Battle.ColliderMarker;
using Battle.VehicleControllers;
using UnityEngine;
using Xunit;

public class EffectTests
{
    public EffectTests()
    {
        TestScene.Reset();
        Program.BuildBattleScene();
    }

    private static int Count(string sound) => TestScene.Sounds().Count(playing => playing == sound);

    [Fact]
    public void AFootStepPlaysTheStepEffectAndTheClassSoundButNotAgainWithinItsCooldown()
    {
        var robot = Program.SpawnRobot(1, Vector3.zero, Quaternion.identity);
        var steps = robot.GetComponentInChildren<AnimationStepEventListener>();
        var effect = robot.transform.Find("Visual/Legs/Foot/Step(Clone)").GetComponent<ParticleSystem>();
        EngineHost.Frames(15);

        steps.FootStepAnimEvent(0);
        EngineHost.Frames(5);
        // The second step comes only 5 frames after the first, inside the cooldown, so it adds no
        // sound while the step effect keeps playing.
        steps.FootStepAnimEvent(0);

        Assert.True(effect.isPlaying);
        Assert.Equal(1, Count("step_medium"));
        EngineHost.Frames(10);
        // By now 15 frames have passed since the first step, so the cooldown is over and the class
        // sound plays again.
        steps.FootStepAnimEvent(0);
        Assert.Equal(2, Count("step_medium"));
    }

    [Fact]
    public void ALandingPlaysTheClipOfTheGroundsMaterialOnceAndNothingOnARemoteVehicle()
    {
        var rock = new GameObject("Rock") { layer = Program.TerrainLayer };
        // A default BoxCollider is a unit cube, so this rock spans heights 0 to 1.
        rock.transform.position = new Vector3(0f, 0.5f, 0f);
        rock.AddComponent<BoxCollider>();
        rock.AddComponent<ColliderMark>().ColliderMaterial = ColliderMark.MaterialType.Rock;
        // Dropped from 4 units, the robot lands on the rock within 40 frames.
        var robot = Program.SpawnRobot(1, new Vector3(0f, 4f, 0f), Quaternion.identity);
        var remote = Program.SpawnRemoteRobot(2, new Vector3(20f, 4f, 0f), Quaternion.identity);

        EngineHost.Frames(40);
        Assert.Equal(1, Count("collision_rock"));
        // The ColliderMark's rock material chooses the clip, so the ground clip is never played.
        Assert.Equal(0, Count("collision_ground"));

        // Lifted and dropped again at once: the same rock within the second makes no new sound.
        robot.transform.position = new Vector3(0f, 1.2f, 0f);
        EngineHost.Frames(15);
        Assert.Equal(1, Count("collision_rock"));
        // A remote robot gets no collision audio controller, so its landings make no sound at all.
        Assert.Null(remote.GetComponent<Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.Sounds.VehicleCollisionAudioController>());
    }

    [Fact]
    public void LowHealthStartsTheLowHpParticlesAndDeathResetsThem()
    {
        var robot = Program.SpawnRobot(1, Vector3.zero, Quaternion.identity);
        // Collects only the running systems that sit directly under the LowHp(Clone) object.
        ParticleSystem[] Playing() => robot.GetComponentsInChildren<ParticleSystem>()
            .Where(particles => particles.transform.parent.name == "LowHp(Clone)" && particles.isPlaying).ToArray();
        EngineHost.Frame();
        Assert.Empty(Playing());

        // A 60-point hit out of 100 armor starts the smoke alone.
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 60, 2, 0, 1, Vector3.zero));
        Assert.Equal(new[] { "Smoke" }, Playing().Select(particles => particles.name));

        // 40 more points bring the total to 100, and all four systems play.
        Dispatcher.Send(EventId.TankTakesDamage, new EventInfo_U(1, 40, 2, 0, 1, Vector3.zero));
        Assert.Equal(4, Playing().Length);
        // After the death, every low-HP system has been stopped.
        EngineHost.Frames(100);
        Assert.Empty(Playing());
    }

    [Fact]
    public void TheSuperWeaponReloadSoundPlaysOnceWhenTheWeaponBecomesReady()
    {
        // The super weapon starts out not ready, so no reload sound may play yet.
        var superWeapon = new BattleConsumable { consumableInfo = new ConsumableInfo { SuperWeaponType = SuperWeaponType.Drone }, ReadyForUse = false };
        var data = new VehicleInstantiationData { Data = new VehicleData { playerId = 1 }, SuperWeapon = superWeapon };
        // The robot is instantiated directly through PhotonNetwork with this data, so it carries
        // this super weapon object.
        PhotonNetwork.Instantiate("Robot", Vector3.zero, Quaternion.identity, 0, new object[] { data });
        EngineHost.Frames(5);
        Assert.Equal(0, Count("reload_drone"));

        // Only the flag changes here; the sound must play once in the next 5 frames, not once per
        // frame.
        superWeapon.ReadyForUse = true;
        EngineHost.Frames(5);

        Assert.Equal(1, Count("reload_drone"));
    }

    [Fact]
    public void TheDebugSettingsWrapperReadsTheLoadedContainer()
    {
        // The first use starts the load; the asset loader answers in the next frame.
        Assert.NotNull(SpecialDebugSettingsWrapper.Instance);
        // One frame gives the asset loader time to answer.
        EngineHost.Frame();

        Assert.True(SpecialDebugSettingsWrapper.Instance.IsActive());
        // Both flags come from the container that the test scene loads.
        Assert.True(SpecialDebugSettingsWrapper.Instance.IsBotCreatingBlocked());
    }

    [Fact]
    public void TheVolumeOfASoundGroupIsItsEntrysCoefficientOrOne()
    {
        var library = ScriptableObject.CreateInstance<SpecialSoundCoeffsLibrary>();
        library.SpeecialGroups = new[] { new CustomVolumeSettings { Group = SoundGroup.RobotSteps, VolumeCoeff = 0.4f } };

        // A group that has an entry returns that entry's coefficient.
        Assert.Equal(0.4f, library.GetVolumeForType(SoundGroup.RobotSteps));
        // A group without an entry falls back to 1.
        Assert.Equal(1f, library.GetVolumeForType(SoundGroup.ExplosionAfterDeath));
    }

    private class OnlyOne : SingletonMonoBehaviour<OnlyOne>
    {
    }

    [Fact]
    public void ASecondSingletonGoesAndTheFirstStays()
    {
        var first = new GameObject("First").AddComponent<OnlyOne>();
        // The second component is added while the first one is already the instance.
        new GameObject("Second").AddComponent<OnlyOne>();
        EngineHost.Frame();

        // After a frame the first component is still the instance.
        Assert.Same(first, OnlyOne.Instance);
    }
}
