/// <summary>
/// The page a toggle shows.
/// </summary>
public interface ITogglablePageController
{
}
