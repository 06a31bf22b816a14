using UnityEngine;

/// <summary>
/// A wheel of a vehicle.
/// </summary>
public class Wheel : MonoBehaviour
{
}

/// <summary>
/// A wheel that changes over the time the vehicle spends off the ground, by its curve.
/// </summary>
public class SmartWheelIT : Wheel
{
    public AnimationCurve mutationOverTimeWithoutGroun;
}
