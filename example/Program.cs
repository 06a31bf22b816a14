// The host's part: Unity would load a scene, set the serialized fields and run the frames. This
// program builds each scene in code on the engine stand-in, runs its frames and prints what the
// game's scripts did. Usage: dotnet run --project example -- <scene>
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
    {
        ["follow"] = Follow,
    };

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
}
