namespace Disconnect
{
    /// <summary>
    /// The game's currencies.
    /// </summary>
    public enum CurrencyType
    {
        Silver,
        Gold
    }
}
