using UnityEngine;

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

    public static bool IsGame(Game game)
    {
        return CurrentGame == game;
    }
}
