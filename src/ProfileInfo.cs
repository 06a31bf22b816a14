using System.Collections.Generic;
using BankKits;
using Disconnect;

/// <summary>
/// The player's profile as the game server last sent it.
/// </summary>
public static class ProfileInfo
{
    /// <summary>
    /// An amount of one currency.
    /// </summary>
    public class Price
    {
        public int value;
        public CurrencyType currency;

        public Price(int value, CurrencyType currency)
        {
            this.value = value;
            this.currency = currency;
        }

        /// <summary>
        /// The price as the server sends it: { "value": 100, "currency": "Gold" }.
        /// </summary>
        public static Price FromData(object data)
        {
            JsonPrefs prefs = new JsonPrefs(data);
            CurrencyType currency;
            HelpTools.TryParseToEnum(prefs.ValueString("currency"), out currency, true);
            return new Price(prefs.ValueInt("value"), currency);
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", value, currency);
        }
    }

    /// <summary>
    /// The bank's kits by the bank tab they go to, then by kit id.
    /// </summary>
    public static Dictionary<Type, Dictionary<string, NewbieKit>> bankKits = new Dictionary<Type, Dictionary<string, NewbieKit>>();

    /// <summary>
    /// The upgrades of the player's vehicles by vehicle id.
    /// </summary>
    public static Dictionary<int, VehicleUpgrades> vehicleUpgrades = new Dictionary<int, VehicleUpgrades>();

    public static string profileId;

    public static int currentVehicle;

    public static int Level;

    public static int Silver;

    public static int Gold;

    public static int TutorialIndex;

    public static bool IsBattleTutorialCompleted;

    /// <summary>
    /// The reward tutorial's reward was taken.
    /// </summary>
    public static bool rewardTut;

    public static bool IsPlayerVIP;

    public static bool IsNeededToShowBtnModuleDeliveryForAdsViewing;

    public static int InstalledVehicle
    {
        get { return currentVehicle; }
    }

    public static VehicleUpgrades InstalledVehicleUpgrades
    {
        get { return vehicleUpgrades.ContainsKey(InstalledVehicle) ? vehicleUpgrades[InstalledVehicle] : null; }
    }

    public static UserVehicle InstalledUserVehicle
    {
        get { return new UserVehicle(InstalledVehicle, InstalledVehicleUpgrades); }
    }

    /// <summary>
    /// Takes the game server's profile data (a JSON object, parsed or as text) and tells the game it
    /// arrived. Kits that the factory does not know or that fail validation are left out.
    /// </summary>
    public static void LoadFromServer(object profileData)
    {
        JsonPrefs prefs = new JsonPrefs(profileData);
        GameData.SetServerTime(prefs.ValueLong("serverTime"));
        profileId = prefs.ValueString("id");
        currentVehicle = prefs.ValueInt("currentVehicle");
        Level = prefs.ValueInt("level");
        Silver = prefs.ValueInt("silver");
        Gold = prefs.ValueInt("gold");
        TutorialIndex = prefs.ValueInt("tutorialIndex");
        IsBattleTutorialCompleted = prefs.ValueBool("battleTutorialCompleted");
        rewardTut = prefs.ValueBool("rewardTut");
        IsPlayerVIP = prefs.ValueBool("vip");
        IsNeededToShowBtnModuleDeliveryForAdsViewing = prefs.ValueBool("moduleDeliveryForAds");
        vehicleUpgrades.Clear();
        LoadVehicleUpgrades(prefs);

        bankKits.Clear();
        foreach (var tab in prefs.ValueObjectDict("bankKits"))
        {
            Type kitsType;
            if (!HelpTools.TryParseToEnum(tab.Key, out kitsType, true))
            {
                continue;
            }
            var kits = bankKits[kitsType] = new Dictionary<string, NewbieKit>();
            foreach (var kitObject in tab.Value as Dictionary<string, object> ?? new Dictionary<string, object>())
            {
                NewbieKit kit = Factory.Get(kitObject);
                if (kit != null)
                {
                    kits[kit.ID] = kit;
                }
            }
        }

        Dispatcher.Send(EventId.ProfileInfoLoadedFromServer, new EventInfo_SimpleEvent());
    }

    /// <summary>
    /// Takes the upgrades of the vehicles the server data names ("vehicles", by id); the others stay.
    /// </summary>
    public static void LoadVehicleUpgrades(JsonPrefs prefs)
    {
        foreach (var vehicle in prefs.ValueObjectDict("vehicles"))
        {
            int vehicleId;
            if (int.TryParse(vehicle.Key, out vehicleId))
            {
                vehicleUpgrades[vehicleId] = new VehicleUpgrades(new JsonPrefs(vehicle.Value));
            }
        }
    }
}
