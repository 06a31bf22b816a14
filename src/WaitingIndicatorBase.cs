using UnityEngine;

/// <summary>
/// What a purchasable item shows while its purchase is pending.
/// </summary>
public class WaitingIndicatorBase : MonoBehaviour
{
}
