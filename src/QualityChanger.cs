/*
 * UI buttons call the public methods to step the quality level up or down within a serialized
 * min–max range, or to toggle scene fog. Each change redraws a label with the name of the current
 * level and sets the fog button to its on or off colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualityChanger : MonoBehaviour
{
    [SerializeField] private int _minQualityLevel;
    [SerializeField] private int _maxQualityLevel;
    [SerializeField] private Text _currentQualityLevelText;
    [SerializeField] private Button _fogButtoon;
    [SerializeField] private Color _fogButtoonOnColor;
    [SerializeField] private Color _fogButtoonOffColor;
    private bool _isFogEnable;

    private void Awake()
    {
        _isFogEnable = RenderSettings.fog;
        // A shift of zero only clamps the level into range: a game that starts at level 5 with max
        // 3 drops to 3.
        ShiftCualityLevel(0);
        QualityManager.SetQualityLevel(QualityManager.CurrentQualityLevel);
        RedrawUI();
    }

    public void UpQualityValue()
    {
        ShiftCualityLevel(1);
    }
    
    public void DownQualityValue()
    {
        ShiftCualityLevel(-1);
    }

    public void ChangeFogEnableState()
    {
        _isFogEnable = !_isFogEnable;
        RenderSettings.fog = _isFogEnable;
        RedrawUI();
    }

    private void ShiftCualityLevel(int shiftValue)
    {
        var index = QualitySettings.GetQualityLevel() + shiftValue;
        // Clamping turns presses past either end into no-ops: at max 3, an Up press computes 4 and
        // stays at 3.
        index = Mathf.Clamp(index, _minQualityLevel, _maxQualityLevel);
        QualitySettings.SetQualityLevel(index);
        RedrawUI();
    }

    private void RedrawUI()
    {
        _currentQualityLevelText.text = QualitySettings.names[QualitySettings.GetQualityLevel()];
        _fogButtoon.image.color = _isFogEnable ? _fogButtoonOnColor : _fogButtoonOffColor;
    }
}
