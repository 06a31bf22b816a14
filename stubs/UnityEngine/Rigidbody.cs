// Stand-in for UnityEngine.Rigidbody (Unity engine): after each FixedUpdate pass a body on a live active
// object gains gravity (when useGravity) and its added forces, then moves its transform by its velocity.
// Its own solid sphere colliders stop at the other solid colliders of the scene, and the velocity into
// them is lost (no bounce, no friction, no push-out); other shapes of a body pass through. When a sphere
// starts or stops touching a collider, both sides get OnCollisionEnter / OnCollisionExit.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyInterpolation
    {
        None,
        Interpolate
    }

    public class Rigidbody : Component
    {
        private Vector3 _force;

        public Vector3 velocity { get; set; }

        public bool useGravity { get; set; } = true;

        /// <summary>Only kept: the stand-in draws nothing between steps.</summary>
        public RigidbodyInterpolation interpolation { get; set; }

        /// <summary>A force (Unity's ForceMode.Force, on the default mass of 1), applied at the next physics step.</summary>
        public void AddForce(Vector3 force)
        {
            _force += force;
        }

        internal override void Attach(GameObject owner)
        {
            base.Attach(owner);
            PhysicsWorld.Register(this);
        }

        internal Vector3 TakeForce()
        {
            Vector3 force = _force;
            _force = Vector3.zero;
            return force;
        }
    }

    /// <summary>The bodies, moved on PlayerLoop's physics step.</summary>
    internal static class PhysicsWorld
    {
        /// <summary>Closer than this, a body's sphere counts as touching a collider.</summary>
        private const float ContactOffset = 0.001f;

        private static readonly List<Rigidbody> _bodies = new List<Rigidbody>();
        private static readonly Dictionary<Rigidbody, HashSet<Collider>> _contacts = new Dictionary<Rigidbody, HashSet<Collider>>();

        static PhysicsWorld()
        {
            PlayerLoop.PhysicsStep += Step;
        }

        internal static void Register(Rigidbody body) => _bodies.Add(body);

        private static void Step()
        {
            _bodies.RemoveAll(b => b.destroyed || b.gameObject.destroyed);
            foreach (var gone in _contacts.Keys.Where(b => b.destroyed).ToList())
            {
                _contacts.Remove(gone);
            }
            foreach (Rigidbody body in _bodies.ToList())
            {
                if (!body.destroyed && body.gameObject.activeInHierarchy && PlayerLoop.IsLive(body.gameObject))
                {
                    Vector3 velocity = body.velocity;
                    Move(body, Time.fixedDeltaTime);
                    UpdateContacts(body, velocity);
                }
            }
        }

        /// <summary>
        /// OnCollisionEnter / OnCollisionExit to both sides when the body's spheres start or stop
        /// touching a collider; the relative velocity is the body's before the contact.
        /// </summary>
        private static void UpdateContacts(Rigidbody body, Vector3 velocity)
        {
            var now = new HashSet<Collider>();
            var spheres = body.gameObject.GetComponentsInChildren<SphereCollider>()
                .Where(s => !s.destroyed && s.enabled && !s.isTrigger && s.attachedRigidbody == body).ToList();
            foreach (Collider obstacle in Physics.SceneColliders(Physics.AllLayers).Where(c => !c.isTrigger && c.attachedRigidbody != body))
            {
                if (spheres.Any(s => obstacle.DistanceTo(s.WorldCenter) <= s.WorldRadius + 2f * ContactOffset))
                {
                    now.Add(obstacle);
                }
            }
            _contacts.TryGetValue(body, out var before);
            before = before ?? new HashSet<Collider>();
            _contacts[body] = now;
            Collider own = spheres.FirstOrDefault();
            foreach (Collider other in now.Where(c => !before.Contains(c)))
            {
                PlayerLoop.SendToObject(body.gameObject, "OnCollisionEnter", new Collision(other, velocity));
                PlayerLoop.SendToObject(other.gameObject, "OnCollisionEnter", new Collision(own, -velocity));
            }
            foreach (Collider other in before.Where(c => !now.Contains(c) && c != null))
            {
                PlayerLoop.SendToObject(body.gameObject, "OnCollisionExit", new Collision(other, velocity));
                PlayerLoop.SendToObject(other.gameObject, "OnCollisionExit", new Collision(own, -velocity));
            }
        }

        private static void Move(Rigidbody body, float dt)
        {
            if (body.useGravity)
            {
                body.velocity += Physics.gravity * dt;
            }
            body.velocity += body.TakeForce() * dt;
            Vector3 move = body.velocity * dt;
            if (move.sqrMagnitude < 1E-12f)
            {
                return;
            }
            var spheres = body.gameObject.GetComponentsInChildren<SphereCollider>()
                .Where(s => !s.destroyed && s.enabled && !s.isTrigger && s.attachedRigidbody == body).ToList();
            var obstacles = spheres.Count == 0
                ? new List<Collider>()
                : Physics.SceneColliders(Physics.AllLayers).Where(c => !c.isTrigger && c.attachedRigidbody != body).ToList();

            // What the body already touches takes away the motion into it; the body slides along it.
            var touching = new HashSet<Collider>();
            foreach (SphereCollider sphere in spheres)
            {
                Vector3 center = sphere.WorldCenter;
                foreach (Collider obstacle in obstacles)
                {
                    Vector3 away = center - obstacle.ClosestPoint(center);
                    if (away.sqrMagnitude < 1E-12f || away.magnitude > sphere.WorldRadius + ContactOffset)
                    {
                        // Apart, or the centre is inside: nothing to slide along.
                        continue;
                    }
                    touching.Add(obstacle);
                    Vector3 normal = away.normalized;
                    move -= normal * Mathf.Min(Vector3.Dot(move, normal), 0f);
                    body.velocity -= normal * Mathf.Min(Vector3.Dot(body.velocity, normal), 0f);
                }
            }

            // The rest of the way, up to the first collider in it.
            float length = move.magnitude;
            if (length < 1E-9f)
            {
                return;
            }
            Vector3 direction = move / length;
            float allowed = length;
            Vector3 hitNormal = Vector3.zero;
            foreach (SphereCollider sphere in spheres)
            {
                Vector3 center = sphere.WorldCenter;
                float radius = sphere.WorldRadius;
                foreach (Collider obstacle in obstacles)
                {
                    if (!touching.Contains(obstacle) && obstacle.Cast(center, direction, radius, allowed, out float distance))
                    {
                        // Stop just short, so that the next step finds the contact.
                        allowed = Mathf.Max(distance - ContactOffset * 0.5f, 0f);
                        Vector3 contact = center + direction * distance;
                        hitNormal = ShapeMath.Outward(contact - obstacle.ClosestPoint(contact));
                    }
                }
            }
            body.transform.position += direction * allowed;
            body.velocity -= hitNormal * Mathf.Min(Vector3.Dot(body.velocity, hitNormal), 0f);
        }
    }
}
