/*
 * Holds one layer number set in the inspector. Layer() and GetValue() both return that same stored
 * value, and nothing in the class changes it.
 */
using System;
using UnityEngine;

namespace ClipMakerWWR
{
    [Serializable]
    public class BotLayer
    {
        #region Fields Inspector
        
        [SerializeField] private int _layer;


        #endregion
        
        #region Methods

        public int Layer()
        {
	        return _layer;
        }

        public int GetValue()
        {
	        return _layer;
        }
        
        #endregion
    }
}
