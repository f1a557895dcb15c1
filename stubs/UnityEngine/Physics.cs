// Stand-in for the Unity engine: plain 2D and 3D physics (falling bodies, resting on boxes below,
// collision and trigger messages), as far as src/ uses them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 Center => transform.position;
        internal virtual Vector2 Half => new Vector2(0, 0);
        internal virtual float Radius => -1;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Center => transform.position + center;
        internal override Vector2 Half => new Vector2(size.x / 2, size.y / 2);
    }

    /// <summary>
    /// There is no center offset here, unlike Unity's SphereCollider, so the sphere always sits at
    /// the transform's position.
    /// </summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector2 Half => new Vector2(radius, radius);
        internal override float Radius => radius;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Rigidbody2D : Component
    {
        internal float velocity, restTime;
        internal BoxCollider2D touching;
        public bool IsSleeping() => restTime >= 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float drag;
        internal float velocity;
    }

    /// <summary>
    /// Has no members here, unlike Unity's RaycastHit, which carries point, normal, collider and
    /// distance.
    /// </summary>
    public struct RaycastHit { }

    internal static class PhysicsWorld
    {
        const float Gravity = -9.81f, Eps = 0.001f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching = new HashSet<(Collider, Collider)>();

        static List<T> Live<T>() where T : Component =>
            Engine.Objects.SelectMany(o => o.components.OfType<T>()).Where(c => !c.destroyed).ToList();

        /// <summary>
        /// Bodies only fall straight down and stop on boxes below; there is no sideways motion,
        /// bouncing or rotation as in Unity's physics.
        /// </summary>
        internal static void Step(float dt)
        {
            var boxes = Live<BoxCollider2D>().Where(b => b.enabled).ToList();
            foreach (Rigidbody2D body in Live<Rigidbody2D>().OrderBy(b => b.transform.position.y))
                Step2D(body, boxes, dt);

            var colliders = Live<Collider>().Where(c => c.enabled).ToList();
            foreach (Rigidbody body in Live<Rigidbody>())
                if (!body.isKinematic && body.useGravity) Step3D(body, colliders, dt);

            Triggers(colliders);
        }

        /// <summary>
        /// Only OnCollisionEnter2D is sent, on landing, while Unity also sends OnCollisionStay2D
        /// and OnCollisionExit2D.
        /// </summary>
        static void Step2D(Rigidbody2D body, List<BoxCollider2D> boxes, float dt)
        {
            BoxCollider2D own = body.GetComponent<BoxCollider2D>();
            Vector3 p = body.transform.position;
            float half = own != null ? own.size.y / 2 : 0.5f, halfW = own != null ? own.size.x / 2 : 0.5f;
            float bottom = p.y - half;
            BoxCollider2D support = null;
            float top = float.MinValue;
            foreach (BoxCollider2D box in boxes)
            {
                if (box == own || box.gameObject == body.gameObject) continue;
                Vector3 q = box.transform.position;
                float boxTop = q.y + box.size.y / 2;
                if (Math.Abs(q.x - p.x) < halfW + box.size.x / 2 - 0.01f && boxTop <= bottom + Eps && boxTop > top)
                {
                    top = boxTop;
                    support = box;
                }
            }
            if (support != null && body.velocity == 0 && bottom - top <= Eps)
            {
                body.restTime += dt;
                return;
            }
            body.restTime = 0;
            body.velocity += Gravity * dt;
            float y = p.y + body.velocity * dt;
            if (support != null && y - half <= top)
            {
                body.transform.position = new Vector3(p.x, top + half, p.z);
                body.velocity = 0;
                if (body.touching != support)
                {
                    body.touching = support;
                    Engine.Send(body.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = support.gameObject });
                    Engine.Send(support.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = body.gameObject });
                }
                return;
            }
            body.touching = null;
            body.transform.position = new Vector3(p.x, y, p.z);
        }

        /// <summary>
        /// Landing sends no collision message here, unlike Unity's OnCollisionEnter.
        /// </summary>
        static void Step3D(Rigidbody body, List<Collider> colliders, float dt)
        {
            Collider own = body.GetComponent<Collider>();
            Vector3 p = body.transform.position;
            float half = own != null ? own.Half.y : 0, halfW = own != null ? own.Half.x : 0;
            body.velocity = (body.velocity + Gravity * dt) * Math.Max(0, 1 - body.drag * dt);
            float y = p.y + body.velocity * dt;
            foreach (BoxCollider box in colliders.OfType<BoxCollider>())
            {
                if (box.isTrigger || box.gameObject == body.gameObject) continue;
                Vector3 c = box.Center;
                float top = c.y + box.Half.y;
                if (Math.Abs(c.x - p.x) < halfW + box.Half.x && p.y - half >= top - Eps && y - half <= top)
                {
                    y = top + half;
                    body.velocity = 0;
                }
            }
            body.transform.position = new Vector3(p.x, y, p.z);
        }

        /// <summary>
        /// Only x and y are compared and z is ignored, while Unity's 3D colliders must also meet in
        /// depth.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca = a.Center, cb = b.Center;
            if (a.Radius >= 0 && b.Radius >= 0)
                return (ca.x - cb.x) * (ca.x - cb.x) + (ca.y - cb.y) * (ca.y - cb.y) < (a.Radius + b.Radius) * (a.Radius + b.Radius);
            if (a.Radius >= 0 || b.Radius >= 0)
            {
                Collider circle = a.Radius >= 0 ? a : b, box = a.Radius >= 0 ? b : a;
                Vector3 cc = circle.Center, bc = box.Center;
                float dx = Math.Max(Math.Abs(cc.x - bc.x) - box.Half.x, 0), dy = Math.Max(Math.Abs(cc.y - bc.y) - box.Half.y, 0);
                return dx * dx + dy * dy < circle.Radius * circle.Radius;
            }
            return Math.Abs(ca.x - cb.x) < a.Half.x + b.Half.x && Math.Abs(ca.y - cb.y) < a.Half.y + b.Half.y;
        }

        /// <summary>
        /// No OnTriggerExit is ever sent, and pairs need no Rigidbody here, while Unity sends exits
        /// and requires a Rigidbody on one side.
        /// </summary>
        static void Triggers(List<Collider> colliders)
        {
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                if (a.destroyed || b.destroyed) continue;
                if (!touching.Contains((a, b)))
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter", a);
                }
                Engine.Send(a.gameObject, "OnTriggerStay", b);
                Engine.Send(b.gameObject, "OnTriggerStay", a);
            }
            touching = now;
        }

        internal static Collider Under(Vector3 world)
        {
            Camera cam = Camera.main;
            float camZ = cam != null ? cam.transform.position.z : -10;
            return Live<Collider>().Where(c => c.enabled && Contains(c, world))
                .OrderBy(c => Math.Abs(c.Center.z - camZ)).FirstOrDefault();
        }

        static bool Contains(Collider c, Vector3 p)
        {
            Vector3 cc = c.Center;
            if (c.Radius >= 0) return (cc.x - p.x) * (cc.x - p.x) + (cc.y - p.y) * (cc.y - p.y) <= c.Radius * c.Radius;
            return Math.Abs(cc.x - p.x) <= c.Half.x && Math.Abs(cc.y - p.y) <= c.Half.y;
        }
    }
}
