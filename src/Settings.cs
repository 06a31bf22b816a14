/// <summary>
/// The player's settings.
/// </summary>
public static class Settings
{
    /// <summary>Sound volume, 0 to 1.</summary>
    public static float SoundVolume = 1f;
}
