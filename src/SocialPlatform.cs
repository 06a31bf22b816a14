/// <summary>
/// Enum of social platforms returned by ISocialService.Platform, with Undefined as the zero
/// default.
/// </summary>
public enum SocialPlatform
{
    Undefined,
    Facebook,
    Vkontakte,
    Odnoklassniki,
    Mail
}
