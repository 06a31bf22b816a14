/// <summary>
/// Enum of Tapjoy event outcomes such as bought, canceled, completed or failed.
/// </summary>
public enum TapjoyEvents
{
	NotEnoughMoney,
	Bought,
	Success,
	Canceled,
	Accepted,
	FreeVehicle,
	GotViaMoimirInvitation,
	GotViaFacebookInvitation,
	LeftBattleManually,
	LeftBattleDisconnected,
	Completed,
	Failed
}
