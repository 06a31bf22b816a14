using UnityEngine;

/// <summary>
/// A module of the battle's interface. Its wrapper holds what it shows; the module starts hidden and
/// is shown or hidden as a handler of the battle's events. The module itself stays active, so its
/// scripts run while hidden.
/// </summary>
public abstract class InterfaceModuleBase : MonoBehaviour
{
    [SerializeField]
    protected GameObject wrapper;

    protected virtual void Awake()
    {
        SetActive(false);
    }

    protected virtual void OnDestroy()
    {
    }

    public void Show(EventId id, EventInfo info)
    {
        SetActive(true);
    }

    public void Hide(EventId id, EventInfo info)
    {
        SetActive(false);
    }

    public void SetActive(bool isActive)
    {
        wrapper.SetActive(isActive);
    }
}
