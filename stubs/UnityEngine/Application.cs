// Stand-in for UnityEngine.Application and RuntimePlatform (Unity engine): the platform this process
// runs on and the game's version (its assembly's).
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer,
        OSXPlayer,
        LinuxPlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static string version => typeof(Application).Assembly.GetName().Version.ToString();
    }
}
