/// <summary>
/// The running game's places: the folder of its resources.
/// </summary>
public class GameManager
{
    /// <summary>
    /// The Resources folder of the current game's own assets, named after the game.
    /// </summary>
    public static string CurrentResourcesFolder
    {
        get { return GameData.CurrentGame.ToString(); }
    }
}
