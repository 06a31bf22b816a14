/// <summary>
/// The options for networking-receivers when executing RPCs or setting properties of in-room players (see PhotonPlayer).
/// </summary>
public enum ReceiverGroup : byte
{
    /// <summary>All other players in the room, excluding this client.</summary>
    Others = 0,

    /// <summary>
    /// All players including this client.
    /// </summary>
    All = 1,

    /// <summary>Just the MasterClient.</summary>
    MasterClient = 2
}
