using UnityEngine;

namespace Audio.VoiceEventHandlers
{
    /// <summary>
    /// Voices the "damage taken" line, while handling is on (it is from the start).
    /// </summary>
    public class DamageTakenVoiceHandler : IVoiceHandler
    {
        private const string VOICE_LINE = "Voice/DamageTaken";

        private bool _handling = true;

        public void HandleEvent()
        {
            if (_handling)
            {
                AudioDispatcher.PlayClipAtPosition(Resources.Load<AudioClip>(VOICE_LINE), BattleCamera.Instance.transform.position);
            }
        }

        public void StartHandling()
        {
            _handling = true;
        }

        public void StopHandling()
        {
            _handling = false;
        }
    }
}
