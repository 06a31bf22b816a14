/// <summary>
/// The hangar's pages: one is shown at a time; a change of page is told to all with the page closed
/// and the page opened.
/// </summary>
public static class GUIPager
{
    public static string ActivePageName { get; private set; }

    public static void SetActivePage(string pageName)
    {
        string closedPageName = ActivePageName;
        ActivePageName = pageName;
        Dispatcher.Send(EventId.PageChanged, new EventInfo_U(closedPageName, pageName));
    }
}
