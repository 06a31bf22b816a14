/*
 * Static entry points to DevToDev Analytics. Each returns without doing anything until
 * DevToDevAnalyticsWrapper.IsReady is true, so events sent before initialization are dropped, not
 * queued. Otherwise the arguments pass straight to the matching library call.
 */
using System.Collections.Generic;
using DevToDev;

namespace Scripts.Analytics
{
	public static class DTDHelpTools
	{
		public static void SendEvent(string key, CustomEventParams parametres)
		{
			if (!DevToDevAnalyticsWrapper.IsReady)
			{
				return;
			}

			DevToDev.Analytics.CustomEvent(key, parametres);
		}

		public static void SendEvent(string key)
		{
			if (!DevToDevAnalyticsWrapper.IsReady)
			{
				return;
			}

			DevToDev.Analytics.CustomEvent(key);
		}

		public static void LevelUp(int level, Dictionary<string, int> resources = null)
		{
			if (!DevToDevAnalyticsWrapper.IsReady)
			{
				return;
			}

			// A null or empty resources dictionary both fall through to the level-only overload.
			if (resources?.Count > 0)
			{
				DevToDev.Analytics.LevelUp(level, resources);
			}
			else
			{
				DevToDev.Analytics.LevelUp(level);
			}
		}

		public static void CurrencyAccrual(int currencyAmount, string currencyName, AccrualType accrualType)
		{
			if (!DevToDevAnalyticsWrapper.IsReady)
			{
				return;
			}

			DevToDev.Analytics.CurrencyAccrual(currencyAmount, currencyName, accrualType);
		}

		public static void InAppPurchase(string purchaseId, string purchaseType, int purchaseAmount, int purchasePrice, string purchasePriceCurrency)
		{
			if (!DevToDevAnalyticsWrapper.IsReady)
			{
				return;
			}

			DevToDev.Analytics.InAppPurchase(purchaseId, purchaseType, purchaseAmount, purchasePrice, purchasePriceCurrency);
		}

		public static void RealPayment(string paymentId, float inAppPrice, string inAppName, string inAppCurrencyISOCode)
		{
			if (!DevToDevAnalyticsWrapper.IsReady)
			{
				return;
			}

			DevToDev.Analytics.RealPayment(paymentId, inAppPrice, inAppName, inAppCurrencyISOCode);
		}

	}
}
