using UnityEngine;

/// <summary>
/// A button that can be pressed only while activated; a locked item's button is not.
/// </summary>
public class ActivatedUpDownButton : MonoBehaviour
{
    [SerializeField] private bool activated = true;

    public bool Activated
    {
        get { return activated; }
        set
        {
            activated = value;
            var uiItem = GetComponent<tk2dUIItem>();
            if (uiItem)
            {
                uiItem.enabled = activated;
            }
        }
    }
}
