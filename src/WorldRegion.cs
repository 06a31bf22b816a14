/// <summary>
/// The Photon cloud regions.
/// </summary>
public enum WorldRegion
{
    /// <summary>
    /// Debug is -1, below the regions numbered from 0 up.
    /// </summary>
    Debug = -1,

    Europe = 0,

    Asia = 1,
};
