/// <summary>This identifies a lobby by name and type.</summary>
public enum LobbyType : byte
{
    /// <summary>The default lobby of the server. Used when you don't create and join a lobby specifically.</summary>
    Default = 0,

    /// <summary>This lobby type lists rooms like Default but uses a SQL-like syntax to filter these rooms. Register values to filter in the room properties.</summary>
    SqlLobby = 2,

    /// <summary>Lobby type for asynchronous random matchmaking.</summary>
    AsyncRandomLobby = 3
}
