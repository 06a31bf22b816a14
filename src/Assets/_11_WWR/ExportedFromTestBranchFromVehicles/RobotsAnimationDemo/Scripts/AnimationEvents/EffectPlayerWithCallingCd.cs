/*
 * Plays a particle effect only if at least MIN_PAUSE_BETWEEN_TWO_PLAY_CALLS seconds of game time
 * have passed since the last accepted play, and reports whether it played.
 */
using UnityEngine;

namespace Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.AnimationEvents
{
	public class EffectPlayerWithCallingCd : IEffectPlayerWithCallingCd
	{
		private const float MIN_PAUSE_BETWEEN_TWO_PLAY_CALLS = 0.20f;

		private readonly ParticleSystem _effectForPlaying;
		private float _lastPlayTime;

		public EffectPlayerWithCallingCd(ParticleSystem effectForPlaying)
		{
			// Starting from construction time also refuses plays during the first 0.2 s after
			// creation.
			_lastPlayTime = Time.time;
			_effectForPlaying = effectForPlaying;
		}

		public bool PlayStepEffect()
		{
			// Example: last play at 10.00, call at 10.15, gap 0.15 < 0.20, so false and the
			// timestamp is kept.
			if (Time.time - _lastPlayTime < MIN_PAUSE_BETWEEN_TWO_PLAY_CALLS)
			{
				return false;
			}
			_effectForPlaying.Play();
			_lastPlayTime = Time.time;

			return true;
		}
	}
}
