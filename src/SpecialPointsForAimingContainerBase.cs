using UnityEngine;

/// <summary>
/// The points of a vehicle that enemies aim at.
/// </summary>
public abstract class SpecialPointsForAimingContainerBase : MonoBehaviour
{
}
