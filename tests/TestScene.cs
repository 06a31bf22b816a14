using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts each test on an empty scene: the engine, the Photon room, the event bus and the battle's
/// registry are cleared, as a new scene load would leave them.
/// </summary>
public static class TestScene
{
    public static void Reset()
    {
        EngineHost.Reset();
        PhotonHost.Reset();
        var subscriptions = (IDictionary)typeof(Dispatcher).GetField("_subscriptions", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        subscriptions.Clear();
        BattleController.allVehicles.Clear();
        BattleController.MyVehicle = null;
        GameData.isNewYear = false;
    }

    /// <summary>The names of the clips playing in the scene.</summary>
    public static string[] Sounds()
    {
        return System.Array.ConvertAll(Object.FindObjectsOfType<AudioSource>(), source => source.clip.name);
    }
}
