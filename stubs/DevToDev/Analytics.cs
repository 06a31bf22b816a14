// Stand-in for the DevToDev analytics SDK (DevToDev.Analytics, CustomEventParams, AccrualType): the
// service is not rebuilt and nothing is sent anywhere. The SDK keeps its settings and what it was
// sent, in order, one line a call, to be read back.
using System.Collections.Generic;
using System.Linq;

namespace DevToDev
{
    public enum AccrualType
    {
        earned,
        purchased
    }

    public class CustomEventParams
    {
        private readonly List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();

        public void AddParam(string key, string value) => _params.Add(new KeyValuePair<string, object>(key, value));

        public void AddParam(string key, int value) => _params.Add(new KeyValuePair<string, object>(key, value));

        public override string ToString() => "{" + string.Join(", ", _params.Select(p => p.Key + ": " + p.Value)) + "}";
    }

    public static class Analytics
    {
        /// <summary>What the SDK was sent, in order, e.g. "LevelUp 5 {Silver: 100, Gold: 3}".</summary>
        public static List<string> Received { get; } = new List<string>();

        public static bool IsInitialized { get; private set; }

        public static string AppKey { get; private set; }

        public static bool ActiveLog { get; private set; }

        public static string UserId { get; set; }

        public static string ApplicationVersion { get; set; }

        /// <summary>
        /// The secret key is ignored and nothing connects here, unlike the SDK, which starts its
        /// service with both keys.
        /// </summary>
        public static void Initialize(string appKey, string secretKey)
        {
            AppKey = appKey;
            IsInitialized = true;
        }

        /// <summary>
        /// Only stores the flag; nothing is logged, unlike the SDK, which turns its own log output
        /// on or off.
        /// </summary>
        public static void SetActiveLog(bool isActive) => ActiveLog = isActive;

        public static void CustomEvent(string key) => Received.Add("CustomEvent " + key);

        public static void CustomEvent(string key, CustomEventParams parameters) => Received.Add("CustomEvent " + key + " " + parameters);

        public static void LevelUp(int level) => Received.Add("LevelUp " + level);

        public static void LevelUp(int level, Dictionary<string, int> resources) =>
            Received.Add("LevelUp " + level + " {" + string.Join(", ", resources.Select(r => r.Key + ": " + r.Value)) + "}");

        public static void CurrencyAccrual(int amount, string currencyName, AccrualType accrualType) =>
            Received.Add($"CurrencyAccrual {amount} {currencyName} {accrualType}");

        public static void InAppPurchase(string purchaseId, string purchaseType, int purchaseAmount, int purchasePrice, string purchasePriceCurrency) =>
            Received.Add($"InAppPurchase {purchaseId} {purchaseType} {purchaseAmount} {purchasePrice} {purchasePriceCurrency}");

        public static void RealPayment(string paymentId, float inAppPrice, string inAppName, string inAppCurrencyISOCode) =>
            Received.Add($"RealPayment {paymentId} {inAppPrice} {inAppName} {inAppCurrencyISOCode}");

        public static void SendBufferedEvents() => Received.Add("SendBufferedEvents");
    }
}
