/// <summary>
/// Defines which values of a RigidBody (2d or 3d) get serialized by a PhotonRigidbodyView component. Used in the PhotonView's dropdown.
/// </summary>
public enum OnSerializeRigidBody
{
    /// <summary>Only velocity gets serialized.</summary>
    OnlyVelocity,

    /// <summary>Only angularVelocity gets serialized.</summary>
    OnlyAngularVelocity,

    /// <summary>Synchronizes velocity and angularVelocity fully.</summary>
    All
}
