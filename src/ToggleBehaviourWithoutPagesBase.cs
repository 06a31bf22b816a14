using System;
using System.Collections.Generic;

/// <summary>
/// Keeps which toggle of a group is on, by an index or an enum of the toggles, and the toggles that
/// were on before; a change of the group is passed on to its handler.
/// </summary>
public class ToggleBehaviourWithoutPagesBase<T> : IToggleBehaviourWithoutPages<T> where T : struct
{
    private readonly Action<tk2dUIToggleButtonGroup> onChanged;

    private Action onChangeOnce;

    public ToggleBehaviourWithoutPagesBase(tk2dUIToggleButtonGroup toggleButtonGroup, Action<tk2dUIToggleButtonGroup> onChanged)
    {
        ToggleButtonGroup = toggleButtonGroup;
        this.onChanged = onChanged;
        PreviousToggles = new Stack<T>();
        ToggleButtonGroup.OnChange += OnChanged;
    }

    public tk2dUIToggleButtonGroup ToggleButtonGroup { get; private set; }

    public T CurrentToggle { get; private set; }

    public Stack<T> PreviousToggles { get; private set; }

    /// <summary>
    /// Turns the toggle on; the change is told even when it was on already if riseEventWithTheSameIndex.
    /// onChange is called once, after this change.
    /// </summary>
    public void SetCurrentToggleId(T tab, bool riseEventWithTheSameIndex = false, Action onChange = null)
    {
        int index = Convert.ToInt32(tab);
        if (index == ToggleButtonGroup.SelectedIndex && !riseEventWithTheSameIndex)
        {
            return;
        }
        onChangeOnce = onChange;
        if (index == ToggleButtonGroup.SelectedIndex)
        {
            OnChanged(ToggleButtonGroup);
        }
        else
        {
            ToggleButtonGroup.SelectedIndex = index;
        }
    }

    public void OnChanged(tk2dUIToggleButtonGroup buttonGroup)
    {
        PreviousToggles.Push(CurrentToggle);
        CurrentToggle = typeof(T).IsEnum
            ? (T)Enum.ToObject(typeof(T), buttonGroup.SelectedIndex)
            : (T)Convert.ChangeType(buttonGroup.SelectedIndex, typeof(T));
        onChanged?.Invoke(buttonGroup);
        Action onChange = onChangeOnce;
        onChangeOnce = null;
        onChange?.Invoke();
    }

    public bool ContainsIndex(int index)
    {
        return index >= 0 && index < ToggleButtonGroup.ToggleBtns.Length;
    }
}
