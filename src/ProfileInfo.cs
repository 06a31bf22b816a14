using System.Collections.Generic;
using BankKits;

/// <summary>
/// The player's profile as the game server last sent it.
/// </summary>
public static class ProfileInfo
{
    /// <summary>
    /// The bank's kits by the bank tab they go to, then by kit id.
    /// </summary>
    public static Dictionary<Type, Dictionary<string, NewbieKit>> bankKits = new Dictionary<Type, Dictionary<string, NewbieKit>>();

    /// <summary>
    /// Takes the game server's profile data (a JSON object, parsed or as text) and tells the game it
    /// arrived. Kits that the factory does not know or that fail validation are left out.
    /// </summary>
    public static void LoadFromServer(object profileData)
    {
        JsonPrefs prefs = new JsonPrefs(profileData);
        GameData.SetServerTime(prefs.ValueLong("serverTime"));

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
}
