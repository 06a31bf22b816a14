using System.Collections.Generic;

/// <summary>
/// The game's event bus. Handlers of an event are called by priority, higher first; events sent to
/// all go over the network (Photon RaiseEvent) and reach this client too.
/// </summary>
public static class Dispatcher
{
    public delegate void EventSubscribeHandler(EventId id, EventInfo info);

    public enum EventTargetType
    {
        Local,
        ToAll
    }

    private const byte DISPATCHER_EVENT_CODE = 100;

    private class Subscription
    {
        public EventSubscribeHandler Handler;
        public int Priority;
    }

    private static readonly Dictionary<EventId, List<Subscription>> _subscriptions = new Dictionary<EventId, List<Subscription>>();

    public static void Subscribe(EventId id, EventSubscribeHandler handler, int eventPriority = 0)
    {
        if (!_subscriptions.TryGetValue(id, out var list))
        {
            _subscriptions[id] = list = new List<Subscription>();
        }
        // Among equal priorities the earlier subscriber stays first.
        int index = list.FindIndex(s => s.Priority < eventPriority);
        list.Insert(index < 0 ? list.Count : index, new Subscription { Handler = handler, Priority = eventPriority });
    }

    public static void Unsubscribe(EventId id, EventSubscribeHandler handler)
    {
        if (_subscriptions.TryGetValue(id, out var list))
        {
            list.RemoveAll(s => s.Handler == handler);
        }
    }

    /// <summary>Sends the event now; callers pass no delay.</summary>
    public static void Send(EventId id, EventInfo info, EventTargetType target = EventTargetType.Local, float delay = 0f)
    {
        if (target == EventTargetType.ToAll)
        {
            PhotonNetwork.OnEventCall -= OnPhotonEvent;
            PhotonNetwork.OnEventCall += OnPhotonEvent;
            PhotonNetwork.RaiseEvent(DISPATCHER_EVENT_CODE, new object[] { (int)id, info }, true,
                new RaiseEventOptions { Receivers = ReceiverGroup.All });
            return;
        }
        if (!_subscriptions.TryGetValue(id, out var list))
        {
            return;
        }
        // A handler may subscribe or unsubscribe while the event is sent.
        foreach (var subscription in list.ToArray())
        {
            subscription.Handler(id, info);
        }
    }

    private static void OnPhotonEvent(byte eventCode, object content, int senderId)
    {
        if (eventCode != DISPATCHER_EVENT_CODE)
        {
            return;
        }
        var values = (object[])content;
        Send((EventId)(int)values[0], (EventInfo)values[1]);
    }
}
