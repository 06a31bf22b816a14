/// <summary>
/// Used to define the matchmaking algorithm to use when joining a random game and no matches are found.
/// </summary>
public enum MatchmakingMode : byte
{
    /// <summary>Default lets the server fill rooms, so that they get players as much as possible. Search time is longer, but more rooms are completely filled.</summary>
    FillRoom = 0,

    /// <summary>Attempt to put all players into rooms with the least players yet. If many rooms are searched simultaneously, all are likely to be rather empty.</summary>
    SerialMatching = 1,

    /// <summary>Picks a room randomly if multiple fit the filter. Similar to SerialMatching when only one player is matching at a time.</summary>
    RandomMatching = 2
}
