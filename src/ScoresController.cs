using UnityEngine;

/// <summary>
/// The hangar's scores display. It shows or hides itself when a ChangeElementStateRequest names its type.
/// </summary>
public class ScoresController : MonoBehaviour
{
    private void Awake()
    {
        Dispatcher.Subscribe(EventId.ChangeElementStateRequest, OnChangeElementStateRequest);
    }

    private void OnDestroy()
    {
        Dispatcher.Unsubscribe(EventId.ChangeElementStateRequest, OnChangeElementStateRequest);
    }

    private void OnChangeElementStateRequest(EventId id, EventInfo info)
    {
        var request = (ChangeElementStateRequestInfo)((EventInfo_U)info)[0];
        if (request.ElementType == GetType())
        {
            gameObject.SetActive(request.State);
        }
    }
}
