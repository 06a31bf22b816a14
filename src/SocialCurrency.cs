/// <summary>
/// Enum of currencies returned by ISocialService.Currency.
/// </summary>
public enum SocialCurrency
{
    Mailik,
    Ok,
    Vote,
    Dollar,
}
