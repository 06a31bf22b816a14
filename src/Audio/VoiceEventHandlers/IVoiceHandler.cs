/*
 * Contract for a voice event handler that can be started, stopped and asked to handle an event.
 */
namespace Audio.VoiceEventHandlers
{
    public interface IVoiceHandler
    {
        void HandleEvent();
        void StartHandling();
        void StopHandling();
    }
}
