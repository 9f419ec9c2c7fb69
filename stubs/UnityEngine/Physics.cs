// Stand-in for Unity's physics, plain: rigidbodies moved by their forces and torques (no gravity,
// no inertia tensor), axis-aligned box colliders that send OnCollisionEnter when they start to
// overlap, wheel colliders that only tell whether they touch, and ray casts against the boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only Force exists here, while Unity also has Acceleration, Impulse and VelocityChange.
    /// </summary>
    public enum ForceMode { Force }
    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public RigidbodyInterpolation interpolation;
        internal Vector3 force, torque;

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void AddForce(Vector3 force) { this.force += force; }
        public void AddForce(Vector3 force, ForceMode mode) { AddForce(force); }
        public void AddTorque(Vector3 torque) { this.torque += torque; }
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            this.force += force;
            torque += Vector3.Cross(position - transform.position, force);
        }
        /// <summary>
        /// Sets the rotation at once, unlike Unity, where MoveRotation on a non-kinematic body
        /// moves it to the target during the next physics step.
        /// </summary>
        public void MoveRotation(Quaternion rot) { rotation = rot; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        // Host: the box's size, centred on the object's position.
        public Vector3 size = Vector3.one;

        internal Rigidbody body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal GameObject bodyObject { get { Rigidbody rb = body; return rb != null ? rb.gameObject : gameObject; } }
        internal Vector3 min { get { return transform.position - size * 0.5f; } }
        internal Vector3 max { get { return transform.position + size * 0.5f; } }

        internal bool Overlaps(Collider other)
        {
            Vector3 a0 = min, a1 = max, b0 = other.min, b1 = other.max;
            return a0.x < b1.x && a1.x > b0.x && a0.y < b1.y && a1.y > b0.y && a0.z < b1.z && a1.z > b0.z;
        }
    }

    public class WheelCollider : Collider
    {
        public bool isGrounded
        {
            get
            {
                GameObject mine = bodyObject;
                return enabled && Physics.Colliders().Any(c => c.bodyObject != mine && Overlaps(c));
            }
        }
    }

    /// <summary>
    /// Carries only the normal and the two colliders, while Unity's ContactPoint also gives the
    /// contact position and separation.
    /// </summary>
    public struct ContactPoint
    {
        public Vector3 normal;
        public Collider thisCollider;
        public Collider otherCollider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform;
        public ContactPoint[] contacts;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        // Enabled colliders of live objects, wheels left out.
        internal static List<Collider> Colliders()
        {
            return Engine.LiveObjects().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled && !(c is WheelCollider)).ToList();
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody rb in Engine.LiveObjects().SelectMany(go => go.components.OfType<Rigidbody>()))
            {
                if (!rb.isKinematic)
                {
                    rb.velocity += rb.force / rb.mass * dt;
                    rb.angularVelocity += rb.torque / rb.mass * dt;
                    rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
                    rb.angularVelocity *= Mathf.Clamp01(1f - rb.angularDrag * dt);
                    rb.transform.position += rb.velocity * dt;
                    float turn = rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg;
                    if (turn > 0f) rb.rotation = Quaternion.AngleAxis(turn, rb.angularVelocity) * rb.rotation;
                }
                rb.force = rb.torque = Vector3.zero;
            }

            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.body, rbB = b.body;
                    if (a.bodyObject == b.bodyObject || !a.Overlaps(b)) continue;
                    if ((ra == null || ra.isKinematic) && (rbB == null || rbB.isKinematic)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Vector3 normal = Normal(a, b);
                    Enter(a, b, normal);
                    Enter(b, a, -normal);
                }
            touching = now;
        }

        // Along the axis of least overlap, pointing from b towards a.
        static Vector3 Normal(Collider a, Collider b)
        {
            Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
            float ox = System.Math.Min(a1.x, b1.x) - System.Math.Max(a0.x, b0.x);
            float oy = System.Math.Min(a1.y, b1.y) - System.Math.Max(a0.y, b0.y);
            float oz = System.Math.Min(a1.z, b1.z) - System.Math.Max(a0.z, b0.z);
            Vector3 d = a.transform.position - b.transform.position;
            if (oy <= ox && oy <= oz) return new Vector3(0, Mathf.Sign(d.y), 0);
            if (ox <= oz) return new Vector3(Mathf.Sign(d.x), 0, 0);
            return new Vector3(0, 0, Mathf.Sign(d.z));
        }

        static void Enter(Collider self, Collider other, Vector3 normal)
        {
            GameObject otherBody = other.bodyObject;
            Collision collision = new Collision
            {
                gameObject = otherBody,
                transform = otherBody.transform,
                contacts = new[] { new ContactPoint { normal = normal, thisCollider = self, otherCollider = other } }
            };
            Engine.Send(self.bodyObject, "OnCollisionEnter", collision, true, false);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // Passing -1 hits every layer here, including Ignore Raycast, unlike Unity, whose
            // overload without a mask uses its default raycast layers and so leaves that layer
            // out.
            return Raycast(ray, out hitInfo, maxDistance, -1);
        }

        // The nearest box hit, skipping boxes that hold the ray's start and layers outside the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                if (!Hit(ray, c.min, c.max, out t) || t > maxDistance || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }

        static bool Hit(Ray ray, Vector3 min, Vector3 max, out float t)
        {
            float near = 0f, far = float.MaxValue;
            t = 0f;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                if (o[i] <= lo[i] || o[i] >= hi[i]) inside = false;
                if (System.Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
                if (near > far) return false;
            }
            if (inside) return false;
            t = near;
            return true;
        }
    }
}
