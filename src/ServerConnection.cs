/// <summary>
/// This value describes which server this client is currently connected to.
/// </summary>
public enum ServerConnection
{
    /// <summary>This client is connected to a MasterServer. The Master keeps track of game servers and provides matchmaking.</summary>
    MasterServer,

    /// <summary>This client is connected to a GameServer. Each room has an assigned GameServer.</summary>
    GameServer,

    /// <summary>This client is currently talking to a NameServer, which tells clients where they can find a MasterServer to connect to.</summary>
    NameServer,
};
