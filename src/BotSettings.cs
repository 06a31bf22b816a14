using UnityEngine;

/// <summary>
/// Settings of the bots' AI, from the BotSettings asset.
/// </summary>
public class BotSettings : ScriptableObject
{
    public static BotSettings Instance => Resources.Load<BotSettings>("BotSettings");

    /// <summary>Squared distance to a waypoint at which a bot counts as there.</summary>
    public float clearWaypointSqrDistance;
}
