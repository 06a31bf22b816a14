/*
 * Serializable enum of editor windows, choice, analytics and notifications, fixed at 0 to 2.
 */
using UnityEngine;
using System;

namespace DTDEditor {
    [Serializable]
    public enum DTDEditorWindow {
     
        Choise = 0,
        Analytics = 1,
        Notifications = 2

    }
}
