/// <summary>
/// Achievements of the social services.
/// </summary>
public class AchievementsIds
{
    public enum Id
    {
    }
}

/// <summary>
/// A group of the game in a social network.
/// </summary>
public class SocialNetworkGroup
{
}

namespace Tanks.Models
{
    /// <summary>
    /// The player as a social service knows them.
    /// </summary>
    public class Player
    {
    }
}
