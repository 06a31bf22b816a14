using UnityEngine;

/// <summary>
/// A wheel of a vehicle.
/// </summary>
public class Wheel : MonoBehaviour
{
}
