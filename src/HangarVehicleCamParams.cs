using UnityEngine;

/// <summary>
/// Marks the part of a hangar model that the hangar camera takes its placement from.
/// </summary>
public class HangarVehicleCamParams : MonoBehaviour
{
}
