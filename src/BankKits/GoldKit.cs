/*
 * Builds a newbie kit that carries three integer settings: a displayed amount, a daily reward and
 * a duration. Create runs Validate first, which checks the shared base keys and then these three
 * keys. It calls the constructor only when all of them are present, so a kit made through Create
 * never lacks them.
 */
using System.Collections.Generic;

namespace BankKits
{
    public class GoldKit : NewbieKit
    {
        #region Properties

        public int DisplayedAmount { get; private set; }
        public int DailyReward { get; private set; }
        public int Duration { get; private set; }

        #endregion

        #region Initialization

        public GoldKit(KeyValuePair<string, object> kitObject) : base(kitObject)
        {
            // These Contains checks matter only when the constructor is called without Validate;
            // ValueInt is given 0 as its default.
            if (kitPrefs.Contains("displayedAmount"))
            {
                DisplayedAmount = kitPrefs.ValueInt("displayedAmount", 0);
            }
            if (kitPrefs.Contains("dailyReward"))
            {
                DailyReward = kitPrefs.ValueInt("dailyReward", 0);
            }
            if (kitPrefs.Contains("duration"))
            {
                Duration = kitPrefs.ValueInt("duration", 0);
            }
        }

        /// <summary>
        /// This static method hides the base Validate, so Create here calls this version, and it
        /// calls the base version explicitly.
        /// </summary>
        protected static bool Validate(KeyValuePair<string, object> kitObject)
        {
            if (!NewbieKitData.Validate(kitObject))
            {
                return false;
            }

            JsonPrefs kitPrefs = new JsonPrefs(kitObject.Value);

            if (!kitPrefs.Contains("displayedAmount") ||
                !kitPrefs.Contains("dailyReward") ||
                !kitPrefs.Contains("duration"))
            {
                return false;
            }

            return true;
        }

        public static GoldKit Create(KeyValuePair<string, object> kitObject)
        {
            if (!Validate(kitObject))
            {
                return null;
            }

            return new GoldKit(kitObject);
        }

        #endregion
    }
}
