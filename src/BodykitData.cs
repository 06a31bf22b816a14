using System;
using System.Collections.Generic;

/// <summary>
/// A camouflage (pattern) or decal of the shop: its sprite name and the bonuses it gives.
/// </summary>
public class BodykitData : EntityData
{
    private readonly ShopItemType type;

    /// <summary>
    /// From the shop data's entry: the entity's fields and { "type": "Pattern" | "Decal", "idString",
    /// "parameters": { name: fraction } }.
    /// </summary>
    public BodykitData(JsonPrefs prefs) : base(prefs)
    {
        HelpTools.TryParseToEnum(prefs.ValueString("type"), out type, true);
        IdString = prefs.ValueString("idString");
        parameters = new Dictionary<string, object>();
        foreach (var parameter in prefs.ValueObjectDict("parameters"))
        {
            parameters[parameter.Key] = Convert.ToSingle(parameter.Value);
        }
    }

    public override ShopItemType Type
    {
        get { return type; }
    }

    /// <summary>
    /// The sprite's name.
    /// </summary>
    public string IdString { get; private set; }

    /// <summary>
    /// The bonuses by name, each a boxed float fraction (0.15 is 15 %).
    /// </summary>
    public Dictionary<string, object> parameters;
}
