/// <summary>
/// Defines which values of the Transform component get serialized by a PhotonTransformView. Used in the PhotonView's dropdown.
/// </summary>
public enum OnSerializeTransform
{
    /// <summary>Only position gets serialized.</summary>
    OnlyPosition,

    /// <summary>Only rotation gets serialized.</summary>
    OnlyRotation,

    /// <summary>Only scale gets serialized.</summary>
    OnlyScale,

    /// <summary>Synchronizes position and rotation.</summary>
    PositionAndRotation,

    /// <summary>Synchronizes position, rotation and scale fully.</summary>
    All
}
