// Stand-in for UnityEngine.AudioClip (Unity engine): a named sound of a given length, with no samples;
// nothing is heard. The host makes one with Create, as Unity code does.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }

        /// <summary>Seconds.</summary>
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Stand-in for UnityEngine.AudioSource (Unity engine): plays a clip where it stands. Nothing is
    /// heard; what it plays, how loud and whether it plays can be read back.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
