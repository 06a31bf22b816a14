/// <summary>
/// An enum with one value, Main, which is also its zero default.
/// </summary>
public enum WeaponIndex
{
    Main
}
