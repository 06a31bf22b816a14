namespace BankKits
{
    public class VehicleKitBehaviour : KitBehaviour
    {
        #region Initialization

        /// <summary>
        /// "as" yields null when the kit is not a VehicleKit.
        /// </summary>
        public override void Initialize(object[] parameters)
        {
            base.Initialize(parameters);

            NewbieKit = NewbieKit as VehicleKit;
        }

        #endregion
    }
}
