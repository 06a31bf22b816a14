// Part of the Photon stand-in (Photon PUN 1.x, not served by any registry), not of PUN's surface: the
// host's entry to the offline room. Tests reset the room, read its event cache and add objects owned
// by remote players to run the code's other-client branches.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PhotonHost
{
    /// <summary>An event kept in the room's event cache.</summary>
    public sealed class CachedEvent
    {
        internal CachedEvent(byte code, object content, int senderId)
        {
            Code = code;
            Content = content;
            SenderId = senderId;
        }

        public byte Code { get; }

        public object Content { get; }

        /// <summary>The actor number of the player who raised it.</summary>
        public int SenderId { get; }
    }

    /// <summary>The room's event cache, oldest first.</summary>
    public static IReadOnlyList<CachedEvent> EventCache => PhotonNetwork.roomEventCache.AsReadOnly();

    /// <summary>
    /// Empties the room: room and player properties, remote players, the event cache, PrefabCache,
    /// OnEventCall and the view numbering; the send rate goes back to its default, this client is the master.
    /// </summary>
    public static void Reset()
    {
        PhotonNetwork.Reset();
    }

    /// <summary>Whether this client is the room's master (true after Reset), to run the other clients' branches.</summary>
    public static bool IsMasterClient
    {
        get => PhotonNetwork.isMasterClient;
        set => PhotonNetwork.isMasterClient = value;
    }

    /// <summary>
    /// Instantiates the prefab as another client would have: owned by the remote player of that actor
    /// number (2 or more), so its views are not mine. View ids, data and OnPhotonInstantiate as in
    /// PhotonNetwork.Instantiate, the message's sender being the remote player.
    /// </summary>
    public static GameObject InstantiateRemote(string prefabName, Vector3 position, Quaternion rotation, int ownerActorNumber, object[] data)
    {
        if (ownerActorNumber <= PhotonNetwork.player.ID)
        {
            throw new ArgumentOutOfRangeException(nameof(ownerActorNumber), ownerActorNumber,
                "A remote player's actor number is greater than the local player's (1).");
        }
        return PhotonNetwork.Spawn(prefabName, position, rotation, PhotonNetwork.Player(ownerActorNumber), data);
    }
}
