using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The games built from this code; several can be named at once.
/// </summary>
[System.Flags]
public enum Game
{
    IronTanks = 1,
    IronTanksAmazon = 2,
    Armada = 4,
    WarfareRobots = 8
}

/// <summary>
/// Data of the running game.
/// </summary>
public static class GameData
{
    public static Game CurrentGame = Game.WarfareRobots;

    public static bool isNewYear;

    /// <summary>
    /// Set while the server's time could not be had.
    /// </summary>
    public static bool timeGettingError;

    /// <summary>
    /// The shop's modules by type, as the game server describes them.
    /// </summary>
    public static Dictionary<ModuleType, ModuleData> moduleInfos = new Dictionary<ModuleType, ModuleData>();

    /// <summary>
    /// The game's vehicles by id, as the game server describes them.
    /// </summary>
    public static Dictionary<int, VehicleInfo> vehicleInfos = new Dictionary<int, VehicleInfo>();

    /// <summary>
    /// The camera the current scene's GUI is drawn with.
    /// </summary>
    public static Camera CurSceneGuiCamera;

    public static Interface CurInterface
    {
        get { return IsGame(Game.Armada) ? Interface.Armada : IsGame(Game.WarfareRobots) ? Interface.WarfareRobots : Interface.IronTanks; }
    }

    public static string InterfaceShortName
    {
        get { return CurInterface.ToString(); }
    }

    private static long serverTimeStamp;
    private static float serverTimeReceivedAt;

    /// <summary>
    /// The game server's time (Unix seconds): as it was last received, advanced by the time played since.
    /// </summary>
    public static long CorrectedCurrentTimeStamp
    {
        get { return serverTimeStamp + (long)(Time.time - serverTimeReceivedAt); }
    }

    public static void SetServerTime(long timeStamp)
    {
        serverTimeStamp = timeStamp;
        serverTimeReceivedAt = Time.time;
    }

    /// <summary>
    /// Whether the running game is one of those named.
    /// </summary>
    public static bool IsGame(Game game)
    {
        return (CurrentGame & game) != 0;
    }

    /// <summary>
    /// Takes the game server's data of the shop: { "modules": { "Cannon": { module data }, .. },
    /// "vehicles": { "3": { vehicle data }, .. } }, and the new-year flag "isNewYear".
    /// </summary>
    public static void LoadFromServer(object gameData)
    {
        JsonPrefs prefs = new JsonPrefs(gameData);
        isNewYear = prefs.ValueBool("isNewYear");
        vehicleInfos.Clear();
        foreach (var vehicle in prefs.ValueObjectDict("vehicles"))
        {
            int vehicleId;
            if (int.TryParse(vehicle.Key, out vehicleId))
            {
                vehicleInfos[vehicleId] = new VehicleInfo(vehicleId, new JsonPrefs(vehicle.Value));
            }
        }
        moduleInfos.Clear();
        foreach (var module in prefs.ValueObjectDict("modules"))
        {
            ModuleType moduleType;
            if (HelpTools.TryParseToEnum(module.Key, out moduleType, true))
            {
                moduleInfos[moduleType] = new ModuleData(moduleType, new JsonPrefs(module.Value));
            }
        }
    }
}
