// Stand-in for UnityEngine.Input (Unity engine): the axes, buttons and keys the host feeds, as a
// player's keyboard, mouse or joystick would. Unset axes read 0 and unset buttons and keys read up.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        A,
        D,
        G,
        S,
        W,
        Alpha0,
        Alpha1,
        Alpha2
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static readonly HashSet<string> _buttons = new HashSet<string>();
        private static readonly Dictionary<KeyCode, int> _keysDownFrame = new Dictionary<KeyCode, int>();

        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetButton(string buttonName) => _buttons.Contains(buttonName);

        public static bool GetKey(KeyCode key) => _keysDownFrame.ContainsKey(key);

        /// <summary>True only in the frame after the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => _keysDownFrame.TryGetValue(key, out int frame) && frame == PlayerLoop.frameCount;

        /// <summary>Host: the key is pressed (it is down in the next frame) or released.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (!held)
            {
                _keysDownFrame.Remove(key);
            }
            else if (!_keysDownFrame.ContainsKey(key))
            {
                _keysDownFrame[key] = PlayerLoop.frameCount + 1;
            }
        }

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
            _keysDownFrame.Clear();
        }
    }
}
