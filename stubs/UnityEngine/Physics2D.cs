// Stand-in for Unity's 2D physics: rigidbodies under gravity and forces in fixed steps, box
// colliders, and OnTriggerEnter2D to the scripts of both objects when two enabled colliders
// (at least one with a rigidbody) start to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;

        /// <summary>A force over one fixed step: velocity += force / mass x the step.</summary>
        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Size => Vector2.zero;

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
                return null;
            }
        }

        /// <summary>
        /// Tests axis-aligned boxes from world position and lossy scale. Unlike Unity, the
        /// collider's rotation and offset play no part.
        /// </summary>
        internal bool Overlaps(Collider2D other)
        {
            Vector3 s1 = transform.lossyScale, s2 = other.transform.lossyScale;
            Vector3 c1 = transform.position, c2 = other.transform.position;
            float w1 = Math.Abs(Size.x * s1.x) / 2, h1 = Math.Abs(Size.y * s1.y) / 2;
            float w2 = Math.Abs(other.Size.x * s2.x) / 2, h2 = Math.Abs(other.Size.y * s2.y) / 2;
            return Math.Abs(c1.x - c2.x) <= w1 + w2 && Math.Abs(c1.y - c2.y) <= h1 + h2;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    /// <summary>A 3D body: only its rotation is moved.</summary>
    public sealed class Rigidbody : Component
    {
        public Quaternion rotation => transform.rotation;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public sealed class Collision2D { }

    public sealed class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static float pending;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            pending = 0;
            touching.Clear();
        }

        /// <summary>Runs the fixed steps that the scaled time dt covers.</summary>
        internal static void Simulate(float dt)
        {
            pending += dt;
            while (pending >= Time.fixedDeltaTime)
            {
                pending -= Time.fixedDeltaTime;
                Step(Time.fixedDeltaTime);
            }
        }

        static void Step(float step)
        {
            var live = Engine.SceneObjects.Where(o => o.activeInHierarchy).ToList();
            foreach (var rb in live.SelectMany(o => o.components.OfType<Rigidbody2D>()).Where(r => !r.isKinematic && !r.destroyed))
            {
                rb.velocity += gravity * (rb.gravityScale * step);
                rb.transform.position += (Vector3)(rb.velocity * step);
            }

            var colliders = live.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any overlapping pair with a body sends OnTriggerEnter2D, and nothing pushes
                    // the bodies apart. In Unity the message needs a collider marked as trigger;
                    // solid colliders collide instead.
                    if ((a.Body == null && b.Body == null) || a.Body == (object)b.Body || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Enter(a, b);
                    Enter(b, a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            if (!self || !other) return;
            var receivers = new List<GameObject> { self.gameObject };
            if (self.Body != null && self.Body.gameObject != self.gameObject) receivers.Add(self.Body.gameObject);
            foreach (var go in receivers)
                foreach (var mb in go.components.OfType<MonoBehaviour>().Where(m => m.isActiveAndEnabled).ToList())
                    Engine.Send(mb, "OnTriggerEnter2D", other);
        }
    }
}
