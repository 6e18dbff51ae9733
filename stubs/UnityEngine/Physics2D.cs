// Stand-in for Unity's 2D physics: box/circle colliders (axis-aligned, scaled by the transform), overlap checked each
// FixedUpdate to send OnTriggerEnter2D/OnCollisionEnter2D (and the Exit messages) to both sides; Raycast at a point.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public RigidbodyType2D bodyType { get; set; }
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        /// <summary>
        /// Moves the transform at once, while Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 p) => position = p;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public bool OverlapPoint(Vector2 p) { Bounds(out var min, out var max); return Contains(p, min, max); }
        internal abstract void Bounds(out Vector2 min, out Vector2 max);
        internal virtual bool Contains(Vector2 p, Vector2 min, Vector2 max) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        internal Vector2 Center
        {
            get { var s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            var s = transform.lossyScale;
            // Rotation is ignored, so the box stays axis-aligned; Unity turns the box with its
            // transform.
            var half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            min = Center - half; max = Center + half;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            var r = new Vector2(WorldRadius, WorldRadius);
            min = Center - r; max = Center + r;
        }
        internal override bool Contains(Vector2 p, Vector2 min, Vector2 max) => (p - Center).sqrMagnitude <= WorldRadius * WorldRadius;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public Rigidbody2D otherRigidbody => otherCollider.attachedRigidbody;
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
        public Rigidbody2D rigidbody => collider?.attachedRigidbody;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D a, Collider2D b)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Active() => Engine.awake.OfType<Collider2D>()
            .Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                float r = ca.WorldRadius + cb.WorldRadius;
                return (ca.Center - cb.Center).sqrMagnitude <= r * r;
            }
            if (a is CircleCollider2D) (a, b) = (b, a);
            b.Bounds(out var bmin, out var bmax);
            a.Bounds(out var amin, out var amax);
            if (b is CircleCollider2D circle)
            {
                var c = circle.Center;
                var nearest = new Vector2(Mathf.Clamp(c.x, amin.x, amax.x), Mathf.Clamp(c.y, amin.y, amax.y));
                return (nearest - c).sqrMagnitude <= circle.WorldRadius * circle.WorldRadius;
            }
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y;
        }

        internal static void Step()
        {
            var cols = Active();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (cols[i].gameObject != cols[j].gameObject && Overlap(cols[i], cols[j]))
                        now.Add((cols[i], cols[j]));
            // Only Enter and Exit are sent; Unity also sends the Stay messages each step while a
            // pair keeps touching.
            foreach (var p in now.Where(p => !contacts.Contains(p)).ToList()) { contacts.Add(p); Send(p.Item1, p.Item2, "Enter"); }
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) { contacts.Remove(p); Send(p.a, p.b, "Exit"); }
        }

        static void Send(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (self.destroyed || other.destroyed) continue;
                // relativeVelocity is left at zero here, while Unity fills it from the motion of
                // the two bodies.
                object arg = trigger ? other : (object)new Collision2D { collider = other, otherCollider = self };
                string method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
                foreach (var m in self.gameObject.GetComponents<MonoBehaviour>())
                    if (!m.destroyed) Engine.Call(m, method, arg, true);
            }
        }

        internal static void Forget(Collider2D c) => contacts.RemoveWhere(p => p.a == (object)c || p.b == (object)c);

        /// <summary>The collider containing the origin (nearest the camera first); the direction is not followed.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity);
        /// <summary>
        /// distance and layerMask are ignored and the hit's distance stays 0; Unity filters by
        /// layer and returns the first collider along the ray within distance.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            var hit = Active().Where(c => c.OverlapPoint(origin))
                .OrderBy(c => c.transform.position.z).ThenByDescending(c => c.GetInstanceID()).FirstOrDefault();
            return new RaycastHit2D { collider = hit, point = origin };
        }
        public static Collider2D OverlapPoint(Vector2 point) => Raycast(point, Vector2.zero).collider;
    }
}
