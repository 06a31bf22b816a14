using UnityEngine;

/// <summary>
/// The hangar's scores display.
/// </summary>
public class ScoresController : MonoBehaviour
{
}
