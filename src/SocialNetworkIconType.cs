/// <summary>
/// Enum of places a social network icon appears: a button or a link panel.
/// </summary>
public enum SocialNetworkIconType
{
    socialButton,
    linkPanel
}
