// Stand-in for PhotonView (Photon PUN 1.x, not served by any registry): the network identity of a
// GameObject in the offline room (view id, owner, instantiation data) and its RPCs, which run the
// [PunRPC] methods of the GameObject's scripts in this process.
using System;
using UnityEngine;

public class PhotonView : UnityEngine.MonoBehaviour
{
    private int _viewId;
    private PhotonPlayer _owner;
    private object[] _instantiationData;

    /// <summary>
    /// A view created while PhotonNetwork.Instantiate clones its prefab belongs to that instantiation:
    /// it gets its view id, owner and data here, before any script of the clone wakes. Any other view
    /// is a scene view (no owner, view id as set).
    /// </summary>
    public PhotonView()
    {
        PhotonNetwork.AdoptIntoInstantiation(this);
    }

    /// <summary>The view's number in the room: the owner's actor number * 1000 + n for instantiated views.</summary>
    public int viewID
    {
        get => _viewId;
        set => _viewId = value;
    }

    /// <summary>The player who instantiated the object; null for a scene view.</summary>
    public PhotonPlayer owner => _owner;

    /// <summary>True when this client controls the view: the local player owns it, or it is a scene view and this client is the master.</summary>
    public bool isMine => _owner == null ? PhotonNetwork.isMasterClient : _owner.ID == PhotonNetwork.player.ID;

    /// <summary>The data given to PhotonNetwork.Instantiate; null for a scene view.</summary>
    public object[] instantiationData => _instantiationData;

    internal void Adopt(int viewId, PhotonPlayer viewOwner, object[] data)
    {
        _viewId = viewId;
        _owner = viewOwner;
        _instantiationData = data;
    }

    /// <summary>
    /// Calls the [PunRPC] method of that name on this GameObject's scripts, on the targets' clients.
    /// This client is the room's only one and its master, so every target but Others and
    /// OthersBuffered runs the method here, at once; Others reach nobody.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered)
        {
            return;
        }
        var info = new PhotonMessageInfo(PhotonNetwork.player, Time.time, this);
        PhotonMessages.ExecuteRpc(this, methodName, parameters ?? Array.Empty<object>(), info);
    }
}
