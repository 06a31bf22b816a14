/*
 * Reads a kit whose "content" object maps Content enum names to counts. Validate requires the
 * shared base keys plus "content", and Create builds the kit only when that check passes.
 */
using System.Collections.Generic;

namespace BankKits
{
    public class VehicleKit : NewbieKit
    {
        #region Properties

        public Dictionary<Content, int> Content { get; private set; }

        #endregion

        #region Initialization

        protected VehicleKit(KeyValuePair<string, object> kitObject) : base(kitObject)
        {
            Dictionary<string, object> objDict = kitPrefs.ValueObjectDict("content");

            Dictionary<Content, int> newContent = new Dictionary<Content, int>();

            foreach (var kvp in objDict)
            {
                // Keys that do not parse into a Content value are skipped.
                if (!HelpTools.TryParseToEnum(kvp.Key, out Content contentType, false))
                {
                    continue;
                }

                int count = 0;
                // Values are parsed from their text form, so a number 3 and the string "3" both
                // give 3, while non-integers are skipped.
                if (!int.TryParse(kvp.Value.ToString(), out count))
                {
                    continue;
                }

                // If a later key parses to the same Content value, its count replaces the earlier
                // one.
                newContent[contentType] = count;
            }

            // When no entry survives, Content stays null rather than empty, so readers must check
            // for null.
            if (newContent.Count > 0)
            {
                Content = newContent;
            }
        }

        public static bool Validate(KeyValuePair<string, object> kitObject)
        {
            if (!NewbieKitData.Validate(kitObject))
            {
                return false;
            }

            JsonPrefs kitPrefs = new JsonPrefs(kitObject.Value);

            if (!kitPrefs.Contains("content"))
            {
                return false;
            }

            return true;
        }

        public static VehicleKit Create(KeyValuePair<string, object> kitObject)
        {
            if (!Validate(kitObject))
            {
                return null;
            }

            return new VehicleKit(kitObject);
        }

        #endregion
    }
}
