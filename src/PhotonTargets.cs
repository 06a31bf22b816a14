/// <summary>
/// Defines which players receive an RPC.
/// </summary>
public enum PhotonTargets
{
    /// <summary>Sends the event to all players (including this client). [Default]</summary>
    All,

    /// <summary>Sends the event to everyone else, not to this, local client.</summary>
    Others,

    /// <summary>Sends the event only to the master client.</summary>
    MasterClient,

    /// <summary>Sends the event to all players (including this client). Buffers it in case any new player joins.</summary>
    AllBuffered,

    /// <summary>Sends the event to everyone else, not to this, local client. Buffers it in case any new player joins.</summary>
    OthersBuffered,

    /// <summary>Sends the event to all players (including this client) via server only.</summary>
    AllViaServer,

    /// <summary>Sends the event to all players (including this client) via server only. Buffers it in case any new player joins.</summary>
    AllBufferedViaServer
}
