/// <summary>
/// Enum of interface variants with explicit values 0, 7 and 10, so the values between them are
/// unnamed.
/// </summary>
public enum Interface
{
    IronTanks = 0,
    Armada = 7,
    WarfareRobots = 10,
}
