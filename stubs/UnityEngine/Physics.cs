// Stand-in for UnityEngine's physics (engine not available here): colliders as simple world-space shapes,
// ray and sphere casts, trigger events and the CharacterController, computed plainly; no rigid bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    // A world-space shape: a core (an axis-aligned box, or a segment a-b) grown by a radius.
    internal struct Shape
    {
        public bool isBox;
        public Vector3 min, max, a, b;
        public float radius;

        public static Shape Box(Vector3 center, Vector3 extents)
        {
            return new Shape { isBox = true, min = center - extents, max = center + extents };
        }

        public static Shape Capsule(Vector3 a, Vector3 b, float radius)
        {
            return new Shape { a = a, b = b, radius = radius };
        }

        public Shape Moved(Vector3 d)
        {
            Shape s = this;
            s.min += d; s.max += d; s.a += d; s.b += d;
            return s;
        }

        Vector3 Center { get { return isBox ? (min + max) * 0.5f : (a + b) * 0.5f; } }

        Vector3 Closest(Vector3 p)
        {
            if (isBox)
                return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            Vector3 ab = b - a;
            float len2 = Vector3.Dot(ab, ab);
            return len2 > 0f ? a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2) : a;
        }

        // Distance between the surfaces, negative when they overlap (boxes: minus the smallest overlap;
        // otherwise by alternating projection between the convex cores, so a core inside the other shape gives -radii).
        public static float Gap(Shape s, Shape o)
        {
            if (s.isBox && o.isBox)
            {
                float dx = Math.Max(o.min.x - s.max.x, s.min.x - o.max.x);
                float dy = Math.Max(o.min.y - s.max.y, s.min.y - o.max.y);
                float dz = Math.Max(o.min.z - s.max.z, s.min.z - o.max.z);
                if (dx < 0f && dy < 0f && dz < 0f) return Math.Max(dx, Math.Max(dy, dz));
                return new Vector3(Math.Max(dx, 0f), Math.Max(dy, 0f), Math.Max(dz, 0f)).magnitude;
            }
            Vector3 p = s.Closest(o.Center), q = o.Closest(p);
            for (int i = 0; i < 16; i++)
            {
                p = s.Closest(q);
                q = o.Closest(p);
            }
            return (p - q).magnitude - s.radius - o.radius;
        }

        // Where a ray (unit direction d) enters this shape grown by `grow`; false on a miss or a start inside.
        public bool Cast(Vector3 o, Vector3 d, float grow, out float t, out Vector3 n)
        {
            float r = radius + grow;
            t = float.PositiveInfinity;
            n = Vector3.zero;
            if (!isBox)
            {
                if ((o - Closest(o)).magnitude < r) return false;
                Vector3 ba = b - a, oa = o - a;
                float baba = Vector3.Dot(ba, ba), bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa);
                float qa = baba - bard * bard;
                float qb = baba * Vector3.Dot(d, oa) - baoa * bard;
                float qc = baba * Vector3.Dot(oa, oa) - baoa * baoa - r * r * baba;
                float h = qb * qb - qa * qc;
                if (baba > 1e-12f && qa > 1e-9f && h >= 0f)
                {
                    float tt = (-qb - (float)Math.Sqrt(h)) / qa, y = baoa + tt * bard;
                    if (tt >= 0f && y > 0f && y < baba)
                    {
                        t = tt;
                        n = (o + d * tt - (a + ba * (y / baba))).normalized;
                    }
                }
                SphereHit(o, d, a, r, ref t, ref n);
                SphereHit(o, d, b, r, ref t, ref n);
                return !float.IsPositiveInfinity(t);
            }
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = Axis(o, i), di = Axis(d, i), lo = Axis(min, i) - r, hi = Axis(max, i) + r;
                if (Math.Abs(di) < 1e-9f)
                {
                    if (oi < lo || oi > hi) return false;
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di, side = -1f;
                if (t1 > t2)
                {
                    float s = t1; t1 = t2; t2 = s;
                    side = 1f;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    n = new Vector3(i == 0 ? side : 0f, i == 1 ? side : 0f, i == 2 ? side : 0f);
                }
                tmax = Math.Min(tmax, t2);
            }
            if (tmin > tmax || tmin < 0f) return false;
            t = tmin;
            return true;
        }

        static void SphereHit(Vector3 o, Vector3 d, Vector3 c, float r, ref float t, ref Vector3 n)
        {
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d), h = b * b - (Vector3.Dot(oc, oc) - r * r);
            if (h < 0f) return;
            float tt = -b - (float)Math.Sqrt(h);
            if (tt >= 0f && tt < t)
            {
                t = tt;
                n = (o + d * tt - c).normalized;
            }
        }

        static float Axis(Vector3 v, int i)
        {
            return i == 0 ? v.x : i == 1 ? v.y : v.z;
        }
    }

    public class Collider : Component
    {
        static readonly List<Collider> all = new List<Collider>();
        bool on = true;

        public Collider()
        {
            all.Add(this);
        }

        public bool enabled { get { return on; } set { on = value; } }
        public bool isTrigger { get; set; }

        internal override void OnCloned()
        {
            base.OnCloned();
            all.Add(this);
        }

        internal bool Live { get { return this != null && on && gameObject != null && gameObject.IsLive; } }

        internal static List<Collider> LiveColliders()
        {
            all.RemoveAll(c => c == null);
            return all.FindAll(c => c.Live);
        }

        internal virtual Shape GetShape()
        {
            return BoxShape(Vector3.zero, Vector3.one);
        }

        internal static Vector3 LossyScale(Transform t)
        {
            Vector3 s = t.lossyScale;
            return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }

        internal Vector3 WorldCenter(Vector3 center)
        {
            return transform.TransformPoint(center);
        }

        // The axis-aligned box around the rotated, scaled local box.
        internal Shape BoxShape(Vector3 center, Vector3 size)
        {
            Vector3 e = Vector3.Scale(size, LossyScale(transform)) * 0.5f;
            Quaternion q = transform.rotation;
            Vector3 x = q * Vector3.right, y = q * Vector3.up, z = q * Vector3.forward;
            Vector3 ext = new Vector3(
                Math.Abs(x.x * e.x) + Math.Abs(y.x * e.y) + Math.Abs(z.x * e.z),
                Math.Abs(x.y * e.x) + Math.Abs(y.y * e.y) + Math.Abs(z.y * e.z),
                Math.Abs(x.z * e.x) + Math.Abs(y.z * e.y) + Math.Abs(z.z * e.z));
            return Shape.Box(WorldCenter(center), ext);
        }

        internal Shape CapsuleShape(Vector3 center, float radius, float height, Vector3 axis)
        {
            Vector3 s = LossyScale(transform);
            float r = radius * Math.Max(s.x, s.z);
            float half = Math.Max(height * s.y * 0.5f - r, 0f);
            Vector3 c = WorldCenter(center);
            return Shape.Capsule(c - axis * half, c + axis * half, r);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// A rotated box collides as the larger axis-aligned box that encloses it, unlike Unity,
        /// which tests the rotated box itself, so a turned box reaches farther here at its corners
        /// and edges.
        /// </summary>
        internal override Shape GetShape()
        {
            return BoxShape(center, size);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Shape GetShape()
        {
            Vector3 s = LossyScale(transform), c = WorldCenter(center);
            return Shape.Capsule(c, c, radius * Math.Max(s.x, Math.Max(s.y, s.z)));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        internal override Shape GetShape()
        {
            // The capsule always lies along the transform's local up axis; there is no direction
            // setting for an X- or Z-aligned capsule as in Unity.
            return CapsuleShape(center, radius, height, transform.rotation * Vector3.up);
        }
    }

    // A mesh stands in as the unit box of its transform (a cube mesh's bounds).
    public class MeshCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        const float Skin = 0.01f;

        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        internal override Shape GetShape()
        {
            return CapsuleShape(center, radius, height, Vector3.up);
        }

        // Moves per axis (x, z, then y), stopping each at the first solid collider; Below when resting on one.
        public CollisionFlags Move(Vector3 motion)
        {
            // Motion is cut off axis by axis where it meets a solid, with no sliding along slopes,
            // no step climbing and no slope limit, and no OnControllerColliderHit message is sent,
            // unlike Unity's CharacterController, which slides, steps up to stepOffset and reports
            // each hit.
            List<Collider> solids = LiveColliders().FindAll(c => !c.isTrigger && !IsOwn(c.transform));
            Shape[] shapes = solids.ConvertAll(c => c.GetShape()).ToArray();
            CollisionFlags flags = CollisionFlags.None;
            if (Slide(shapes, new Vector3(motion.x, 0f, 0f))) flags |= CollisionFlags.Sides;
            if (Slide(shapes, new Vector3(0f, 0f, motion.z))) flags |= CollisionFlags.Sides;
            if (Slide(shapes, new Vector3(0f, motion.y, 0f))) flags |= motion.y > 0f ? CollisionFlags.Above : CollisionFlags.Below;
            if (motion.y <= 0f && Blocked(shapes, GetShape(), Vector3.down * (2f * Skin))) flags |= CollisionFlags.Below;
            return flags;
        }

        bool IsOwn(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                if (t == transform) return true;
            }
            return false;
        }

        // Moves by delta in small sub-steps; true if a collider stopped it.
        bool Slide(Shape[] solids, Vector3 delta)
        {
            float len = delta.magnitude;
            if (len <= 0f) return false;
            int steps = Math.Max(1, Mathf.CeilToInt(len / Math.Max(radius * 0.5f, 0.05f)));
            Vector3 sub = delta * (1f / steps);
            for (int i = 0; i < steps; i++)
            {
                Shape start = GetShape();
                if (!Blocked(solids, start, sub))
                {
                    transform.position += sub;
                    continue;
                }
                float lo = 0f, hi = 1f;
                for (int k = 0; k < 12; k++)
                {
                    float mid = (lo + hi) * 0.5f;
                    if (Blocked(solids, start, sub * mid)) hi = mid; else lo = mid;
                }
                transform.position += sub * lo;
                return true;
            }
            return false;
        }

        // True if moving `from` by d sinks it deeper (beyond the skin) into a collider; one it starts deep inside is ignored.
        bool Blocked(Shape[] solids, Shape from, Vector3 d)
        {
            Shape to = from.Moved(d);
            foreach (Shape s in solids)
            {
                float now = Shape.Gap(from, s);
                if (now <= -from.radius + 1e-4f) continue;
                float next = Shape.Gap(to, s);
                if (next < -Skin && next < now - 1e-5f) return true;
            }
            return false;
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static int DefaultMask { get { return ~(1 << LayerMask.NameToLayer("Ignore Raycast")); } }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Cast(ray.origin, ray.direction, 0f, float.PositiveInfinity, DefaultMask, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Cast(ray.origin, ray.direction, 0f, distance, DefaultMask, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, 0f, distance, layerMask, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            return Cast(origin, direction, 0f, distance, DefaultMask, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(origin, direction, 0f, distance, layerMask, out hitInfo);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(origin, direction, radius, distance, layerMask, out hitInfo);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layermask)
        {
            return Hits(origin, direction, 0f, distance, layermask).ToArray();
        }

        static List<RaycastHit> Hits(Vector3 origin, Vector3 direction, float radius, float distance, int mask)
        {
            var hits = new List<RaycastHit>();
            float len = direction.magnitude;
            if (len < 1e-9f) return hits;
            Vector3 d = direction * (1f / len);
            foreach (Collider c in Collider.LiveColliders())
            {
                float t;
                Vector3 n;
                if ((mask & (1 << c.gameObject.layer)) == 0 || !c.GetShape().Cast(origin, d, radius, out t, out n) || t > distance)
                    continue;
                hits.Add(new RaycastHit { point = origin + d * t - n * radius, normal = n, distance = t, collider = c });
            }
            return hits;
        }

        static bool Cast(Vector3 origin, Vector3 direction, float radius, float distance, int mask, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (RaycastHit h in Hits(origin, direction, radius, distance, mask))
            {
                if (found && h.distance >= hitInfo.distance) continue;
                hitInfo = h;
                found = true;
            }
            return found;
        }

        // Called by the player loop after each FixedUpdate pass: trigger overlaps give OnTriggerEnter/Stay/Exit to both sides.
        internal static void Simulate()
        {
            List<Collider> live = Collider.LiveColliders();
            List<Shape> shapes = live.ConvertAll(c => c.GetShape());
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Any overlapping pair with a trigger on at least one side counts, and no
                    // Rigidbody is needed, unlike Unity, which reports a trigger pair only when
                    // one side has a Rigidbody or a CharacterController; pairs of solid colliders
                    // send no OnCollision messages at all.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Shape.Gap(shapes[i], shapes[j]) < 0f)
                        now.Add((a, b));
                }
            }
            var before = touching;
            touching = now;
            foreach (var p in now) Send(before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", p);
            foreach (var p in before)
            {
                if (!now.Contains(p) && p.Item1.Live && p.Item2.Live) Send("OnTriggerExit", p);
            }
        }

        static void Send(string message, (Collider, Collider) p)
        {
            p.Item1.SendMessage(message, p.Item2, SendMessageOptions.DontRequireReceiver);
            p.Item2.SendMessage(message, p.Item1, SendMessageOptions.DontRequireReceiver);
        }
    }
}
