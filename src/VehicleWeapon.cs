using UnityEngine;

/// <summary>
/// A vehicle's weapon of one shell type: each shot heats it and starts its reload; it cools down
/// with time and fires again once reloaded and not overheated.
/// </summary>
public class VehicleWeapon
{
    private readonly float _heatingPerShot;
    private readonly float _coolingPerSecond;
    private float _lastShotTime = float.NegativeInfinity;

    public VehicleWeapon(float heatingPerShot, float coolingPerSecond, float reloadingTimeSeconds)
    {
        _heatingPerShot = heatingPerShot;
        _coolingPerSecond = coolingPerSecond;
        ReloadingTimeSeconds = reloadingTimeSeconds;
    }

    public float ReloadingTimeSeconds { get; private set; }

    /// <summary>0 when cold, 1 when overheated.</summary>
    public float HeatingProgress { get; private set; }

    public bool IsReady => HeatingProgress < 1f && Time.time - _lastShotTime >= ReloadingTimeSeconds;

    public void RegisterShot()
    {
        _lastShotTime = Time.time;
        HeatingProgress = Mathf.Min(1f, HeatingProgress + _heatingPerShot);
    }

    public void Cool(float deltaTime)
    {
        HeatingProgress = Mathf.Max(0f, HeatingProgress - _coolingPerSecond * deltaTime);
    }
}
