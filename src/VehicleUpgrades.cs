using System;
using System.Collections.Generic;

/// <summary>
/// A vehicle's upgrades as the game server sends them: its modules' levels, the module being
/// delivered, its camouflage and decal and the ones it owns.
/// </summary>
public class VehicleUpgrades
{
    #region Properties

    public Dictionary<ModuleType, int> ModuleLevels { get; private set; }

    /// <summary>
    /// The module on its way; None when no module is.
    /// </summary>
    public ModuleType awaitedModule;

    public int CamouflageId { get; private set; }
    public int DecalId { get; private set; }

    /// <summary>
    /// The server's entry of each camouflage and decal the vehicle owns, by id.
    /// </summary>
    public Dictionary<int, object> OwnedCamouflages { get; private set; }
    public Dictionary<int, object> OwnedDecals { get; private set; }

    /// <summary>
    /// 0 when the delivery has not started, 1 once it is due.
    /// </summary>
    public float AwaitedModuleDeliveryProgress
    {
        get
        {
            long duration = deliveryEnd - deliveryStart;
            return duration <= 0 ? 0f : UnityEngine.Mathf.Clamp01((float)(GameData.CorrectedCurrentTimeStamp - deliveryStart) / duration);
        }
    }

    #endregion

    #region Fields

    private readonly long deliveryStart;
    private readonly long deliveryEnd;
    private readonly ProfileInfo.Price quickDeliveryPrice;

    #endregion

    #region Initialization

    /// <summary>
    /// From { "modules": { "Cannon": 2 }, "camouflage": 4, "decal": 7, "ownedCamouflages": { "4": .. },
    /// "ownedDecals": { .. }, "awaitedModule": { "type", "deliveryStart", "deliveryEnd", "quickDeliveryPrice" } }.
    /// </summary>
    public VehicleUpgrades(JsonPrefs prefs)
    {
        ModuleLevels = new Dictionary<ModuleType, int>();
        foreach (var module in prefs.ValueObjectDict("modules"))
        {
            ModuleType moduleType;
            if (HelpTools.TryParseToEnum(module.Key, out moduleType, true))
            {
                ModuleLevels[moduleType] = Convert.ToInt32(module.Value);
            }
        }
        CamouflageId = prefs.ValueInt("camouflage");
        DecalId = prefs.ValueInt("decal");
        OwnedCamouflages = ByIds(prefs.ValueObjectDict("ownedCamouflages"));
        OwnedDecals = ByIds(prefs.ValueObjectDict("ownedDecals"));

        JsonPrefs awaited = new JsonPrefs(prefs.ValueObjectDict("awaitedModule"));
        HelpTools.TryParseToEnum(awaited.ValueString("type"), out awaitedModule, true);
        deliveryStart = awaited.ValueLong("deliveryStart");
        deliveryEnd = awaited.ValueLong("deliveryEnd");
        quickDeliveryPrice = ProfileInfo.Price.FromData(awaited.ValueObjectDict("quickDeliveryPrice"));
    }

    private static Dictionary<int, object> ByIds(Dictionary<string, object> items)
    {
        var byIds = new Dictionary<int, object>();
        foreach (var item in items)
        {
            int id;
            if (int.TryParse(item.Key, out id))
            {
                byIds[id] = item.Value;
            }
        }
        return byIds;
    }

    #endregion

    #region Operations

    /// <summary>
    /// At the last level that the module's data prices.
    /// </summary>
    public bool IsModuleUpgradedMaximally(ModuleType module)
    {
        return ModuleLevels[module] >= GameData.moduleInfos[module].MaxLevel;
    }

    public bool IsWaitingForNeededModule(ModuleType module)
    {
        return awaitedModule != ModuleType.None && awaitedModule == module;
    }

    public ProfileInfo.Price GetQuickDeliveryPrice()
    {
        return quickDeliveryPrice;
    }

    /// <summary>
    /// The time left until the awaited module arrives, as "h:mm:ss".
    /// </summary>
    public string GetRemainingTimeString()
    {
        long remaining = Math.Max(0L, deliveryEnd - GameData.CorrectedCurrentTimeStamp);
        return TimeSpan.FromSeconds(remaining).ToString(@"h\:mm\:ss");
    }

    #endregion
}
