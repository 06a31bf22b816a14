using UnityEngine;

/// <summary>
/// The hangar's GUI: its size and the scrolling of its panels.
/// </summary>
public static class GUIController
{
    /// <summary>
    /// Scroll positions per second of a panel scrolling to an item.
    /// </summary>
    private const float SCROLL_SPEED = 2f;

    /// <summary>
    /// Half the GUI camera's width, in GUI units.
    /// </summary>
    public static float halfScreenWidth = 480f;

    /// <summary>
    /// Scrolls a panel toward a position, one frame's step, and gives what to pass on the next frame.
    /// A position below 0 is nothing to do; 0 to 1 is taken at once (the page is not shown); 2 to 3 is
    /// the position plus 2, scrolled to smoothly while the page is shown. Gives -1 once it is there.
    /// </summary>
    public static float ScrollPanel(tk2dUIScrollableArea area, float position)
    {
        if (position < 0f)
        {
            return position;
        }
        if (position < 2f)
        {
            area.Value = position;
            return -1f;
        }
        float target = Mathf.Clamp01(position - 2f);
        float step = SCROLL_SPEED * Time.deltaTime;
        area.Value += Mathf.Clamp(target - area.Value, -step, step);
        return Mathf.Approximately(area.Value, target) ? -1f : position;
    }
}
