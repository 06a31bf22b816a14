/// <summary>
/// Shell kinds of the vehicles' weapons.
/// </summary>
public class GunShellInfo
{
    public enum ShellType
    {
        None,
        Radius,
        Drone
    }
}
