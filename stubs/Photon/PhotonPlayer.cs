// Stand-in for PhotonPlayer and Room (Photon PUN 1.x, not served by any registry): the players of the
// offline room and the room itself, each with its custom properties. Setting properties merges them
// into the ones kept; no other client is told.
using ExitGames.Client.Photon;

/// <summary>
/// A player in the room, known by its actor number. The local player is number 1; other numbers are
/// remote players that the host adds (PhotonHost.InstantiateRemote).
/// </summary>
public class PhotonPlayer
{
    internal PhotonPlayer(int actorNumber)
    {
        ID = actorNumber;
    }

    /// <summary>The actor number of the player in the room.</summary>
    public int ID { get; }

    /// <summary>The player's custom properties.</summary>
    public Hashtable CustomProperties { get; } = new Hashtable();

    /// <summary>Merges the properties into the player's: new values replace old ones, a null value removes the key.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        CustomProperties.Merge(propertiesToSet);
    }
}

/// <summary>
/// The room this client is in: the one offline room of this process.
/// </summary>
public class Room
{
    internal Room()
    {
    }

    /// <summary>The room's custom properties.</summary>
    public Hashtable CustomProperties { get; } = new Hashtable();

    /// <summary>Merges the properties into the room's: new values replace old ones, a null value removes the key.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        CustomProperties.Merge(propertiesToSet);
    }
}
