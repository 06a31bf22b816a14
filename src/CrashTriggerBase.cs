using UnityEngine;

/// <summary>
/// Marks a breakable object: shells fly through its colliders.
/// </summary>
public class CrashTriggerBase : MonoBehaviour
{
}
