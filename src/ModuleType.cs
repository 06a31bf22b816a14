/// <summary>
/// Enum of vehicle module types, with None as the zero value.
/// </summary>
public enum ModuleType
{
    None,
    Cannon,
    Reloader,
    Armor,
    Engine,
    Tracks
}
