/*
 * Contract for a toggle button group over struct tab ids: it tracks the current tab and a stack of
 * previous ones, sets the current tab with an optional same-index re-raise and change callback,
 * and checks whether an index exists.
 */
using System;
using System.Collections.Generic;

public interface IToggleBehaviourWithoutPages<T> where T : struct
{
    tk2dUIToggleButtonGroup ToggleButtonGroup { get; }
    T CurrentToggle { get; }
    Stack<T> PreviousToggles { get; }
    void SetCurrentToggleId(T tab, bool riseEventWithTheSameIndex = false, Action onChange = null);
    void OnChanged(tk2dUIToggleButtonGroup buttonGroup);
    bool ContainsIndex(int index);
}
