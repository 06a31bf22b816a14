using UnityEngine;

/// <summary>
/// The fortune wheel's page.
/// </summary>
public class FortunePage : MonoBehaviour
{
    /// <summary>
    /// The wheel stands still or turns.
    /// </summary>
    public enum RoulettState
    {
        NonActive,
        Rotate
    }
}
