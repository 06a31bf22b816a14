// Stand-in for PhotonMessageInfo and the PunRPC attribute (Photon PUN 1.x, not served by any
// registry): what a receiver learns about a network message, and the mark of a method that may be
// called by RPC.
using System;

/// <summary>
/// Who sent a message (an RPC or an instantiation), when, and through which view.
/// </summary>
public struct PhotonMessageInfo
{
    internal PhotonMessageInfo(PhotonPlayer sender, double timestamp, PhotonView photonView)
    {
        this.sender = sender;
        this.timestamp = timestamp;
        this.photonView = photonView;
    }

    /// <summary>The player who sent the message.</summary>
    public PhotonPlayer sender { get; }

    /// <summary>When it was sent, in seconds of the room's clock (here the engine's Time.time).</summary>
    public double timestamp { get; }

    /// <summary>The view the message concerns.</summary>
    public PhotonView photonView { get; }
}

/// <summary>
/// Marks a method that PhotonView.RPC may call by name.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}
