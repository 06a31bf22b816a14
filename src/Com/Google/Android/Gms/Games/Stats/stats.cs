/*
 * Mirrors Google Play Games player statistics as C# interfaces: PlayerStats holds getters for
 * session, purchase, spend and churn figures, Stats offers loadPlayerStats taking a
 * GoogleApiClient and a bool and returning a PendingResult, and Stats_LoadPlayerStatsResult is a
 * Result that exposes the loaded PlayerStats.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface PlayerStats
	{
		float getAverageSessionLength();
		float getChurnProbability();
		int getDaysSinceLastPlayed();
		int getNumberOfPurchases();
		int getNumberOfSessions();
		float getSessionPercentile();
		float getSpendPercentile();
		float getSpendProbability();
		float getHighSpenderProbability();
		float getTotalSpendNext28Days();
	}

	public interface Stats
	{
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(
			GoogleApiClient arg_GoogleApiClient_1,
			bool arg_bool_2
		);
	}

	public interface Stats_LoadPlayerStatsResult : Result
	{
		PlayerStats getPlayerStats();
	}
}
