// Stand-in for UnityEngine.Time (Unity engine): the frame driver (EngineHost) advances it by a fixed step per frame.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds since the host started the scene, at the start of this frame.</summary>
        public static float time { get; internal set; }

        /// <summary>The last frame's length; inside FixedUpdate it is fixedDeltaTime, as in Unity.</summary>
        public static float deltaTime { get; internal set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float smoothDeltaTime => deltaTime;

        /// <summary>Nothing scales time here, so it is the same as time.</summary>
        public static float unscaledTime => time;
    }
}
