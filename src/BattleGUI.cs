using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's interface: its fire buttons by shell type.
/// </summary>
public class BattleGUI : MonoBehaviour
{
    public static BattleGUI Instance { get; private set; }

    public static Dictionary<GunShellInfo.ShellType, FireButton> FireButtons = new Dictionary<GunShellInfo.ShellType, FireButton>();

    private void Awake()
    {
        Instance = this;
        FireButtons.Clear();
        foreach (var button in GetComponentsInChildren<FireButton>(true))
        {
            FireButtons[button.shellType] = button;
        }
    }
}

/// <summary>
/// A fire button; after a shot it shows the weapon's reload.
/// </summary>
public class FireButton : MonoBehaviour
{
    public GunShellInfo.ShellType shellType;

    private float _reloadStartTime = float.NegativeInfinity;

    /// <summary>0 right after a shot, 1 once the main vehicle's weapon has reloaded.</summary>
    public float ReloadProgress
    {
        get
        {
            float reloadTime = BattleController.MyVehicle.weapons[shellType].ReloadingTimeSeconds;
            return reloadTime <= 0f ? 1f : Mathf.Clamp01((Time.time - _reloadStartTime) / reloadTime);
        }
    }

    public void SimulateReloading()
    {
        _reloadStartTime = Time.time;
    }
}
