// Stand-in for Unity's 2D physics (UnityEngine.dll): Rigidbody2D, box colliders, trigger and
// collision messages, LayerMask. Plain: axis-aligned boxes, no rotation, no friction or bounce.
using System.Collections.Generic;
using UnityEngine.Host;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public struct LayerMask
    {
        // Unity's built-in layers, then the project's own from 8
        static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Bottom", "Obstacle", "Pass", "Trap", "WorldItem", "EnterObs", "Enemy", "bossHit", "bossAttack", "bossEnter" };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(s_names, layerName);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        // The layer collision matrix of the project's settings
        internal static readonly bool[,] s_ignore = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            s_ignore[layer1, layer2] = s_ignore[layer2, layer1] = ignore;
        }
    }

    public class Rigidbody2D : Component
    {
        Vector2 m_velocity;
        public float mass = 1f;
        public float drag;
        public float gravityScale = 1f;
        public bool isKinematic;
        internal Vector2 m_impulse;
        /// <summary>
        /// Only Sleep sets this, while Unity also puts a body to sleep by itself once it has stayed
        /// still for a while.
        /// </summary>
        internal bool m_sleeping;

        // a moving velocity wakes a sleeping body
        public Vector2 velocity
        {
            get { return m_velocity; }
            set { m_velocity = value; if (value.x != 0f || value.y != 0f) m_sleeping = false; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // as in Unity, a force added once acts for one physics step (Time.fixedDeltaTime 0.02)
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            m_impulse = m_impulse + (mode == ForceMode2D.Impulse ? force : force * 0.02f);
            m_sleeping = false;
        }

        // a sleeping body keeps still (and loses its motion) until woken
        public void Sleep() { m_sleeping = true; m_velocity = m_impulse = Vector2.zero; }
        public void WakeUp() { m_sleeping = false; }

        internal void Integrate(float dt)
        {
            if (m_sleeping) return;
            if (!isKinematic)
            {
                float m = mass > 0f ? mass : 1f;
                velocity = velocity + Physics2D.gravity * (gravityScale * dt) + m_impulse / m;
                velocity = velocity * (1f / (1f + dt * drag));
            }
            m_impulse = Vector2.zero;
            if (velocity.x != 0f || velocity.y != 0f) position = position + velocity * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // world box (centre, half size); no rotation
        internal virtual void Box(out Vector2 c, out Vector2 h) { c = transform.position; h = Vector2.zero; }

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                if (rb != null) return rb;
            }
            return null;
        }

        internal bool Usable { get { return this != null && enabled && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;
        public Vector2 center { get { return offset; } set { offset = value; } }

        internal override void Box(out Vector2 c, out Vector2 h)
        {
            Vector3 s = transform.LossyScale;
            Vector2 p = transform.position;
            c = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            h = new Vector2(Mathf.Abs(size.x * s.x) * 0.5f, Mathf.Abs(size.y * s.y) * 0.5f);
        }
    }

    /// <summary>
    /// Unity's Collision2D also reports contacts, relative velocity and both bodies, but only the
    /// other collider is kept here.
    /// </summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D c) { collider = c; }
        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    internal static class Physics2DSystem
    {
        class Contact { public Collider2D a, b; public bool trigger, seen; }

        static readonly List<Contact> s_contacts = new List<Contact>();
        const float Slop = 0.01f;   // a resting contact stays touching within this gap

        internal static void Step()
        {
            // One step spans the whole Time.deltaTime, however long, while Unity steps physics in
            // Time.fixedDeltaTime slices.
            float dt = Time.deltaTime;
            if (dt <= 0f) return;
            foreach (Rigidbody2D rb in Engine.Live<Rigidbody2D>())
                rb.Integrate(dt);

            List<Collider2D> cols = new List<Collider2D>(Engine.Live<Collider2D>());
            foreach (Contact k in s_contacts) k.seen = false;
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (!a.Usable || !b.Usable) continue;
                    Rigidbody2D ra = a.Body(), rb = b.Body();
                    if ((ra == null && rb == null) || ra == rb || Physics2D.s_ignore[a.gameObject.layer, b.gameObject.layer]) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !Dynamic(ra) && !Dynamic(rb)) continue;
                    Contact k = Find(a, b);
                    Vector2 ca, ha, cb, hb;
                    a.Box(out ca, out ha);
                    b.Box(out cb, out hb);
                    float gap = k != null && !k.trigger ? Slop : 0f;
                    float px = ha.x + hb.x - Mathf.Abs(ca.x - cb.x), py = ha.y + hb.y - Mathf.Abs(ca.y - cb.y);
                    if (px <= -gap || py <= -gap) continue;
                    if (!trigger && px > 0f && py > 0f) Separate(ca, cb, px, py, ra, rb);
                    // An ongoing contact is only marked as seen, so no OnCollisionStay2D or
                    // OnTriggerStay2D message is sent, while Unity sends these each step.
                    if (k != null) { k.seen = true; continue; }
                    k = new Contact { a = a, b = b, trigger = trigger, seen = true };
                    s_contacts.Add(k);
                    Send(k, "Enter2D");
                }
            }
            for (int i = s_contacts.Count - 1; i >= 0; i--)
            {
                Contact k = s_contacts[i];
                if (k.seen) continue;
                s_contacts.RemoveAt(i);
                // a destroyed collider just drops out; a disabled or hidden one sends Exit
                if (k.a != null && k.b != null) Send(k, "Exit2D");
            }
        }

        static bool Dynamic(Rigidbody2D rb) { return rb != null && !rb.isKinematic; }

        static Contact Find(Collider2D a, Collider2D b)
        {
            foreach (Contact k in s_contacts)
                if ((ReferenceEquals(k.a, a) && ReferenceEquals(k.b, b)) || (ReferenceEquals(k.a, b) && ReferenceEquals(k.b, a))) return k;
            return null;
        }

        // pushes the dynamic body (bodies) out along the shallow axis and stops it there
        static void Separate(Vector2 ca, Vector2 cb, float px, float py, Rigidbody2D ra, Rigidbody2D rb)
        {
            Vector2 n = px < py ? new Vector2(ca.x < cb.x ? -1f : 1f, 0f) : new Vector2(0f, ca.y < cb.y ? -1f : 1f);
            float depth = Mathf.Min(px, py);
            bool da = Dynamic(ra), db = Dynamic(rb);
            if (da) Push(ra, n, db ? depth * 0.5f : depth);
            if (db) Push(rb, n * -1f, da ? depth * 0.5f : depth);
        }

        static void Push(Rigidbody2D rb, Vector2 n, float depth)
        {
            rb.position = rb.position + n * depth;
            float vn = rb.velocity.x * n.x + rb.velocity.y * n.y;
            if (vn < 0f) rb.velocity = rb.velocity - n * vn;
        }

        // to each collider's object and, as Unity does, to its body's object when that differs
        static void Send(Contact k, string what)
        {
            Tell(k.a, k.b, k.trigger, what);
            Tell(k.b, k.a, k.trigger, what);
        }

        static void Tell(Collider2D self, Collider2D other, bool trigger, string what)
        {
            object arg = trigger ? (object)other : new Collision2D(other);
            string msg = (trigger ? "OnTrigger" : "OnCollision") + what;
            GameObject go = self.gameObject;
            go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = self.Body();
            if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
