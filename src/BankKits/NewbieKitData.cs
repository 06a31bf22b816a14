/*
 * Holds the fields that every bank kit shares: the JSON key as ID, a show flag and an availability
 * window. The parsed JsonPrefs is kept in kitPrefs so that subclass constructors, which run after
 * this one, can read their own keys. Create returns null unless needToShow, availableFrom and
 * availableTo are all present.
 */
using System.Collections.Generic;

namespace BankKits
{
    public class NewbieKitData
    {
        #region Properties

        public string ID { get; private set; }

        public bool NeedToShow { get; private set; }
        public long AvailableFrom { get; private set; }
        public long AvailableTo { get; private set; }

        #endregion

        #region Fields

        protected JsonPrefs kitPrefs;

        #endregion

        #region Initialization

        protected NewbieKitData(KeyValuePair<string, object> kitObject)
        {
            ID = kitObject.Key;
            kitPrefs = new JsonPrefs(kitObject.Value);
            NeedToShow = kitPrefs.ValueBool("needToShow", false);
            // The bank tab compares both bounds against the corrected current timestamp, with 0L
            // passed as the default.
            AvailableFrom = kitPrefs.ValueLong("availableFrom", 0L);
            AvailableTo = kitPrefs.ValueLong("availableTo", 0L);
        }

        protected static bool Validate(KeyValuePair<string, object> kitObject)
        {
            JsonPrefs kitPrefs = new JsonPrefs(kitObject.Value);

            if (!kitPrefs.Contains("needToShow") ||
                !kitPrefs.Contains("availableFrom") ||
                !kitPrefs.Contains("availableTo"))
            {
                return false;
            }

            return true;
        }

        public static NewbieKitData Create(KeyValuePair<string, object> kitObject)
        {
            if (!Validate(kitObject))
            {
                return null;
            }

            return new NewbieKitData(kitObject);
        }

        #endregion
    }
}
