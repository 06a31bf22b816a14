/// <summary>
/// The running game's places: the folder of its resources and its battle maps.
/// </summary>
public class GameManager
{
    public enum MapId
    {
        Map1,
        Map2,
        Map3
    }

    /// <summary>
    /// The Resources folder of the current game's own assets, named after the game.
    /// </summary>
    public static string CurrentResourcesFolder
    {
        get { return GameData.CurrentGame.ToString(); }
    }
}
