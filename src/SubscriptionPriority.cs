/// <summary>
/// Named priorities for Dispatcher.Subscribe; handlers of higher priority are called first.
/// </summary>
public static class SubscriptionPriority
{
    public const int Default = 0;
}
