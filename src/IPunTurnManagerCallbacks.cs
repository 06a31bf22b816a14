/// <summary>
/// Callbacks for a turn manager: turn begin, completion and time-out by turn number, plus each
/// player's move and finish with the move object.
/// </summary>
public interface IPunTurnManagerCallbacks
{
	void OnTurnBegins(int turn);

	void OnTurnCompleted(int turn);

	void OnPlayerMove(PhotonPlayer player, int turn, object move);

	void OnPlayerFinished(PhotonPlayer player, int turn, object move);

	void OnTurnTimeEnds(int turn);
}
