using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bodykits
{
    /// <summary>
    /// Which energy blocks each decal puts on a vehicle: one in the centre and a pair on the sides.
    /// </summary>
    public class BlocksKitContainer : ScriptableObject
    {
        [Serializable]
        public class BlocksKit
        {
            public int decalId;
            public EnergyBlockType blockInCenter;
            public EnergyBlockType blocksOnSides;
        }

        public List<BlocksKit> kits = new List<BlocksKit>();

        /// <summary>
        /// The decal's kit; a kit of no blocks for a decal that has none.
        /// </summary>
        public BlocksKit GetBlocksKitByDecalId(int decalId)
        {
            return kits.Find(kit => kit.decalId == decalId) ?? new BlocksKit { decalId = decalId };
        }
    }
}
