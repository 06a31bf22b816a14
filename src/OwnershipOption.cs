/// <summary>
/// Options defining how the controller is set for a PhotonView and if it changes when a player enters or leaves a room.
/// </summary>
public enum OwnershipOption
{
    /// <summary>Ownership is fixed. The creator/instantiator stays owner. This PhotonView cannot be transfered.</summary>
    Fixed,

    /// <summary>Ownership can be transfered to another player and it will stay that player's, no matter what happens.</summary>
    Takeover,

    /// <summary>The ownership of this photonView has to be requested from the current owner.</summary>
    Request
}
