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

        public MaterialType ColliderMaterial;
    }

    /// <summary>
    /// Finds the mark of a collider: its own, else its parents', else the standard one.
    /// </summary>
    public class ColliderMarker : MonoBehaviour
    {
        private ColliderMark _standartMark;

        public ColliderMark GetMarkByCollider(Collider collider)
        {
            var mark = collider.GetComponentInParent<ColliderMark>();
            if (mark != null)
            {
                return mark;
            }
            return _standartMark != null ? _standartMark : _standartMark = gameObject.AddComponent<ColliderMark>();
        }
    }
}
