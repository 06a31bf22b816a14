/*
 * Tests standalone tools and debug components: bone reskinning, dropping onto terrain, the debug
 * robot's key and mouse control, the FPS counter, the quality changer, the material changers and
 * the robot speed table. Most tests build bare GameObjects by hand. The debug-scene and quality
 * tests use Program's builders, and time moves only through EngineHost frames.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Battle.VehicleControllers.VehiclesComponents;
using Assets.Scripts.Test.RobotsSpeedTest;
using Battle.VehicleControllers;
using UnityEngine;
using Xunit;

public class ToolTests
{
    public ToolTests()
    {
        TestScene.Reset();
    }

    private static Transform Child(Transform parent, string name)
    {
        // Passing false to SetParent keeps the local values, so the child sits at its parent's
        // origin.
        var child = new GameObject(name).transform;
        child.SetParent(parent, false);
        return child;
    }

    [Fact]
    public void BonesSkannerReskinsOntoTheSameNamedBonesOfTheNewRootWithItsMaterial()
    {
        var model = new GameObject("Model").transform;
        var oldRoot = new GameObject("OldRig").transform;
        var newRoot = Child(model, "Body");
        // The old bones sit side by side under OldRig, while the new Spine is nested under the new
        // Hip. Matching must therefore go by name, not by hierarchy shape.
        var oldBones = new[] { Child(oldRoot, "Hip"), Child(oldRoot, "Spine") };
        var newHip = Child(newRoot, "Hip");
        var newSpine = Child(newHip, "Spine");
        var material = new Material { name = "Paint" };
        Child(newRoot, "Mesh").gameObject.AddComponent<MeshRenderer>().sharedMaterial = material;
        var skinned = Child(model, "Skinned").gameObject.AddComponent<SkinnedMeshRenderer>();
        skinned.bones = oldBones;
        var destroyed = new GameObject("Old").AddComponent<SkinnedMeshRenderer>();
        UnityEngine.Object.DestroyImmediate(destroyed);
        // The renderer field _SMR is handed a renderer that is already destroyed.
        var skanner = EngineHost.AddComponent<BonesSkanner>(skinned.gameObject, ("_SMR", destroyed));

        // The editor's validation fills a destroyed renderer and an empty root with their defaults.
        typeof(BonesSkanner).GetMethod("OnValidate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(skanner, null);
        // After reskinning, the bones are the new Hip and Spine in the old order, Body is the root
        // bone, and the material comes from the MeshRenderer under Body.
        EngineHost.ContextMenu(skanner, "CalculateBonesFirNewRootByName");

        Assert.Equal(new[] { newHip, newSpine }, skinned.bones);
        Assert.Same(newRoot, skinned.rootBone);
        Assert.Same(material, skinned.material);
    }

    [Fact]
    public void ToColliderDropsTheObjectOntoTheTerrainBelowIt()
    {
        var ground = new GameObject("Ground") { layer = 9 };
        // The box is centred at y -0.5, so its top is at y 0. The tool's mask 1 << 9 selects only
        // the ground's layer 9.
        ground.AddComponent<BoxCollider>().center = new Vector3(0f, -0.5f, 0f);
        var dropped = new GameObject("Tree");
        dropped.transform.position = new Vector3(0.2f, 12f, 0f);
        var tool = dropped.AddComponent<ToCollider>();
        tool.TerrainLayer = 1 << 9;

        tool.MoveToColliderDown();

        // Only the height changes, from 12 down to the box top; x stays at 0.2.
        Assert.Equal(new Vector3(0.2f, 0f, 0f), dropped.transform.position);
    }

    [Fact]
    public void KeysAndMouseMoveAndTurnTheRobotAndFireItsWeapons()
    {
        var (reader, _) = Program.BuildDebugScene();
        var visual = reader.RobotUnderPlayerControll;
        var animator = visual.GetComponent<Animator>();

        // Holding D for 40 frames turns the Legs to 90° and starts the walk.
        Input.SetKey(KeyCode.D, true);
        EngineHost.Frames(40);
        Assert.Equal(90f, visual.transform.Find("Legs").eulerAngles.y, 1);
        Assert.Equal(1, animator.GetInteger("Walk"));
        Input.SetKey(KeyCode.D, false);

        // Mouse X at 8 for 3 frames turns the camera 15°, which is 5° a frame.
        Input.SetAxis("Mouse X", 8f);
        EngineHost.Frames(3);
        Assert.Equal(15f, reader.CameraTransform.eulerAngles.y, 2);

        // Key 1 fires only the left big weapon. With key 1 still set, key 0 adds head_shot and
        // exactly one grenade_shot clip.
        Input.SetKey(KeyCode.Alpha1, true);
        EngineHost.Frames(2);
        Assert.True(animator.GetBool("Fire_Big_L"));
        Assert.False(animator.GetBool("Fire_Big_R"));
        Input.SetKey(KeyCode.Alpha0, true);
        EngineHost.Frame();
        Assert.Contains("head_shot", TestScene.Sounds());
        Assert.Single(TestScene.Sounds(), sound => sound == "grenade_shot");
    }

    [Fact]
    public void TheFpsCounterShowsTheRateInItsColourBand()
    {
        var (_, fps) = Program.BuildDebugScene();
        var text = fps.GetComponent<UnityEngine.UI.Text>();

        // At the default frame time, 60 frames read 50 in green. Frames of 1/27 s read 27 in
        // yellow, and 0.05 s frames read 20 in red.
        EngineHost.Frames(60);
        Assert.Equal(("FPS: 50", Color.green), (text.text, text.color));

        EngineHost.FrameTime = 1f / 27f;
        EngineHost.Frames(60);
        Assert.Equal(("FPS: 27", Color.yellow), (text.text, text.color));

        EngineHost.FrameTime = 0.05f;
        EngineHost.Frames(60);
        Assert.Equal(("FPS: 20", Color.red), (text.text, text.color));
    }

    [Fact]
    public void TheQualityChangerStaysWithinItsBoundsAndTogglesFog()
    {
        QualitySettings.SetQualityLevel(5);
        RenderSettings.fog = false;
        var (changer, label, fogButton) = Program.BuildQualityChanger();
        // Level 5 is set before building, and the changer shows it as 4, Very High.
        Assert.Equal((4, "Very High"), (QualitySettings.GetQualityLevel(), label.text));

        // Up keeps 4. Five Downs step 3, 2, 1, and the last two change nothing, leaving Low.
        changer.UpQualityValue();
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        for (int i = 0; i < 5; i++)
        {
            changer.DownQualityValue();
        }
        Assert.Equal((1, "Low"), (QualitySettings.GetQualityLevel(), label.text));

        // Fog starts off, so one toggle turns it on and the button turns green.
        changer.ChangeFogEnableState();
        Assert.Equal((true, Color.green), (RenderSettings.fog, fogButton.color));
    }

    [Fact]
    public void TheMaterialChangersSetWhatTheyName()
    {
        var painted = new GameObject("Painted").AddComponent<MeshRenderer>();
        painted.sharedMaterial = new Material();
        painted.gameObject.AddComponent<MaterialChanger>();
        var other = new GameObject("Other").AddComponent<MeshRenderer>();
        other.sharedMaterial = new Material();
        new GameObject("MatChanger").AddComponent<MatChanger>();

        // One frame with G held blackens the MaterialChanger's own renderer and turns off the
        // Always shader pass on the other renderer.
        Input.SetKey(KeyCode.G, true);
        EngineHost.Frame();

        Assert.Equal(Color.black, painted.material.color);
        Assert.False(other.material.GetShaderPassEnabled("Always"));
    }

    [Fact]
    public void TheSpeedTableIsRebuiltWithOneEntryPerTestedRobotAndStopsAtABadResult()
    {
        var robot = Resources.Load<RobotController>("Robot");
        var otherRobot = UnityEngine.Object.Instantiate(robot);
        // The copy is given id 7, and the loaded robot is looked up as id 1.
        otherRobot.id = 7;
        var table = ScriptableObject.CreateInstance<RobotsSpeedTable>();

        table.SetRobotsSpeeds(new List<RobotSpeedTestsResult>
        {
            new RobotSpeedTestsResult { robot = robot, minSpeedAverage = 2.5, maxSpeedAverage = 7 },
            new RobotSpeedTestsResult { robot = otherRobot, minSpeedAverage = 1, maxSpeedAverage = 3 }
        });

        // The stored doubles come back as floats: 2.5 and 7 for robot 1, and 3 for robot 7.
        Assert.Equal((2.5f, 7f), ((float)table.GetRobotSpeedData(1).MinAnimationSpeed, (float)table.GetRobotSpeedData(1).MaxAnimationSpeed));
        Assert.Equal(3f, (float)table.GetRobotSpeedData(7).MaxAnimationSpeed);

        // The second list puts robot 7 first and gives robot 1 a NaN minimum. The call throws, yet
        // robot 7's entry remains and robot 1's old one is gone, so the table was cleared and
        // refilled in list order up to the bad result.
        Assert.Throws<Exception>(() => table.SetRobotsSpeeds(new List<RobotSpeedTestsResult>
        {
            new RobotSpeedTestsResult { robot = otherRobot, minSpeedAverage = 1, maxSpeedAverage = 3 },
            new RobotSpeedTestsResult { robot = robot, minSpeedAverage = double.NaN, maxSpeedAverage = 3 }
        }));
        Assert.Equal(3f, (float)table.GetRobotSpeedData(7).MaxAnimationSpeed);
        Assert.Throws<InvalidOperationException>(() => table.GetRobotSpeedData(1));
    }
}
