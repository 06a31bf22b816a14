using System.Threading;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;

/// <summary>
/// The graphics level: setting it tells the game; a hangar vehicle's materials take the shader of
/// their level (MaterialQualityLevel), one renderer a frame.
/// </summary>
public static class QualityManager
{
    public static GraphicsLevel CurrentQualityLevel
    {
        get { return Settings.GraphicsLevel; }
    }

    public static void SetQualityLevel(GraphicsLevel level)
    {
        Settings.GraphicsLevel = level;
        Dispatcher.Send(EventId.QualityLevelChanged, new EventInfo_I((int)level));
    }

    /// <summary>
    /// Stops where it is when cancelled.
    /// </summary>
    public static async Task HangarVehicleMaterialsChanging(GameObject vehicle, GraphicsLevel level, CancellationTokenSource cts)
    {
        Shader shader = Shader.Find("Vehicle/" + MaterialLevel(level));
        foreach (var renderer in vehicle.GetComponentsInChildren<Renderer>(true))
        {
            if (cts.IsCancellationRequested || renderer == null)
            {
                return;
            }
            foreach (var material in renderer.materials)
            {
                material.shader = shader;
            }
            await Observable.NextFrame();
        }
    }

    private static MaterialQualityLevel MaterialLevel(GraphicsLevel level)
    {
        switch (level)
        {
            case GraphicsLevel.highQuality: return MaterialQualityLevel.pc_max;
            case GraphicsLevel.mediumQuality: return MaterialQualityLevel.mobile_max;
            default: return MaterialQualityLevel.mobile_default;
        }
    }
}
