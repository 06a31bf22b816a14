/// <summary>
/// A bar that shows how far something has got, such as locking on a target.
/// </summary>
public interface IProgressBar
{
}
