// Stand-in for PhotonNetwork (Photon PUN 1.x, not served by any registry): an offline room in this
// process. This client is connected, is the master client and is the local player (actor number 1);
// it owns what it instantiates. Instantiate clones a prefab and calls OnPhotonInstantiate on the
// clone's scripts; RaiseEvent reaches OnEventCall here when this client is among the receivers, and
// keeps or drops events in the room's event cache.
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
    /// <summary>The receiver of raised events: the event's code, its content and the sender's actor number.</summary>
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    private const int LocalActorNumber = 1;
    private const int DefaultSendRate = 20;

    private static readonly PhotonPlayer _localPlayer = new PhotonPlayer(LocalActorNumber);
    private static readonly Dictionary<int, PhotonPlayer> _remotePlayers = new Dictionary<int, PhotonPlayer>();
    private static readonly Dictionary<int, int> _lastViewNumber = new Dictionary<int, int>();
    private static readonly List<Instantiation> _instantiating = new List<Instantiation>();

    internal static readonly List<PhotonHost.CachedEvent> roomEventCache = new List<PhotonHost.CachedEvent>();

    /// <summary>Prefabs by name, looked up before Resources; the host registers the prefabs it builds in code here.</summary>
    public static Dictionary<string, GameObject> PrefabCache = new Dictionary<string, GameObject>();

    /// <summary>Called for each raised event that reaches this client.</summary>
    public static EventCallback OnEventCall;

    /// <summary>The room this client is in.</summary>
    public static Room room { get; } = new Room();

    /// <summary>The local player.</summary>
    public static PhotonPlayer player => _localPlayer;

    /// <summary>Always true: the offline room needs no server.</summary>
    public static bool connected => true;

    /// <summary>True unless the host makes this client another one (PhotonHost.IsMasterClient).</summary>
    public static bool isMasterClient { get; internal set; } = true;

    /// <summary>How many times per second the client sends; kept, nothing is sent.</summary>
    public static int sendRate { get; set; } = DefaultSendRate;

    /// <summary>Instantiates the prefab for the local player, without instantiation data.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        return Instantiate(prefabName, position, rotation, group, null);
    }

    /// <summary>
    /// Clones the named prefab (from PrefabCache, else Resources) owned by the local player. Each
    /// PhotonView in the clone gets a new view id, the owner and the data before the clone's scripts
    /// wake; then OnPhotonInstantiate is called on the scripts of the clone's root. The group is not
    /// used. Returns null, with an error logged, when there is no such prefab or it has no PhotonView.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        return Spawn(prefabName, position, rotation, _localPlayer, data);
    }

    /// <summary>Destroys a networked object (at the end of the frame, as Unity's Destroy).</summary>
    public static void Destroy(GameObject targetGo)
    {
        if (targetGo == null)
        {
            Debug.LogError("PhotonNetwork.Destroy: the object is null or already destroyed.");
            return;
        }
        if (targetGo.GetComponent<PhotonView>() == null)
        {
            Debug.LogError($"PhotonNetwork.Destroy: \"{targetGo.name}\" has no PhotonView.");
            return;
        }
        UnityEngine.Object.Destroy(targetGo);
    }

    /// <summary>
    /// Raises an event in the room. This client is the master, so receivers All and MasterClient
    /// deliver it to OnEventCall here at once; Others reach nobody. AddToRoomCache also keeps it in
    /// the room's event cache; RemoveFromRoomCache sends nothing and drops the cached events of that
    /// code whose content holds the given content. Returns true: the offline room always accepts it.
    /// </summary>
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        options = options ?? new RaiseEventOptions();
        int senderId = _localPlayer.ID;
        if (options.CachingOption == EventCaching.RemoveFromRoomCache)
        {
            roomEventCache.RemoveAll(cached => cached.Code == eventCode && Holds(cached.Content, eventContent));
            return true;
        }
        if (options.CachingOption == EventCaching.AddToRoomCache)
        {
            roomEventCache.Add(new PhotonHost.CachedEvent(eventCode, eventContent, senderId));
        }
        if (options.Receivers == ReceiverGroup.All || options.Receivers == ReceiverGroup.MasterClient)
        {
            OnEventCall?.Invoke(eventCode, eventContent, senderId);
        }
        return true;
    }

    /// <summary>True when the cached content matches the filter: no filter matches all; a Hashtable filter by its keys and values.</summary>
    private static bool Holds(object content, object filter)
    {
        if (filter == null)
        {
            return true;
        }
        if (filter is Hashtable keys)
        {
            return content is Hashtable held && keys.All(pair => held.ContainsKey(pair.Key) && Equals(held[pair.Key], pair.Value));
        }
        return Equals(content, filter);
    }

    #region Host side
    /// <summary>One instantiation in progress: the views created while its prefab is cloned are its own.</summary>
    private sealed class Instantiation
    {
        internal readonly PhotonPlayer Owner;
        internal readonly object[] Data;

        internal Instantiation(PhotonPlayer owner, object[] data)
        {
            Owner = owner;
            Data = data;
        }
    }

    /// <summary>The player of that actor number: the local one, or a remote one made on first use.</summary>
    internal static PhotonPlayer Player(int actorNumber)
    {
        if (actorNumber == LocalActorNumber)
        {
            return _localPlayer;
        }
        if (!_remotePlayers.TryGetValue(actorNumber, out PhotonPlayer remote))
        {
            remote = new PhotonPlayer(actorNumber);
            _remotePlayers[actorNumber] = remote;
        }
        return remote;
    }

    /// <summary>Gives a view created during an instantiation its view id, owner and data.</summary>
    internal static void AdoptIntoInstantiation(PhotonView view)
    {
        if (_instantiating.Count == 0)
        {
            return;
        }
        Instantiation current = _instantiating[_instantiating.Count - 1];
        view.Adopt(NextViewId(current.Owner.ID), current.Owner, current.Data);
    }

    /// <summary>The owner's next view id: actor number * 1000 + n, n counting from 1 per owner.</summary>
    private static int NextViewId(int actorNumber)
    {
        _lastViewNumber.TryGetValue(actorNumber, out int last);
        if (last >= 999)
        {
            throw new System.InvalidOperationException($"Actor {actorNumber} has no view ids left (999 per player).");
        }
        _lastViewNumber[actorNumber] = last + 1;
        return actorNumber * 1000 + last + 1;
    }

    internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, PhotonPlayer owner, object[] data)
    {
        GameObject prefab = PrefabCache.TryGetValue(prefabName, out GameObject registered) && registered != null
            ? registered
            : Resources.Load<GameObject>(prefabName);
        if (prefab == null)
        {
            Debug.LogError($"PhotonNetwork.Instantiate: no prefab \"{prefabName}\" in PrefabCache or Resources.");
            return null;
        }
        if (prefab.GetComponentsInChildren<PhotonView>(true).Length == 0)
        {
            Debug.LogError($"PhotonNetwork.Instantiate: the prefab \"{prefabName}\" has no PhotonView.");
            return null;
        }
        var instantiation = new Instantiation(owner, data);
        _instantiating.Add(instantiation);
        GameObject clone;
        try
        {
            clone = UnityEngine.Object.Instantiate(prefab, position, rotation);
        }
        finally
        {
            _instantiating.Remove(instantiation);
        }
        var info = new PhotonMessageInfo(owner, Time.time, clone.GetComponent<PhotonView>());
        PhotonMessages.SendOnPhotonInstantiate(clone, info);
        return clone;
    }

    /// <summary>Empties the room: properties, remote players, event cache, prefabs, event receivers and view numbering.</summary>
    internal static void Reset()
    {
        room.CustomProperties.Clear();
        _localPlayer.CustomProperties.Clear();
        _remotePlayers.Clear();
        _lastViewNumber.Clear();
        _instantiating.Clear();
        roomEventCache.Clear();
        PrefabCache.Clear();
        OnEventCall = null;
        sendRate = DefaultSendRate;
        isMasterClient = true;
    }
    #endregion
}
