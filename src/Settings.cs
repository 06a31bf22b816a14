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
    public static GraphicsLevel GraphicsLevel = GraphicsLevel.mediumQuality;
}
