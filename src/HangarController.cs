using UnityEngine;

/// <summary>
/// The hangar scene's controller: its sounds, the hangar's start told to all once it has started, and
/// the timer's tick sent once a second from then on.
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
        InvokeRepeating("SendTimerTick", 1f, 1f);
        Dispatcher.Send(EventId.AfterHangarInit, new EventInfo_SimpleEvent());
    }

    private void SendTimerTick()
    {
        Dispatcher.Send(EventId.TimerTick, new EventInfo_SimpleEvent());
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
