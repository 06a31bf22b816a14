/// <summary>
/// A request to show or hide the interface's element of a type, and who asks.
/// </summary>
public class ChangeElementStateRequestInfo
{
    public ChangeElementStateRequestInfo(object sender, System.Type elementType, bool state)
    {
        Sender = sender;
        ElementType = elementType;
        State = state;
    }

    public object Sender { get; private set; }

    public System.Type ElementType { get; private set; }

    /// <summary>
    /// True to show.
    /// </summary>
    public bool State { get; private set; }
}
