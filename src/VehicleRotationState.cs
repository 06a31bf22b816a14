/// <summary>
/// Enum of vehicle rotation states: none, idle, turning left or right.
/// </summary>
public enum VehicleRotationState
{
    None,
    Idle,
    Left,
    Right
}
