using System.Collections.Generic;

namespace BankKits
{
    /// Kit data displayed into bank (newbie tab)
    public class NewbieKit : NewbieKitData
    {
        #region Properties

        /// <summary>
        /// Takes the part after the first dot, e.g. "telrono.gold_kit" gives "gold_kit". An ID with
        /// no dot throws here.
        /// </summary>
        public string PrefabName
        {
            get
            {
                string[] values = ID.Split('.');
                return values[1];
            }
        }

        public string PrefabPath
        {
            get
            {
                return string.Format("{0}/GuiPrefabs/Hangar/BankKits/{1}/telrono.{2}", GameManager.CurrentResourcesFolder, Type.Newbie, PrefabName);
            }
        }

        /// <summary>
        /// Detail page key, e.g. "gold_kit_details".
        /// </summary>
        public string Page
        {
            get
            {
                return string.Format("{0}_details", PrefabName);
            }
        }

        #endregion

        #region Initialization

        public NewbieKit(KeyValuePair<string, object> kitObject) : base(kitObject)
        {
        }

        #endregion
    }
}
