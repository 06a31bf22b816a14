/// <summary>
/// A ring of the last values with their sum.
/// </summary>
public interface IMemoryArray<T, TSum>
{
    void AddNew(T newElement);
    TSum GetSumm();
    T GetOldestElement();
}
