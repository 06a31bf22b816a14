using UnityEngine;

/// <summary>
/// The hangar scene's controller: its sounds, and the hangar's start told to all once it has started.
/// </summary>
public class HangarController : MonoBehaviour
{
    public static HangarController Instance { get; private set; }

    public AudioClip tankSelectSound;

    public bool IsInitialized { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        IsInitialized = true;
        Dispatcher.Send(EventId.AfterHangarInit, new EventInfo_SimpleEvent());
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
