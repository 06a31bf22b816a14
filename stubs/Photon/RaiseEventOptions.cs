// Stand-in for RaiseEventOptions and EventCaching (Photon PUN 1.x, not served by any registry): who
// receives a raised event, and what the room's event cache does with it.

/// <summary>
/// What the room's event cache does with a raised event.
/// </summary>
public enum EventCaching : byte
{
    /// <summary>The event is only sent, not kept.</summary>
    DoNotCache,

    /// <summary>The event is sent and kept in the room's cache.</summary>
    AddToRoomCache,

    /// <summary>
    /// Nothing is sent; the cached events of the same code whose content holds the given content are
    /// removed (a Hashtable content matches by its keys and values; no content removes all of the code).
    /// </summary>
    RemoveFromRoomCache
}

/// <summary>
/// Options of PhotonNetwork.RaiseEvent.
/// </summary>
public class RaiseEventOptions
{
    /// <summary>Who receives the event; by default the other players only.</summary>
    public ReceiverGroup Receivers;

    /// <summary>What the room's event cache does with the event; by default nothing.</summary>
    public EventCaching CachingOption;
}
