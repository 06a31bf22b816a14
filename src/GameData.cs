/// <summary>
/// The games built from this code.
/// </summary>
public enum Game
{
    IronTanks,
    IronTanksAmazon,
    Armada,
    WarfareRobots
}

/// <summary>
/// Data of the running game.
/// </summary>
public static class GameData
{
    public static Game CurrentGame = Game.WarfareRobots;

    public static bool isNewYear;

    public static bool IsGame(Game game)
    {
        return CurrentGame == game;
    }
}
