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
    /// A position below -0.5 is nothing to do; up to 1.5 it is taken at once (the page is not shown);
    /// from 1.5 it is the position plus 2, scrolled to smoothly while the page is shown. Gives -1 once
    /// it is there.
    /// </summary>
    public static float ScrollPanel(tk2dUIScrollableArea area, float position)
    {
        if (position < -0.5f)
        {
            return position;
        }
        if (position < 1.5f)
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
