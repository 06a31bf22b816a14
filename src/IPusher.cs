/// <summary>
/// Contract for scheduling local notifications and removing old ones.
/// </summary>
public interface IPusher
{
    void SchedulingLocalNotifications();
    void RemovingOldNotifications();
}
