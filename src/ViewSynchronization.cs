/// <summary>
/// Options for networking communication / update rates of PhotonView.
/// </summary>
public enum ViewSynchronization
{
    /// <summary>Off is available as a settings for observed components, when no updates are needed.</summary>
    Off,

    /// <summary>Sends data reliably, delta compressed.</summary>
    ReliableDeltaCompressed,

    /// <summary>Sends data unreliably.</summary>
    Unreliable,

    /// <summary>Sends data unreliably, only when it changed.</summary>
    UnreliableOnChange,
}
