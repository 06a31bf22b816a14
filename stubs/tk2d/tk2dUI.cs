// Stand-in for 2D Toolkit's UI (tk2dUIItem, tk2dUIMask, tk2dUIScrollableArea, tk2dUIToggleButton,
// tk2dUIToggleButtonGroup): no input is read and nothing is drawn. The host presses an item with
// Click, which sends its message to the target as tk2d does; a toggle group keeps one of its buttons
// on and tells of a change; the scroll position and content length can be read back.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    /// <summary>The object whose scripts get the click message, with this item as its argument.</summary>
    public GameObject sendMessageTarget;

    public string SendMessageOnClickMethodName = "OnClick";

    /// <summary>The host's press of the item.</summary>
    public void Click()
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
        {
            PlayerLoop.SendToObject(sendMessageTarget, SendMessageOnClickMethodName, this);
        }
    }
}

public class tk2dUIMask : MonoBehaviour
{
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    [SerializeField] private float _contentLength;
    [SerializeField] private float _value;

    /// <summary>The length of the content along the scroll axis, in GUI units.</summary>
    public float ContentLength
    {
        get { return _contentLength; }
        set { _contentLength = value; }
    }

    /// <summary>The scroll position, 0 at the start and 1 at the end.</summary>
    public float Value
    {
        get { return _value; }
        set { _value = Mathf.Clamp01(value); }
    }
}

public class tk2dUIToggleButton : MonoBehaviour
{
    [SerializeField] private bool _isOn;

    public bool IsOn
    {
        get { return _isOn; }
        set { _isOn = value; }
    }
}

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    [SerializeField] private tk2dUIToggleButton[] _toggleBtns = new tk2dUIToggleButton[0];
    [SerializeField] private int _selectedIndex = -1;

    /// <summary>Called after the selected button changed.</summary>
    public event Action<tk2dUIToggleButtonGroup> OnChange;

    public tk2dUIToggleButton[] ToggleBtns
    {
        get { return _toggleBtns; }
    }

    public int SelectedIndex
    {
        get { return _selectedIndex; }
        set
        {
            if (_selectedIndex == value)
            {
                return;
            }
            _selectedIndex = value;
            for (int i = 0; i < _toggleBtns.Length; i++)
            {
                _toggleBtns[i].IsOn = i == value;
            }
            OnChange?.Invoke(this);
        }
    }

    /// <summary>The button that is on; null while none is.</summary>
    public tk2dUIToggleButton SelectedToggleButton
    {
        get { return _selectedIndex >= 0 && _selectedIndex < _toggleBtns.Length ? _toggleBtns[_selectedIndex] : null; }
    }

    /// <summary>Takes a new set of buttons, none of them on.</summary>
    public void AddNewToggleButtons(tk2dUIToggleButton[] toggleBtns)
    {
        _toggleBtns = toggleBtns;
        _selectedIndex = -1;
        foreach (var toggleBtn in toggleBtns)
        {
            toggleBtn.IsOn = false;
        }
    }
}
