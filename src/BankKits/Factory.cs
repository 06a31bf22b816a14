/*
 * Picks the kit subclass by exact key and calls its Create, which returns null when validation
 * fails; any unknown key also gives null.
 */
using System.Collections.Generic;

namespace BankKits
{
    internal static class Factory
    {
        public static NewbieKit Get(KeyValuePair<string, object> kitObject)
        {
            switch (kitObject.Key)
            {
                case "telrono.vip_kit": return VIPKit.Create(kitObject);
                case "telrono.gold_kit": return GoldKit.Create(kitObject);
                case "telrono.vehicle_kit": return VehicleKit.Create(kitObject);
                default: return null;
            }
        }
    }
}
