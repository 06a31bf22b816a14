/// <summary>
/// The graphics levels the player can choose.
/// </summary>
public enum GraphicsLevel
{
    lowQuality,
    mediumQuality,
    highQuality
}

/// <summary>
/// The player's settings.
/// </summary>
public static class Settings
{
    /// <summary>Sound volume, 0 to 1.</summary>
    public static float SoundVolume = 1f;

    public static GraphicsLevel GraphicsLevel = GraphicsLevel.mediumQuality;
}
