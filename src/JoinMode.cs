/// <summary>
/// Options to define how to join a room.
/// </summary>
public enum JoinMode : byte
{
    /// <summary>A default value which is the the normal way to join a room.</summary>
    Default,

    /// <summary>CreateRoom if not exists.</summary>
    CreateIfNotExists,

    /// <summary>Join or rejoin - used to return to a game.</summary>
    JoinOrRejoin,

    /// <summary>Rejoin allows you to return to a game (using your userId).</summary>
    RejoinOnly
};
