// Stand-in for UnityEngine.ParticleSystem (Unity engine): a plain holder that records whether it plays;
// no particles are simulated. Play and Stop reach the systems below it too, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>The main settings; setting through it changes this system, as in Unity.</summary>
        public MainModule main => new MainModule(this);

        private float _startSize = 1f;

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public float startSize
            {
                get => _system._startSize;
                set => _system._startSize = value;
            }
        }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.isPlaying = true;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.isPlaying = false;
            }
        }

        private IEnumerable<ParticleSystem> Systems(bool withChildren) =>
            withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
