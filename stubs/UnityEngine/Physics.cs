// Stand-in for the Unity engine (not Unity's code): plain 2D physics, with a bounce off solid colliders.
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public bool isKinematic;

        /// <summary>One fixed step of the force.</summary>
        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        internal virtual Vector2 LocalSize => Vector2.zero;

        /// <summary>The shape's point nearest p: here its world box.</summary>
        internal virtual Vector2 Closest(Vector2 p)
        {
            var (min, max) = Box;
            return new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y));
        }

        /// <summary>The world box of the local shape through the transform.</summary>
        internal (Vector2 min, Vector2 max) Box => Physics2D.WorldBox(transform, LocalSize);

        internal Rigidbody2D Body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 LocalSize => size;

        /// <summary>The box as it is turned: p clamped in the box's own frame.</summary>
        internal override Vector2 Closest(Vector2 p)
        {
            var world = transform.World;
            if (!N.Matrix4x4.Invert(world, out var inverse)) return base.Closest(p);
            var local = N.Vector3.Transform(new N.Vector3(p.x, p.y, 0), inverse);
            var clamped = new N.Vector3(Mathf.Clamp(local.X, -size.x / 2, size.x / 2), Mathf.Clamp(local.Y, -size.y / 2, size.y / 2), 0);
            return Vector3.From(N.Vector3.Transform(clamped, world));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 LocalSize => new Vector2(radius * 2, radius * 2);
        internal float WorldRadius => radius * System.Math.Max(transform.lossyScale.x, transform.lossyScale.y);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static (Vector2 min, Vector2 max) WorldBox(Transform t, Vector2 size)
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (var (x, y) in new[] { (-1, -1), (-1, 1), (1, -1), (1, 1) })
            {
                Vector3 p = t.TransformPoint(new Vector3(x * size.x / 2, y * size.y / 2, 0));
                minX = System.Math.Min(minX, p.x); maxX = System.Math.Max(maxX, p.x);
                minY = System.Math.Min(minY, p.y); maxY = System.Math.Max(maxY, p.y);
            }
            return (new Vector2(minX, minY), new Vector2(maxX, maxY));
        }

        static List<Collider2D> Colliders() =>
            Host.Live().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>With zero distance, an overlap test of the circle; the nearest hit, ties to the newest object.</summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            // The direction and distance are never read, so every call is an overlap test at the
            // origin, unlike Unity, which sweeps the circle along the direction.
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                // A circle collider is tested here by its world box, through the base Closest,
                // unlike Unity, which uses the true circle.
                Vector2 point = c.Closest(origin);
                float d = (point - origin).magnitude;
                if (d <= radius && (d < best || (d == best && c.gameObject.id > hit.collider.gameObject.id)))
                {
                    best = d;
                    hit = new RaycastHit2D { collider = c, point = point };
                }
            }
            return hit;
        }

        internal static void Step(float dt)
        {
            var bodies = Host.Live().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            foreach (var body in bodies)
            {
                // Gravity is fixed at (0, -9.81) here, while Unity reads it from
                // Physics2D.gravity, which can be changed.
                if (!body.isKinematic) body.velocity += new Vector2(0, -9.81f) * (body.gravityScale * dt);
                body.transform.position += (Vector3)(body.velocity * dt);
            }

            // Every pair of enabled colliders is tested whatever their layers, unlike Unity, which
            // also applies the layer collision matrix.
            var colliders = Colliders();
            var boxes = colliders.Select(c => c.Box).ToList();
            var now = new HashSet<(int, int)>();
            var started = new List<(Collider2D, Collider2D, Vector2, Vector2)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y) continue;
                    Rigidbody2D bodyA = colliders[i].Body, bodyB = colliders[j].Body;
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
                    var point = new Vector2(
                        (System.Math.Max(a.min.x, b.min.x) + System.Math.Min(a.max.x, b.max.x)) / 2,
                        (System.Math.Max(a.min.y, b.min.y) + System.Math.Min(a.max.y, b.max.y)) / 2);
                    var normal = Vector2.zero;
                    if (!CircleMeetsBox(colliders[i], colliders[j], ref point, ref normal)) continue;
                    var key = (colliders[i].id, colliders[j].id);
                    now.Add(key);
                    if (!touching.Contains(key)) started.Add((colliders[i], colliders[j], point, normal));
                }
            touching.Clear();
            touching.UnionWith(now);
            // Only enter messages are sent, and only on the first step of a contact, unlike Unity,
            // which also sends stay and exit messages. Overlapping bodies are not pushed apart:
            // only their velocity is turned back.
            foreach (var (a, b, point, normal) in started)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!trigger)
                {
                    Bounce(a, b, normal);
                    Bounce(b, a, normal * -1);
                }
                Notify(a, b, trigger, point);
                Notify(b, a, trigger, point);
            }
        }

        /// <summary>
        /// A circle against a box, the box as it is turned: the contact is the box's point nearest the
        /// circle's centre, and the normal runs from b toward a. Other pairs keep their world boxes' overlap.
        /// </summary>
        static bool CircleMeetsBox(Collider2D a, Collider2D b, ref Vector2 point, ref Vector2 normal)
        {
            if (a is BoxCollider2D && b is CircleCollider2D)
            {
                bool met = CircleMeetsBox(b, a, ref point, ref normal);
                normal = normal * -1;
                return met;
            }
            if (!(a is CircleCollider2D circle) || !(b is BoxCollider2D box)) return true;
            Vector2 centre = circle.transform.position;
            point = box.Closest(centre);
            normal = (centre - point).normalized;
            return (centre - point).magnitude <= circle.WorldRadius;
        }

        /// <summary>
        /// As the solver does before the messages: a dynamic body meeting a collider not on a dynamic body
        /// has the part of its velocity into the other turned back, times the larger bounciness.
        /// </summary>
        static void Bounce(Collider2D self, Collider2D other, Vector2 normal)
        {
            Rigidbody2D body = self.Body, otherBody = other.Body;
            if (body == null || body.isKinematic || (otherBody != null && !otherBody.isKinematic)) return;
            float into = body.velocity.x * normal.x + body.velocity.y * normal.y;
            if (into >= 0) return;
            float bounciness = System.Math.Max(self.sharedMaterial?.bounciness ?? 0, other.sharedMaterial?.bounciness ?? 0);
            body.velocity -= normal * (into * (1 + bounciness));
        }

        static void Notify(Collider2D self, Collider2D other, bool trigger, Vector2 point)
        {
            foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (trigger) Host.Send(script, "OnTriggerEnter2D", (Collider2D)other);
                else Host.Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject, contacts = new[] { new ContactPoint2D { point = point } } });
        }
    }
}
