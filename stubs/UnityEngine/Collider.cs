// Stand-in for UnityEngine.Collider, SphereCollider, BoxCollider, CapsuleCollider and Collision (Unity
// engine): simple shapes placed in world space by their transform (position, rotation, lossy scale, as
// Unity scales them), which the physics queries and the rigidbody step test with real geometry.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>Queries still find a trigger, as Unity's do by default; rigidbodies pass through it.</summary>
        public bool isTrigger { get; set; }

        /// <summary>The rigidbody this collider moves with: the nearest one on its object or above it.</summary>
        internal Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();

        /// <summary>The point of the shape nearest to a world point; the point itself when inside.</summary>
        internal abstract Vector3 ClosestPoint(Vector3 point);

        /// <summary>The outward normal at a point on the surface.</summary>
        internal abstract Vector3 NormalAt(Vector3 surfacePoint);

        /// <summary>
        /// How far a sphere of radius castRadius (0 for a ray) travels along the unit direction before it touches
        /// the shape; false if it misses within maxDistance, or if it starts inside or touching, as Unity's casts.
        /// </summary>
        internal abstract bool Cast(Vector3 origin, Vector3 direction, float castRadius, float maxDistance, out float distance);

        internal float DistanceTo(Vector3 point) => (point - ClosestPoint(point)).magnitude;

        internal static float MaxAbs(Vector3 v) => Mathf.Max(Mathf.Abs(v.x), Mathf.Max(Mathf.Abs(v.y), Mathf.Abs(v.z)));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        internal Vector3 WorldCenter => transform.TransformPoint(center);

        internal float WorldRadius => radius * MaxAbs(transform.lossyScale);

        internal override Vector3 ClosestPoint(Vector3 point) => ShapeMath.ClosestOnSphere(point, WorldCenter, WorldRadius);

        internal override Vector3 NormalAt(Vector3 surfacePoint) => ShapeMath.Outward(surfacePoint - WorldCenter);

        internal override bool Cast(Vector3 origin, Vector3 direction, float castRadius, float maxDistance, out float distance) =>
            ShapeMath.RaySphere(origin, direction, WorldCenter, WorldRadius + castRadius, out distance) && distance <= maxDistance;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        private Vector3 HalfExtents
        {
            get
            {
                Vector3 scaled = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                return new Vector3(Mathf.Abs(scaled.x), Mathf.Abs(scaled.y), Mathf.Abs(scaled.z));
            }
        }

        /// <summary>A world point in the box's own frame: centred, unscaled, unrotated.</summary>
        private Vector3 ToBox(Vector3 point) => Quaternion.Inverse(transform.rotation) * (point - transform.TransformPoint(center));

        private Vector3 FromBox(Vector3 local) => transform.TransformPoint(center) + transform.rotation * local;

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 local = ToBox(point);
            Vector3 h = HalfExtents;
            if (Mathf.Abs(local.x) <= h.x && Mathf.Abs(local.y) <= h.y && Mathf.Abs(local.z) <= h.z)
            {
                return point;
            }
            return FromBox(new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z)));
        }

        internal override Vector3 NormalAt(Vector3 surfacePoint)
        {
            // The face the point lies on is the one it is least inside of.
            Vector3 local = ToBox(surfacePoint);
            Vector3 h = HalfExtents;
            int axis = 0;
            for (int i = 1; i < 3; i++)
            {
                if (Mathf.Abs(local[i]) - h[i] > Mathf.Abs(local[axis]) - h[axis])
                {
                    axis = i;
                }
            }
            var normal = Vector3.zero;
            normal[axis] = local[axis] >= 0f ? 1f : -1f;
            return transform.rotation * normal;
        }

        internal override bool Cast(Vector3 origin, Vector3 direction, float castRadius, float maxDistance, out float distance)
        {
            distance = 0f;
            Vector3 o = ToBox(origin);
            Vector3 d = Quaternion.Inverse(transform.rotation) * direction;
            Vector3 h = HalfExtents;
            if (castRadius <= 0f && Mathf.Abs(o.x) <= h.x && Mathf.Abs(o.y) <= h.y && Mathf.Abs(o.z) <= h.z)
            {
                return false;
            }
            if (castRadius > 0f && DistanceTo(origin) <= castRadius)
            {
                return false;
            }
            // Slabs of the box grown by the cast radius: the swept sphere touches the box only inside them.
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = h[i] + castRadius;
                if (Mathf.Abs(d[i]) < 1E-9f)
                {
                    if (Mathf.Abs(o[i]) > half)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-half - o[i]) / d[i];
                float t2 = (half - o[i]) / d[i];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            if (enter > exit || exit < 0f)
            {
                return false;
            }
            distance = Mathf.Max(enter, 0f);
            if (castRadius > 0f)
            {
                // The rounded corners and edges lie inside the grown box: march on by the gap, which
                // never overshoots a convex shape.
                for (int step = 0; step < 64; step++)
                {
                    float gap = DistanceTo(origin + direction * distance) - castRadius;
                    if (gap < 1E-5f)
                    {
                        return distance <= maxDistance;
                    }
                    distance += gap;
                    if (distance > exit || distance > maxDistance)
                    {
                        return false;
                    }
                }
                return false;
            }
            return distance <= maxDistance;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        /// <summary>The axis of the capsule: 0 X, 1 Y, 2 Z.</summary>
        public int direction { get; set; } = 1;

        /// <summary>The world segment between the centres of the two end spheres, and their radius.</summary>
        internal void WorldSegment(out Vector3 p0, out Vector3 p1, out float worldRadius)
        {
            Vector3 s = transform.lossyScale;
            s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            float radialScale = direction == 0 ? Mathf.Max(s.y, s.z) : direction == 1 ? Mathf.Max(s.x, s.z) : Mathf.Max(s.x, s.y);
            worldRadius = radius * radialScale;
            float half = Mathf.Max(height * s[direction] * 0.5f - worldRadius, 0f);
            var axis = Vector3.zero;
            axis[direction] = 1f;
            axis = transform.rotation * axis;
            Vector3 c = transform.TransformPoint(center);
            p0 = c - axis * half;
            p1 = c + axis * half;
        }

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            WorldSegment(out Vector3 p0, out Vector3 p1, out float r);
            return ShapeMath.ClosestOnSphere(point, ShapeMath.ClosestOnSegment(point, p0, p1), r);
        }

        internal override Vector3 NormalAt(Vector3 surfacePoint)
        {
            WorldSegment(out Vector3 p0, out Vector3 p1, out float r);
            return ShapeMath.Outward(surfacePoint - ShapeMath.ClosestOnSegment(surfacePoint, p0, p1));
        }

        internal override bool Cast(Vector3 origin, Vector3 rayDirection, float castRadius, float maxDistance, out float distance)
        {
            WorldSegment(out Vector3 p0, out Vector3 p1, out float r);
            return ShapeMath.RayCapsule(origin, rayDirection, p0, p1, r + castRadius, out distance) && distance <= maxDistance;
        }
    }

    /// <summary>What OnCollisionEnter/Exit receive: the other collider and the speed of the impact.</summary>
    public class Collision
    {
        /// <summary>Host setup: a collision with that collider.</summary>
        public Collision(Collider collider, Vector3 relativeVelocity)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider collider { get; }

        /// <summary>As in Unity, the other rigidbody's object if the collider moves with one.</summary>
        public GameObject gameObject
        {
            get
            {
                Rigidbody body = collider.attachedRigidbody;
                return body != null ? body.gameObject : collider.gameObject;
            }
        }

        public Vector3 relativeVelocity { get; }
    }

    /// <summary>The geometry the shapes share.</summary>
    internal static class ShapeMath
    {
        internal static Vector3 Outward(Vector3 v) => v.sqrMagnitude > 1E-12f ? v.normalized : Vector3.up;

        internal static Vector3 ClosestOnSphere(Vector3 point, Vector3 center, float radius)
        {
            Vector3 offset = point - center;
            float distance = offset.magnitude;
            return distance <= radius ? point : center + offset * (radius / distance);
        }

        internal static Vector3 ClosestOnSegment(Vector3 point, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float lengthSqr = ab.sqrMagnitude;
            return lengthSqr < 1E-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(point - a, ab) / lengthSqr);
        }

        /// <summary>Where a ray from outside enters a sphere; false from inside or touching, or on a miss.</summary>
        internal static bool RaySphere(Vector3 origin, Vector3 direction, Vector3 center, float radius, out float distance)
        {
            distance = 0f;
            Vector3 m = origin - center;
            float c = Vector3.Dot(m, m) - radius * radius;
            float b = Vector3.Dot(m, direction);
            if (c <= 0f || b > 0f)
            {
                return false;
            }
            float discriminant = b * b - c;
            if (discriminant < 0f)
            {
                return false;
            }
            distance = -b - Mathf.Sqrt(discriminant);
            return true;
        }

        /// <summary>Where a ray from outside enters a capsule (the union of its cylinder and end spheres).</summary>
        internal static bool RayCapsule(Vector3 origin, Vector3 direction, Vector3 p0, Vector3 p1, float radius, out float distance)
        {
            distance = 0f;
            if ((origin - ClosestOnSegment(origin, p0, p1)).sqrMagnitude <= radius * radius)
            {
                return false;
            }
            float best = float.PositiveInfinity;
            if (RaySphere(origin, direction, p0, radius, out float t))
            {
                best = t;
            }
            if (RaySphere(origin, direction, p1, radius, out t) && t < best)
            {
                best = t;
            }
            // The cylinder: points of the ray at the radius from the axis, between the ends.
            Vector3 ab = p1 - p0;
            Vector3 ao = origin - p0;
            float abab = Vector3.Dot(ab, ab);
            float abd = Vector3.Dot(ab, direction);
            float abao = Vector3.Dot(ab, ao);
            float a = abab - abd * abd;
            if (abab > 1E-12f && a > 1E-9f * abab)
            {
                float b = abab * Vector3.Dot(ao, direction) - abao * abd;
                float c = abab * Vector3.Dot(ao, ao) - abao * abao - radius * radius * abab;
                float discriminant = b * b - a * c;
                if (discriminant >= 0f)
                {
                    t = (-b - Mathf.Sqrt(discriminant)) / a;
                    float along = abao + t * abd;
                    if (t >= 0f && along >= 0f && along <= abab && t < best)
                    {
                        best = t;
                    }
                }
            }
            distance = best;
            return best < float.PositiveInfinity;
        }

        /// <summary>
        /// The least distance from a segment to a shape. The distance to a convex shape is convex along a
        /// line, so a golden-section search finds it.
        /// </summary>
        internal static float SegmentDistance(Collider collider, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            if (ab.sqrMagnitude < 1E-12f)
            {
                return collider.DistanceTo(a);
            }
            const float golden = 0.618034f;
            float lo = 0f, hi = 1f;
            float x1 = hi - golden * (hi - lo), x2 = lo + golden * (hi - lo);
            float f1 = collider.DistanceTo(a + ab * x1), f2 = collider.DistanceTo(a + ab * x2);
            for (int i = 0; i < 40; i++)
            {
                if (f1 <= f2)
                {
                    hi = x2;
                    x2 = x1;
                    f2 = f1;
                    x1 = hi - golden * (hi - lo);
                    f1 = collider.DistanceTo(a + ab * x1);
                }
                else
                {
                    lo = x1;
                    x1 = x2;
                    f1 = f2;
                    x2 = lo + golden * (hi - lo);
                    f2 = collider.DistanceTo(a + ab * x2);
                }
            }
            return Mathf.Min(Mathf.Min(f1, f2), Mathf.Min(collider.DistanceTo(a), collider.DistanceTo(b)));
        }
    }
}
