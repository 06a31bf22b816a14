/*
 * Gives a typed view of the kit after base initialization. The as cast leaves VehicleKit null for
 * any other kit type.
 */
namespace BankKits
{
    public class VehicleKitBehaviour : KitBehaviour
    {
        public VehicleKit VehicleKit { get; private set; }

        #region Initialization

        public override void Initialize(object[] parameters)
        {
            base.Initialize(parameters);

            VehicleKit = NewbieKit as VehicleKit;
        }

        #endregion
    }
}
