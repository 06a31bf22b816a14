// Stand-in for UnityEngine.Physics, RaycastHit and Ray (Unity engine): the queries test the scene's
// enabled colliders (on live, active objects, in the layer mask: bit 1 << layer) by their simple shapes
// in world space. As in Unity, a cast does not find a collider it starts inside, and queries find triggers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin => m_Origin;

        public Vector3 direction => m_Direction;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        /// <summary>How far the ray (or the cast sphere's centre) travelled to the hit.</summary>
        public float distance { get; set; }

        public Collider collider { get; internal set; }
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
        Collide
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity,
                                   int layerMask = DefaultRaycastLayers) =>
            Cast(origin, direction, 0f, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
                                   int layerMask = DefaultRaycastLayers) =>
            Cast(origin, direction, 0f, out hitInfo, maxDistance, layerMask);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(ray.origin, ray.direction, 0f, out hitInfo, maxDistance, layerMask);

        /// <summary>Sweeps a sphere along the ray; the hit point is where it touches the collider.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo,
                                      float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, direction, radius, out hitInfo, maxDistance, layerMask);

        /// <summary>Whether a collider of the mask lies between start and end (triggers left out when asked).</summary>
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            Vector3 line = end - start;
            float length = line.magnitude;
            return SceneColliders(layerMask).Any(collider =>
                (queryTriggerInteraction != QueryTriggerInteraction.Ignore || !collider.isTrigger)
                && collider.Cast(start, line / length, 0f, length, out _));
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
            SceneColliders(layerMask).Where(c => c.DistanceTo(position) <= radius).ToArray();

        /// <summary>The colliders touching the capsule of that radius around the segment point0-point1.</summary>
        public static Collider[] OverlapCapsule(Vector3 point0, Vector3 point1, float radius, int layerMask = AllLayers) =>
            SceneColliders(layerMask).Where(c => ShapeMath.SegmentDistance(c, point0, point1) <= radius).ToArray();

        /// <summary>The colliders the physics sees: enabled, on live active objects whose layer is in the mask.</summary>
        internal static IEnumerable<Collider> SceneColliders(int layerMask)
        {
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Component component in go.components)
                {
                    if (component is Collider collider && !collider.destroyed && collider.enabled)
                    {
                        yield return collider;
                    }
                }
            }
        }

        /// <summary>The nearest collider a sphere of that radius (0: a ray) meets along the direction.</summary>
        private static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float length = direction.magnitude;
            if (length < 1E-6f)
            {
                return false;
            }
            direction /= length;
            Collider nearest = null;
            float best = maxDistance;
            foreach (Collider collider in SceneColliders(layerMask))
            {
                if (collider.Cast(origin, direction, radius, best, out float distance) && (nearest == null || distance < best))
                {
                    nearest = collider;
                    best = distance;
                }
            }
            if (nearest == null)
            {
                return false;
            }
            Vector3 center = origin + direction * best;
            Vector3 point = radius > 0f ? nearest.ClosestPoint(center) : center;
            Vector3 toCenter = center - point;
            hitInfo = new RaycastHit
            {
                point = point,
                normal = toCenter.sqrMagnitude > 1E-10f ? toCenter.normalized : nearest.NormalAt(point),
                distance = best,
                collider = nearest
            };
            return true;
        }
    }
}
