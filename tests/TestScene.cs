using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Starts each test on an empty scene: the engine, the Photon room, the event bus and the battle's
/// registry are cleared, as a new scene load would leave them.
/// </summary>
public static class TestScene
{
    /// <summary>The clip maker's static classes: Unity makes them afresh on entering play mode, not on a scene load.</summary>
    private static readonly System.Type[] ClipMakerStatics = { typeof(ClipMaker.ClipMakerData), typeof(ClipMaker.ClipManager), typeof(ClipMakerWWR.SpawnDispatcher) };

    /// <param name="clipMaker">Also start the clip maker's static classes afresh (their first use subscribes them to the event bus).</param>
    public static void Reset(bool clipMaker = false)
    {
        var clipMakerStatics = clipMaker ? ClipMakerStatics : new System.Type[0];
        foreach (var type in clipMakerStatics)
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }
        EngineHost.Reset();
        PhotonHost.Reset();
        var subscriptions = (IDictionary)typeof(Dispatcher).GetField("_subscriptions", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        subscriptions.Clear();
        BattleController.allVehicles.Clear();
        BattleController.MyVehicle = null;
        GameData.isNewYear = false;
        foreach (var type in clipMakerStatics)
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? System.Activator.CreateInstance(field.FieldType) : null);
                }
            }
            // Reflection will not run a type initializer twice; a call from IL does.
            var rerun = new DynamicMethod("Rerun" + type.Name, null, System.Type.EmptyTypes, typeof(TestScene).Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
    }

    /// <summary>The names of the clips playing in the scene.</summary>
    public static string[] Sounds()
    {
        return System.Array.ConvertAll(Object.FindObjectsOfType<AudioSource>(), source => source.clip.name);
    }
}
