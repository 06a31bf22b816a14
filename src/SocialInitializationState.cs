/// <summary>
/// Outcome carried by ISocialService.InitializationFinished, with Success at 0 and Error at 1.
/// </summary>
public enum SocialInitializationState
{
    Success,
    Error,
}
