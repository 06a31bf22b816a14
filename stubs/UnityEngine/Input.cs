// Stand-in for UnityEngine.Input (Unity engine): the axes and buttons the host feeds, as a player's
// keyboard, mouse or joystick would. Unset axes read 0 and unset buttons read up.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static readonly HashSet<string> _buttons = new HashSet<string>();

        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetButton(string buttonName) => _buttons.Contains(buttonName);

        /// <summary>Host: the axis's value from now on, -1..1 (or the mouse's movement this frame).</summary>
        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;

        /// <summary>Host: the button is held or released.</summary>
        public static void SetButton(string buttonName, bool held)
        {
            if (held)
            {
                _buttons.Add(buttonName);
            }
            else
            {
                _buttons.Remove(buttonName);
            }
        }

        internal static void Clear()
        {
            _axes.Clear();
            _buttons.Clear();
        }
    }
}
