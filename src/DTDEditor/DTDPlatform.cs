/*
 * Serializable enum of target platforms with fixed values 0 to 5.
 */
using System;
namespace DTDEditor {
    [Serializable]
    public enum DTDPlatform {
     
        Android = 0,
        iOS = 1,
        MacOS = 2,
        Windows = 3,
        WebGL = 4,
        WinStore = 5

    }
}
