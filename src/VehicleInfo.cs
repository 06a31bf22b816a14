/// <summary>
/// A vehicle of the game as the game server describes it.
/// </summary>
public class VehicleInfo
{
    public VehicleInfo(int id, JsonPrefs prefs)
    {
        Id = id;
        IsComingSoon = prefs.ValueBool("comingSoon");
        PrefabNameHangar = prefs.ValueString("prefabNameHangar");
    }

    public int Id { get; private set; }

    public bool IsComingSoon { get; private set; }

    /// <summary>
    /// The name of its model in the "vehicleshangar" bundle.
    /// </summary>
    public string PrefabNameHangar { get; private set; }
}
