using UnityEngine;

namespace Common.Optimizations
{
    /// <summary>
    /// Lets something happen at most once per interval: the first permission is granted at once,
    /// each grant starts the next interval.
    /// </summary>
    public class RepeatingOptimizer
    {
        private readonly float _interval;
        private readonly bool _unscaledTime;
        private float _nextTime;

        public RepeatingOptimizer(float interval, bool unscaledTime)
        {
            _interval = interval;
            _unscaledTime = unscaledTime;
            _nextTime = Now;
        }

        private float Now => _unscaledTime ? Time.unscaledTime : Time.time;

        public bool AskPermission()
        {
            if (Now < _nextTime)
            {
                return false;
            }
            _nextTime = Now + _interval;
            return true;
        }

        /// <summary>The next permission comes after firstDelay seconds (at once when negative).</summary>
        public void Reset(float firstDelay, bool unscaledTime)
        {
            _nextTime = (unscaledTime ? Time.unscaledTime : Time.time) + firstDelay;
        }
    }

    /// <summary>
    /// A timeout on unscaled time.
    /// </summary>
    public class UnscaledTimer
    {
        private readonly float _duration;
        private float _startTime;

        public UnscaledTimer(float duration)
        {
            _duration = duration;
        }

        public void Start()
        {
            _startTime = Time.unscaledTime;
        }

        public bool IsTimeElapsed()
        {
            return Time.unscaledTime - _startTime >= _duration;
        }
    }
}
