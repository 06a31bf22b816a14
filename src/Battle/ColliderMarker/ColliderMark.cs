using UnityEngine;

namespace Battle.ColliderMarker
{
    /// <summary>
    /// Marks a collider with the material it is made of, for hit effects and sounds.
    /// </summary>
    public class ColliderMark : MonoBehaviour
    {
        public enum MaterialType
        {
            Standart,
            Metal,
            Ground,
            Wood,
            Rock
        }

        public MaterialType materialType;
    }
}
