/*
 * Adds no data of its own, so Create accepts the kit whenever the inherited base check finds the
 * three shared keys, and otherwise returns null.
 */
using System.Collections.Generic;

namespace BankKits
{
    public class VIPKit : NewbieKit
    {
        #region Initialization

        public VIPKit(KeyValuePair<string, object> kitObject) : base(kitObject)
        {
        }

        public static VIPKit Create(KeyValuePair<string, object> kitObject)
        {
            if (!Validate(kitObject))
            {
                return null;
            }

            return new VIPKit(kitObject);
        }

        #endregion
    }
}
