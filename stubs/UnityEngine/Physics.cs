// Stand-in for the engine's cameras, colliders, bodies, joints and ray casts. Bodies keep their
// values and take forces; nothing is simulated. Ray casts test the engine's default shapes (unit box,
// circle of radius 0.5) scaled by their transform. Collision and trigger messages come from the host.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    /// <summary>An orthographic camera looking along its forward axis.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public float aspect => Screen.width / (float)Screen.height;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float y = (p.y / Screen.height - 0.5f) * 2 * orthographicSize;
            float x = (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect;
            return transform.position + transform.rotation * new Vector3(x, y, p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Vector3.forward);
    }

    public class Collider : Behaviour
    {
        public bool isTrigger { get; set; }

        // Where the ray, widened by radius, first meets the unit box in the transform's space.
        internal static bool Cast(Transform transform, Ray ray, float radius, int dimensions, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o, s = transform.lossyScale;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, ss = { s.x, s.y, s.z };
            // Starting near at 0 makes a ray that begins inside the box hit at distance 0, whereas
            // Unity's 3D ray and sphere casts do not report a collider that contains the origin.
            float near = 0, far = float.PositiveInfinity;
            distance = 0;
            for (int i = 0; i < dimensions; i++)
            {
                // Widening each half extent by the radius turns a sphere cast into a box test, so
                // a ray passing close by a corner hits here where Unity's rounded sphere sweep
                // would miss.
                float half = 0.5f + radius / Math.Abs(ss[i]);
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (Math.Abs(oo[i]) > half) return false;
                    continue;
                }
                float t1 = (-half - oo[i]) / dd[i], t2 = (half - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    /// <summary>
    /// Has no size or center: it is always the unit box scaled by its transform, whereas Unity's
    /// box collider also reads its own size and center.
    /// </summary>
    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        internal virtual bool Cast2D(Ray ray, out float distance) => Collider.Cast(transform, ray, 0, 2, out distance);
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D
    {
        internal override bool Cast2D(Ray ray, out float distance)
        {
            Vector3 s = transform.lossyScale;
            float r = 0.5f * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            Vector2 m = (Vector2)(ray.origin - transform.position), d = (Vector2)ray.direction;
            float b = m.x * d.x + m.y * d.y, c = m.x * m.x + m.y * m.y - r * r, disc = b * b - c;
            distance = Math.Max(0, -b - (float)Math.Sqrt(Math.Max(disc, 0)));
            return disc >= 0 && (c <= 0 || b < 0);
        }
    }

    /// <summary>Keeps its path; ray casts pass through it.</summary>
    public class PolygonCollider2D : Collider2D
    {
        public int pathCount { get; set; }
        public Vector2[] points { get; private set; } = new Vector2[0];

        /// <summary>
        /// The index is ignored and only one path is held, whereas Unity keeps a separate path for
        /// each index below pathCount.
        /// </summary>
        public void SetPath(int index, Vector2[] points) => this.points = (Vector2[])points.Clone();

        internal override bool Cast2D(Ray ray, out float distance) { distance = 0; return false; }
    }

    public class PhysicsMaterial2D : Object { }

    public class Collision2D
    {
        /// <summary>Made by the host: the other object's collider.</summary>
        public Collision2D(Collider2D collider) { this.collider = collider; }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => SphereCast(ray, 0, out hit, maxDistance);

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float maxDistance = Mathf.Infinity)
        {
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Colliders<Collider>(~4))
                if (Collider.Cast(c.transform, ray, radius, 3, out float d) && d <= best)
                {
                    best = d;
                    hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * d };
                }
            return hit.collider;
        }

        internal static T[] Colliders<T>(int layerMask) where T : Behaviour => Engine.objects
            .Where(go => go.activeInHierarchy && (layerMask & 1 << go.layer) != 0)
            .SelectMany(go => go.components.OfType<T>()).Where(c => c.enabled && !c.destroyed).ToArray();
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var ray = new Ray(origin, direction);
            RaycastHit2D hit = default;
            float best = distance;
            foreach (Collider2D c in Physics.Colliders<Collider2D>(layerMask))
                if (c.Cast2D(ray, out float d) && d <= best)
                {
                    best = d;
                    hit = new RaycastHit2D { collider = c, point = ray.origin + ray.direction * d };
                }
            return hit;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));

        /// <summary>Changes the velocity by force over mass (1) times the fixed step.</summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force * Time.fixedDeltaTime;
        }

        public void AddTorque(Vector3 torque)
        {
            if (!isKinematic) angularVelocity += torque * Time.fixedDeltaTime;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1;
        public float angularDrag { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }

        /// <summary>Changes the velocity by force over mass (1) times the fixed step.</summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic) velocity += force * Time.fixedDeltaTime;
        }

        /// <summary>Also turns the body by the force's torque about its position, in degrees.</summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position)
        {
            AddForce(force);
            Vector2 arm = position - (Vector2)transform.position;
            AddTorque((arm.x * force.y - arm.y * force.x) * Mathf.Rad2Deg);
        }

        public void AddTorque(float torque)
        {
            if (!isKinematic) angularVelocity += torque * Time.fixedDeltaTime;
        }
    }

    public class Joint : Component { }

    public class SpringJoint : Joint
    {
        public float spring { get; set; } = 10;
    }

    public class Joint2D : Behaviour { }

    public class SpringJoint2D : Joint2D
    {
        public Rigidbody2D connectedBody { get; set; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
    }

    public class HingeJoint2D : Joint2D
    {
        public JointMotor2D motor { get; set; }
        public bool useMotor { get; set; }
    }
}
