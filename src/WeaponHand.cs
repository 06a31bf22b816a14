public enum WeaponHand
{
    /// <summary>
    /// None is 0; Head, Left and Right are 1 to 3.
    /// </summary>
    None,
    Head,
    Left,
    Right
}
