/// <summary>
/// Used to define the type of custom properties.
/// </summary>
[System.Flags]
public enum PropertyTypeFlag : byte
{
    /// <summary>No properties.</summary>
    None = 0x0,
    /// <summary>Room properties.</summary>
    Game = 0x1,
    /// <summary>Player properties.</summary>
    Actor = 0x2,
    /// <summary>Both caches/types of properties.</summary>
    GameAndActor = Game | Actor
}
