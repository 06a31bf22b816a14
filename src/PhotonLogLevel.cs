/// <summary>
/// Available log levels for PUN's debugging. Set PhotonNetwork.logLevel to any of these.
/// </summary>
public enum PhotonLogLevel
{
    /// <summary>
    /// ErrorsOnly is 0, the default; Informational is 1 and Full is 2.
    /// </summary>
    ErrorsOnly,
    Informational,
    Full,
};
