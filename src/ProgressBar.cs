using UnityEngine;

/// <summary>
/// A bar filled by its fraction: the fill is scaled along x.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    [SerializeField] private Transform fill;

    [SerializeField] private float percentage;

    /// <summary>
    /// 0 to 1.
    /// </summary>
    public float Percentage
    {
        get { return percentage; }
        set
        {
            percentage = Mathf.Clamp01(value);
            fill.localScale = new Vector3(percentage, 1f, 1f);
        }
    }
}
