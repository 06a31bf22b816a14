/// <summary>
/// Names the running game gives its scenes' objects.
/// </summary>
public static class GameInfo
{
    /// <summary>
    /// The hangar's root object in the hangar scene, e.g. "Hangar_IronTanks" or "Hangar_IronTanks_VIP".
    /// </summary>
    public static string GetHangarSceneGameObjectName(Interface gameInterface, bool isVip)
    {
        return string.Format("Hangar_{0}{1}", gameInterface, isVip ? "_VIP" : string.Empty);
    }
}
