// Stand-in for the engine: physics without a solver (colliders as world shapes, bodies moved by their velocity under gravity, trigger and collision messages, overlap and ray queries).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal bool Live => IsAlive(this) && enabled && gameObject.activeInHierarchy;
        internal virtual Shape WorldShape() => Shape.Seg(transform.position, 0f, 0f);
        internal static float MaxAbs(float a, float b) => Math.Max(Math.Abs(a), Math.Abs(b));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// The box stays axis-aligned in world space and ignores the transform's rotation, unlike
        /// Unity's BoxCollider, which turns with its transform. Rays, overlaps and blocking against
        /// a rotated box therefore use this unrotated box.
        /// </summary>
        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale, half = Vector3.Scale(size, s) * 0.5f;
            return Shape.Box(transform.position + Vector3.Scale(center, s), new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z)));
        }
    }

    public class SphereCollider : Collider
    {
        /// <summary>
        /// center has no setter in this stub and stays zero, whereas Unity's SphereCollider.center
        /// can be assigned.
        /// </summary>
        public Vector3 center { get; }
        public float radius { get; set; } = 0.5f;

        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return Shape.Seg(transform.position + Vector3.Scale(center, s), 0f, radius * MaxAbs(MaxAbs(s.x, s.y), s.z));
        }
    }

    /// <summary>A vertical capsule; it moves only where the scripts put its transform.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        /// <summary>
        /// radius is fixed at 0.5 here; Unity lets CharacterController.radius be set.
        /// </summary>
        public float radius { get; } = 0.5f;
        public float height { get; set; } = 2f;

        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * MaxAbs(s.x, s.z), h = height * Math.Abs(s.y);
            return Shape.Seg(transform.position + Vector3.Scale(center, s), Math.Max(0f, h * 0.5f - r), r);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        /// <summary>
        /// position can only be read here; in Unity, assigning Rigidbody.position moves the body.
        /// </summary>
        public Vector3 position { get => transform.position; }
    }

    /// <summary>What a collision message says about the other side.</summary>
    public class Collision
    {
        internal Collision(Collider other, Rigidbody body) { collider = other; rigidbody = body; }
        public Collider collider { get; }
        public Rigidbody rigidbody { get; }
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>An axis-aligned box (min, max), or a vertical segment from min to max (same x and z) swelled by r.</summary>
    internal struct Shape
    {
        public bool box;
        public Vector3 min, max;
        public float r;

        public static Shape Box(Vector3 c, Vector3 half) => new Shape { box = true, min = c - half, max = c + half };
        public static Shape Seg(Vector3 c, float halfLength, float r)
            => new Shape { min = c - Vector3.up * halfLength, max = c + Vector3.up * halfLength, r = r };

        public Vector3 Lo => box ? min : min - Vector3.one * r;
        public Vector3 Hi => box ? max : max + Vector3.one * r;
        public float MinSize => box ? Math.Min(max.x - min.x, Math.Min(max.y - min.y, max.z - min.z)) : 2f * r;
        public Shape Moved(Vector3 d) => new Shape { box = box, min = min + d, max = max + d, r = r };
        public Shape Shrunk(float s) => box
            ? new Shape { box = true, min = Vector3.Min(min + Vector3.one * s, (min + max) * 0.5f), max = Vector3.Max(max - Vector3.one * s, (min + max) * 0.5f) }
            : new Shape { min = min, max = max, r = Math.Max(0f, r - s) };
        public Shape SweptBounds(Vector3 d) => new Shape { box = true, min = Vector3.Min(Lo, Lo + d), max = Vector3.Max(Hi, Hi + d) };

        private static float Gap(float a0, float a1, float b0, float b1) => Math.Max(0f, Math.Max(b0 - a1, a0 - b1));

        public static bool Overlap(Shape a, Shape b)
        {
            if (a.box && b.box)
                return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y
                    && a.min.z <= b.max.z && b.min.z <= a.max.z;
            if (a.box) (a, b) = (b, a);
            float dy = Gap(a.min.y, a.max.y, b.min.y, b.max.y), dx, dz, reach;
            if (b.box) { dx = Gap(a.min.x, a.min.x, b.min.x, b.max.x); dz = Gap(a.min.z, a.min.z, b.min.z, b.max.z); reach = a.r; }
            else { dx = a.min.x - b.min.x; dz = a.min.z - b.min.z; reach = a.r + b.r; }
            return dx * dx + dy * dy + dz * dz <= reach * reach;
        }

        // Where a ray (unit direction) first enters the shape; no hit when it starts inside.
        public bool Ray(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            t = float.PositiveInfinity;
            n = Vector3.zero;
            if (box)
            {
                float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(dd[i]) < 1e-12f) { if (oo[i] < lo[i] || oo[i] > hi[i]) return false; continue; }
                    float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > near) { near = t1; axis = i; }
                    far = Math.Min(far, t2);
                    if (near > far) return false;
                }
                if (axis < 0 || near < 0f) return false;
                t = near;
                float s = dd[axis] > 0 ? -1f : 1f;
                n = axis == 0 ? new Vector3(s, 0, 0) : axis == 1 ? new Vector3(0, s, 0) : new Vector3(0, 0, s);
                return true;
            }
            if (Overlap(this, Seg(o, 0f, 0f))) return false;
            float ox = o.x - min.x, oz = o.z - min.z, a = d.x * d.x + d.z * d.z, b = ox * d.x + oz * d.z, c = ox * ox + oz * oz - r * r;
            if (a > 1e-12f && b * b - a * c >= 0f)
            {
                float tc = (-b - (float)Math.Sqrt(b * b - a * c)) / a, y = o.y + d.y * tc;
                if (tc >= 0f && y >= min.y && y <= max.y) { t = tc; n = new Vector3(ox + d.x * tc, 0f, oz + d.z * tc).normalized; }
            }
            foreach (Vector3 end in new[] { min, max })
            {
                Vector3 oc = o - end;
                float bb = Vector3.Dot(oc, d), disc = bb * bb - (oc.sqrMagnitude - r * r);
                if (disc < 0f) continue;
                float ts = -bb - (float)Math.Sqrt(disc);
                if (ts >= 0f && ts < t) { t = ts; n = (o + d * ts - end).normalized; }
            }
            return t < float.PositiveInfinity;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = ~0;
        // How deep a body may sink into a solid collider it rests on or slides along.
        private const float Skin = 1e-3f;

        /// <summary>
        /// Gravity is fixed in this stub, while Unity's Physics.gravity can be assigned.
        /// </summary>
        public static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);

        private sealed class Entry
        {
            public Collider c;
            public Rigidbody body;
            public Component owner; // the rigidbody, or an enabled CharacterController, this collider moves with
            public Shape shape;
            public bool Moving => body != null && !body.isKinematic;
        }

        private readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider a, b;
            public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
            public bool Equals(Pair o) => (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            public override int GetHashCode()
                => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
        }

        // Pairs overlapping after the last step, with whether they were a trigger pair.
        private static Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();

        internal static void Reset() => touching.Clear();

        private static List<Collider> LiveColliders()
            => GameObject.SceneObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.components)
                .OfType<Collider>().Where(c => !c.destroyed && c.enabled).ToList();

        private static bool InMask(Collider c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        internal static void Simulate(float dt)
        {
            var entries = LiveColliders().Select(c =>
            {
                var e = new Entry { c = c, body = c.GetComponentInParent<Rigidbody>(), shape = c.WorldShape() };
                CharacterController cc = c.GetComponentInParent<CharacterController>();
                e.owner = e.body != null ? e.body : cc != null && cc.enabled ? cc : null;
                return e;
            }).ToList();

            var bodies = GameObject.SceneObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<Rigidbody>().ToList();
            foreach (Rigidbody rb in bodies)
            {
                if (rb.destroyed || rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
                // Every non-kinematic body falls here, with no mass, drag or per-body gravity
                // switch, unlike Unity, which honours Rigidbody.useGravity and drag.
                rb.velocity += gravity * dt;
                Move(rb, dt, entries);
                foreach (Entry e in entries) if (ReferenceEquals(e.body, rb)) e.shape = e.c.WorldShape();
            }

            // Sweep and prune along x, then the exact test for pairs that can interact.
            var sorted = entries.OrderBy(e => e.shape.Lo.x).ToList();
            var now = new Dictionary<Pair, bool>();
            for (int i = 0; i < sorted.Count; i++)
            {
                Entry a = sorted[i];
                float end = a.shape.Hi.x;
                for (int j = i + 1; j < sorted.Count && sorted[j].shape.Lo.x <= end; j++)
                {
                    Entry b = sorted[j];
                    if (a.owner == null && b.owner == null) continue;
                    if (ReferenceEquals(a.owner, b.owner)) continue;
                    bool trigger = a.c.isTrigger || b.c.isTrigger;
                    if (!trigger && !a.Moving && !b.Moving) continue;
                    if (Shape.Overlap(a.shape, b.shape)) now[new Pair(a.c, b.c)] = trigger;
                }
            }

            var events = new List<(Pair pair, bool trigger, string phase)>();
            // As the engine does, a collider disabled, deactivated or destroyed while touching sends no exit.
            foreach (var old in touching)
                if ((!now.TryGetValue(old.Key, out bool kind) || kind != old.Value) && old.Key.a.Live && old.Key.b.Live)
                    events.Add((old.Key, old.Value, "Exit"));
            foreach (var pair in now)
                events.Add((pair.Key, pair.Value, touching.TryGetValue(pair.Key, out bool was) && was == pair.Value ? "Stay" : "Enter"));
            touching = now;
            foreach (var ev in events)
            {
                Deliver(ev.pair.a, ev.pair.b, ev.trigger, ev.phase);
                Deliver(ev.pair.b, ev.pair.a, ev.trigger, ev.phase);
            }
        }

        // Moves a body by velocity * dt along a straight line, once what leads into a solid collider it rests on is taken
        // from its velocity. It stops where it would first sink past the skin into a solid collider it was not already sunk
        // in, and loses its velocity into it: it touches what it meets for the step's contacts, and is free to move along it.
        private static void Move(Rigidbody rb, float dt, List<Entry> entries)
        {
            Transform t = rb.transform;
            Vector3 w = rb.angularVelocity;
            // Spin is never damped here; Unity slows angular velocity by the body's angular drag,
            // which defaults to 0.05.
            if (w != Vector3.zero) t.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * t.rotation;
            var mine = entries.Where(e => ReferenceEquals(e.body, rb) && !e.c.isTrigger).ToList();
            var others = entries.Where(o => !ReferenceEquals(o.body, rb) && !o.c.isTrigger).ToList();
            StopAgainst(rb, mine, others);
            Vector3 move = rb.velocity * dt;
            if (move == Vector3.zero) return;
            float along = Free(mine, others, move);
            t.position += move * along;
            // Unlike Unity's solver, nothing bounces, no friction acts, and the other collider
            // gets no push or force: a body that meets a solid collider just stops or slides along
            // it.
            if (along < 1f && !StopAgainst(rb, mine, others)) rb.velocity = Vector3.zero;
        }

        // Takes from the velocity each axis that leads into a solid collider the body touches; tells whether there was one.
        private static bool StopAgainst(Rigidbody rb, List<Entry> mine, List<Entry> others)
        {
            bool any = false;
            foreach (Vector3 axis in new[] { Vector3.up, Vector3.right, Vector3.forward })
            {
                float v = Vector3.Dot(rb.velocity, axis);
                if (v == 0f || Free(mine, others, axis * (Math.Sign(v) * Skin)) >= 1f) continue;
                rb.velocity -= axis * v;
                any = true;
            }
            return any;
        }

        // The share of the move that can be made, found in sub-steps of a quarter of the body's smallest solid collider,
        // then halved down to a quarter of the skin, and backed off by that much so the body rests within the skin.
        private static float Free(List<Entry> mine, List<Entry> others, Vector3 move)
        {
            foreach (Entry e in mine) e.shape = e.c.WorldShape();
            bool Sinks(Entry o, float along) => mine.Any(m => Shape.Overlap(m.shape.Moved(move * along).Shrunk(Skin), o.shape));
            var blockers = others.Where(o => mine.Any(m => Shape.Overlap(m.shape.SweptBounds(move), o.shape)) && !Sinks(o, 0f)).ToList();
            if (blockers.Count == 0) return 1f;
            float length = move.magnitude, step = Math.Max(mine.Min(m => m.shape.MinSize) / 4f, 1e-4f);
            int n = (int)Math.Min(100000, Math.Max(1, Math.Ceiling(length / step)));
            for (int k = 1; k <= n; k++)
            {
                if (!blockers.Any(o => Sinks(o, k / (float)n))) continue;
                float lo = (k - 1) / (float)n, hi = k / (float)n;
                while ((hi - lo) * length > Skin / 4f)
                {
                    float mid = (lo + hi) * 0.5f;
                    if (blockers.Any(o => Sinks(o, mid))) hi = mid; else lo = mid;
                }
                return Math.Max(0f, lo - Skin / 4f / length);
            }
            return 1f;
        }

        // To the collider's object, and to its rigidbody's object when that is another one; only while it is still there.
        private static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            if (!self.Live) return;
            Rigidbody rb = self.attachedRigidbody;
            object arg = trigger ? other : (object)new Collision(other, Object.IsAlive(other) ? other.attachedRigidbody : null);
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase;
            self.gameObject.SendToAll(method, arg);
            if (rb != null && !ReferenceEquals(rb.gameObject, self.gameObject) && self.Live) rb.gameObject.SendToAll(method, arg);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            Shape probe = Shape.Seg(position, 0f, radius);
            return LiveColliders().Where(c => InMask(c, layerMask) && Shape.Overlap(probe, c.WorldShape())).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                if (!InMask(c, layerMask) || !c.WorldShape().Ray(origin, d, out float t, out Vector3 n) || t > maxDistance) continue;
                maxDistance = t;
                found = true;
                hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
            }
            return found;
        }
    }
}
