using System;
using UnityEngine;

namespace BankKits
{
    /// <summary>
    /// A lot of the bank's kits tab showing one kit. It destroys itself once the kit's time is over
    /// and tells its tab.
    /// </summary>
    public class KitBehaviour : MonoBehaviour, IItem
    {
        #region Properties

        public NewbieKit NewbieKit { get; set; }

        #endregion

        #region Events

        public event Action<IItem> OnSelfDestruction;

        #endregion

        #region Initialization

        /// <summary>
        /// parameters[0] is the kit.
        /// </summary>
        public virtual void Initialize(object[] parameters)
        {
            NewbieKit = (NewbieKit)parameters[0];
        }

        #endregion

        #region UnityMessages

        private void Update()
        {
            if (NewbieKit != null && GameData.CorrectedCurrentTimeStamp >= NewbieKit.AvailableTo)
            {
                SelfDestruction();
            }
        }

        #endregion

        protected void SelfDestruction()
        {
            Destroy(gameObject);
            OnSelfDestruction?.Invoke(this);
        }
    }
}
