using UnityEngine;

/// <summary>
/// Shows the localized text of its key on the label beside it, with a parameter put in its "{0}".
/// </summary>
public class LabelLocalizationAgent : MonoBehaviour
{
    [SerializeField] private string key;

    [SerializeField] private string parameter = string.Empty;

    public string Parameter
    {
        get { return parameter; }
        set
        {
            parameter = value;
            GetComponent<tk2dTextMesh>().text = string.Format(Localizer.GetText(key), parameter);
        }
    }
}
