/// <summary>
/// Enum of social actions: bookmarked, joined, shared, invited and activated.
/// </summary>
public enum SocialAction
{
    bookmarked,
    joined,
    shared,
    invited,
    activated
}
