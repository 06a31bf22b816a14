using UnityEngine;

/// <summary>
/// Shows the high- or the low-quality variant of a model by the graphics quality level.
/// </summary>
public class QualityCutter2 : MonoBehaviour
{
    [SerializeField] private GameObject[] _highQualityObjects;
    [SerializeField] private GameObject[] _lowQualityObjects;
    [Tooltip("The lowest quality level that shows the high-quality variant")]
    [SerializeField] private int _minLevelForHighQuality = 2;

    public void CheckAndRepaintAll()
    {
        bool high = QualitySettings.GetQualityLevel() >= _minLevelForHighQuality;
        foreach (var highQualityObject in _highQualityObjects)
        {
            highQualityObject.SetActive(high);
        }
        foreach (var lowQualityObject in _lowQualityObjects)
        {
            lowQualityObject.SetActive(!high);
        }
    }
}
