// Stand-in for ExitGames.Client.Photon.Hashtable (Photon3Unity3D, shipped with PUN 1.x, not served by
// any registry): the key/value table of custom properties and event contents. Reading a missing key
// gives null; writing a key sets it.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        /// <summary>The value of the key, or null when the table does not hold it; a write sets it.</summary>
        public new object this[object key]
        {
            get => TryGetValue(key, out object value) ? value : null;
            set => base[key] = value;
        }

        /// <summary>
        /// Merges changed properties into this table: each key is set to its new value; a null value
        /// removes the key.
        /// </summary>
        internal void Merge(Hashtable changes)
        {
            if (changes == null)
            {
                return;
            }
            foreach (KeyValuePair<object, object> change in changes)
            {
                if (change.Value == null)
                {
                    Remove(change.Key);
                }
                else
                {
                    base[change.Key] = change.Value;
                }
            }
        }
    }
}
