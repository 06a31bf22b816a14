/// <summary>
/// Contract for a queued page notified before activation and once activated.
/// </summary>
public interface IQueueablePage
{
    void BeforeActivation();
    void Activated();
}
