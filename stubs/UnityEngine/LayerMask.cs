// Stand-in for UnityEngine.LayerMask (Unity engine): a bit mask of layers (bit 1 << layer). Layer names
// come from Unity's built-in layers and the project's own, which the host defines as the project settings would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> _layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 }
        };

        private int m_Mask;

        public static implicit operator int(LayerMask mask) => mask.m_Mask;

        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>The layer of that name, or -1 if no layer has it, as in Unity.</summary>
        public static int NameToLayer(string layerName) =>
            layerName != null && _layers.TryGetValue(layerName, out int layer) ? layer : -1;

        /// <summary>Host setup: names one of the project's layers (8..31 in Unity's project settings).</summary>
        public static void Define(string layerName, int layer)
        {
            if (layer < 0 || layer > 31)
            {
                throw new ArgumentOutOfRangeException(nameof(layer), "A layer is 0..31.");
            }
            _layers[layerName] = layer;
        }
    }
}
