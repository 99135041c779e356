// Stand-in for the engine's physics, kept plain: a Rigidbody moves by its velocity (no gravity, no
// drag); BoxColliders are axis-aligned boxes that send OnTriggerEnter or OnCollisionEnter when they
// begin to overlap (one of them with a Rigidbody); two moving bodies that collide swap velocities; Raycast hits the nearest box.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        /// <summary>
        /// angularVelocity, centerOfMass and freezeRotation are only stored. Step never turns a
        /// body, unlike Unity, which rotates bodies by their angular velocity.
        /// </summary>
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1f;
        public bool isKinematic, freezeRotation;

        /// <summary>
        /// Velocity changes at once in this stub, while Unity collects the force and applies it at
        /// the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float step = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
            float perMass = mode == ForceMode.Force || mode == ForceMode.Impulse ? 1f / mass : 1f;
            velocity += force * step * perMass;
        }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// The base collider gives a zero-size box at its position here. In Unity, Collider.bounds
        /// is the world-space box that encloses the collider.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 extent = Vector3.Scale(s, size);
                return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Mathf.Abs(extent.x), Mathf.Abs(extent.y), Mathf.Abs(extent.z)));
            }
        }
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float force, forwardSlip, sidewaysSlip;
    }

    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.4f, suspensionDistance = 0.2f, brakeTorque;
        /// <summary>
        /// Always reports no ground contact in this stub. In Unity it returns true and fills the
        /// hit while the wheel touches ground.
        /// </summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            return false;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { Rigidbody rb = collider.attachedRigidbody; return rb != null ? rb.transform : collider.transform; } }
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Boxes()
        {
            return Host.Active().SelectMany(go => go.components).OfType<BoxCollider>().Where(c => c.enabled).ToList();
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Host.Active().SelectMany(go => go.components).OfType<Rigidbody>().ToList())
                if (!rb.isKinematic) rb.transform.position += rb.velocity * dt;

            List<BoxCollider> boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            var began = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    Rigidbody ra = a.attachedRigidbody, rbody = b.attachedRigidbody;
                    if ((ra == null && rbody == null) || ra == rbody || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) began.Add((a, b));
                }
            touching = now;

            foreach (var (a, b) in began)
            {
                if (a.destroyed || b.destroyed) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Host.Notify(a.gameObject, "OnTriggerEnter", b);
                    Host.Notify(b.gameObject, "OnTriggerEnter", a);
                    continue;
                }
                Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;
                if (ra != null && rb != null && !ra.isKinematic && !rb.isKinematic)
                {
                    ra.velocity = vb;
                    rb.velocity = va;
                }
                Host.Notify(a.gameObject, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb });
                Host.Notify(b.gameObject, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va });
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (BoxCollider box in Boxes())
            {
                Bounds b = box.bounds;
                if (b.Contains(origin)) continue;
                float near = 0f, far = maxDistance;
                if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)
                    || !Slab(origin.z, d.z, b.min.z, b.max.z, ref near, ref far) || near >= best)
                    continue;
                best = near;
                hitInfo = new RaycastHit { collider = box, distance = near, point = origin + d * near };
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Mathf.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            near = Mathf.Max(near, t1);
            far = Mathf.Min(far, t2);
            return near <= far;
        }
    }
}
