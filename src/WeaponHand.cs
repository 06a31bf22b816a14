public enum WeaponHand
{
    /// <summary>
    /// None is 0; Head, Left and Right are 1 to 3, Claw 4 (the values go over the network).
    /// </summary>
    None,
    Head,
    Left,
    Right,
    Claw
}
