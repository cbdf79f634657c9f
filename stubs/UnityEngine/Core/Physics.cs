// Stand-in of the Unity engine: plain physics (gravity, velocity, overlap of bounds raising trigger/collision messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float angularDrag { get; set; } = 0.05f;
        public float maxAngularVelocity { get; set; } = 7f;
        public bool useGravity { get; set; } = true;
        bool m_Kinematic;
        // a body made kinematic stops: its velocities are dropped, so it starts again from rest
        public bool isKinematic { get => m_Kinematic; set { m_Kinematic = value; if (value) velocity = angularVelocity = Vector3.zero; } }
        public bool freezeRotation { get; set; }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                // Torque here is divided by mass, while Unity turns torque into angular change
                // through the body's inertia tensor, so bodies of other shape or size spin
                // differently.
                case ForceMode.Impulse: angularVelocity += torque / mass; break;
                case ForceMode.VelocityChange: angularVelocity += torque; break;
                case ForceMode.Acceleration: angularVelocity += torque * Time.fixedDeltaTime; break;
                default: angularVelocity += torque * Time.fixedDeltaTime / mass; break;
            }
        }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.TransformDirection(torque), mode);

        internal void Step(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            if (angularDrag > 0f) angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
            transform.position += velocity * dt;
            Vector3 w = freezeRotation ? Vector3.zero : angularVelocity;
            if (w.magnitude > maxAngularVelocity) angularVelocity = w = w.normalized * maxAngularVelocity;
            if (w.sqrMagnitude > 0f) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            velocity += Physics2D.gravity * gravityScale * dt;
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal virtual bool Touches(Collider o) => o is SphereCollider s ? s.Touches(this) : bounds.Intersects(o.bounds);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// The world bounds enclose the rotated box, and box-to-box contact tests these
        /// axis-aligned bounds. A rotated box therefore touches other boxes sooner than Unity's
        /// oriented box would.
        /// </summary>
        public override Bounds bounds => Physics.WorldBox(transform, center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); } }
        internal override bool Touches(Collider o)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius;
            if (o is SphereCollider s)
            {
                float rr = r + s.WorldRadius;
                return (c - s.transform.TransformPoint(s.center)).sqrMagnitude <= rr * rr;
            }
            if (o is BoxCollider b)
            {
                Vector3 l = b.transform.InverseTransformPoint(c) - b.center, h = b.size * 0.5f;
                Vector3 q = new Vector3(Math.Clamp(l.x, -h.x, h.x), Math.Clamp(l.y, -h.y, h.y), Math.Clamp(l.z, -h.z, h.z));
                return (b.transform.TransformPoint(q + b.center) - c).sqrMagnitude <= r * r;
            }
            return (o.bounds.ClosestPoint(c) - c).sqrMagnitude <= r * r;
        }
    }

    public class Collider2D : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal virtual bool Touches(Collider2D o)
        {
            if (o is CircleCollider2D s) return s.Touches(this);
            Bounds a = bounds, b = o.bounds;
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        /// <summary>
        /// As in 3D, two boxes touch when their axis-aligned enclosing bounds overlap in x and y,
        /// so rotated boxes meet sooner than Unity's oriented boxes.
        /// </summary>
        public override Bounds bounds => Physics.WorldBox(transform, offset, new Vector3(size.x, size.y, 0f));
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(offset), new Vector3(r * 2f, r * 2f, 0f)); } }
        internal override bool Touches(Collider2D o)
        {
            Vector2 c = transform.TransformPoint(offset);
            float r = WorldRadius;
            if (o is CircleCollider2D s)
            {
                float rr = r + s.WorldRadius;
                return (c - (Vector2)s.transform.TransformPoint(s.offset)).sqrMagnitude <= rr * rr;
            }
            if (o is BoxCollider2D b)
            {
                Vector3 l = b.transform.InverseTransformPoint(c) - (Vector3)b.offset;
                Vector2 h = b.size * 0.5f;
                var q = new Vector3(Math.Clamp(l.x, -h.x, h.x) + b.offset.x, Math.Clamp(l.y, -h.y, h.y) + b.offset.y, 0f);
                return ((Vector2)b.transform.TransformPoint(q) - c).sqrMagnitude <= r * r;
            }
            Vector2 p = o.bounds.ClosestPoint(c);
            return (p - c).sqrMagnitude <= r * r;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        /// <summary>
        /// Always the other collider's object, while Unity's Collision gives the object of the
        /// other collider's rigidbody when it has one.
        /// </summary>
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        static readonly Dictionary<(Collider, Collider), bool> s_Contacts = new Dictionary<(Collider, Collider), bool>();
        static readonly Dictionary<(Collider2D, Collider2D), bool> s_Contacts2D = new Dictionary<(Collider2D, Collider2D), bool>();

        internal static void Reset()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
            Physics2D.gravity = new Vector2(0f, -9.81f);
            s_Contacts.Clear(); s_Contacts2D.Clear();
        }

        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 h = size * 0.5f;
            var b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
            return b;
        }

        internal static void Step(float dt)
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) if (rb) rb.Step(dt);
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>()) if (rb) rb.Step(dt);
            var c3 = new List<Collider>();
            foreach (var c in Object.FindObjectsOfType<Collider>()) if (c.enabled) c3.Add(c);
            Contacts(c3, s_Contacts, (a, b) => a.Touches(b), a => a.isTrigger, a => a.attachedRigidbody,
                rb => !rb.isKinematic, Collision3D, "");
            var c2 = new List<Collider2D>();
            foreach (var c in Object.FindObjectsOfType<Collider2D>()) if (c.enabled) c2.Add(c);
            Contacts(c2, s_Contacts2D, (a, b) => a.Touches(b), a => a.isTrigger, a => a.attachedRigidbody,
                rb => !rb.isKinematic, Collision2DOf, "2D");
        }

        static object Collision3D(Collider self, Collider other)
        {
            return new Collision { collider = other };
        }
        static object Collision2DOf(Collider2D self, Collider2D other)
        {
            return new Collision2D { collider = other };
        }

        // Pairs with a body on at least one side (a moving one for collisions) and not on the same body;
        // each pair in contact gets Enter once, Stay while it lasts, Exit when it ends.
        static void Contacts<C, B>(List<C> all, Dictionary<(C, C), bool> known, Func<C, C, bool> touches,
            Func<C, bool> trigger, Func<C, B> body, Func<B, bool> moving, Func<C, C, object> collision, string suffix)
            where C : Component where B : Component
        {
            int n = all.Count;
            var bodies = new B[n];
            for (int i = 0; i < n; i++) bodies[i] = body(all[i]);
            var now = new HashSet<(C, C)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    B ba = bodies[i], bb = bodies[j];
                    if ((object)ba == null && (object)bb == null || ReferenceEquals(ba, bb)) continue;
                    C a = all[i], b = all[j];
                    bool trig = trigger(a) || trigger(b);
                    if (!trig && !((object)ba != null && moving(ba) || (object)bb != null && moving(bb))) continue;
                    // No layer check applies here: every pair of enabled colliders is tested,
                    // where Unity skips pairs whose layers are set not to collide.
                    if (!touches(a, b)) continue;
                    now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            var events = new List<(C, C, string)>();
            foreach (var k in now) events.Add((k.Item1, k.Item2, known.ContainsKey(k) ? "Stay" : "Enter"));
            foreach (var k in known.Keys) if (!now.Contains(k)) events.Add((k.Item1, k.Item2, "Exit"));
            known.Clear();
            foreach (var k in now) known[k] = true;
            foreach (var (a, b, phase) in events)
            {
                if (!a || !b) continue;
                bool trig = trigger(a) || trigger(b);
                string msg = (trig ? "OnTrigger" : "OnCollision") + phase + suffix;
                Send(a, body(a), msg, trig ? b : collision(a, b));
                Send(b, body(b), msg, trig ? a : collision(b, a));
            }
        }

        // to the collider's object and to its body's object when that is another one
        static void Send(Component c, Component body, string msg, object arg)
        {
            Engine.Message(c.gameObject, msg, arg);
            if (body != null && !ReferenceEquals(body.gameObject, c.gameObject)) Engine.Message(body.gameObject, msg, arg);
        }
    }
}
