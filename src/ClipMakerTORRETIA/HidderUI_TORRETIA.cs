using ClipMaker;
using UnityEngine;
using WWD.Core;

namespace ClipMakerTORRETIA
{
    /// <summary>
    /// Способ получения отображения интерфейса
    /// </summary>
    public class HidderUI_TORRETIA : IHidderUI
    {
        /// <summary>
        /// Спрятать интерфейс игры
        /// </summary>
        public void HideUI()
        {
            // Changes nothing if the interface is already hidden.
            if (BattleGUI.Instance.gameObject.GetActive() == true)
            {
                BattleGUI.Instance.gameObject.SetActive(false);
            }
        }
    }
}
