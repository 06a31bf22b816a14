/// <summary>
/// Contract for a tween that plays, stops, initialises and resets to its initial state.
/// </summary>
public interface Tween
{
	void Play ();

	void Stop ();

	void OnInit();

	void OnSetToInitialState();
}
