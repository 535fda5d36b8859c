// Stand-in for Unity's physics (UnityEngine): plain axis-aligned boxes. BoxCollider, Rigidbody,
// layers and LayerMask; OnTriggerEnter(Collider) to both sides when two colliders begin to overlap
// and one of them is a trigger; Physics.OverlapBox, Physics.Raycast (the nearest hit within the
// distance and mask), IgnoreCollision, IgnoreLayerCollision; Physics2D.Raycast against BoxCollider2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    public class Collision2D
    {
        public Transform transform;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        internal abstract (Vector3 min, Vector3 max) Bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override (Vector3 min, Vector3 max) Bounds
        {
            get
            {
                var scale = transform.lossyScale;
                var c = transform.position + transform.rotation * Vector3.Scale(scale, center);
                // Only the center turns with the transform's rotation; the half extents stay on
                // the world axes. Unity's BoxCollider turns the whole box with its object.
                var h = Vector3.Scale(scale, size) / 2;
                h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
                return (c - h, c + h);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
    }

    public class BoxCollider2D : Collider2D { }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<T> Live<T>() where T : Behaviour =>
            Engine.Live.SelectMany(g => g.GetComponents<T>()).Where(c => c.enabled);

        static bool Ignores(Collider a, Collider b) =>
            ignored.Contains((a, b)) || ignored.Contains((b, a)) ||
            ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer)) ||
            ignoredLayers.Contains((b.gameObject.layer, a.gameObject.layer));

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y &&
            a.min.z < b.max.z && b.min.z < a.max.z;

        public static void IgnoreCollision(Collider collider1, Collider collider2) => ignored.Add((collider1, collider2));
        public static void IgnoreLayerCollision(int layer1, int layer2) => ignoredLayers.Add((layer1, layer2));

        internal static void Reset()
        {
            ignored.Clear();
            ignoredLayers.Clear();
            touching.Clear();
        }

        /// <summary>Finds the pairs that began to overlap since the last step and tells both sides.</summary>
        internal static void Step()
        {
            var colliders = Live<Collider>().ToArray();
            var bounds = colliders.Select(c => c.Bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // No Rigidbody is needed on either side here. Unity sends OnTriggerEnter only
                    // when at least one of the two objects has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && !Ignores(a, b) && Overlap(bounds[i], bounds[j])) now.Add((a, b));
                }
            var entered = now.Where(p => !touching.Contains(p)).ToArray();
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (!a.destroyed && !b.destroyed) Engine.Send(a.gameObject, "OnTriggerEnter", b, false);
                if (!a.destroyed && !b.destroyed) Engine.Send(b.gameObject, "OnTriggerEnter", a, false);
            }
        }

        /// <summary>
        /// The orientation argument is ignored, so the query box stays axis-aligned. Unity rotates
        /// the box by it.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) =>
            Live<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 &&
                                        Overlap(c.Bounds, (center - halfExtents, center + halfExtents))).ToArray();

        /// <summary>Distance along the unit direction to the box, or -1; a box holding the origin is not hit.</summary>
        internal static float Enter(Vector3 min, Vector3 max, Vector3 o, Vector3 d)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z }, os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < lo[i] || os[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var c in Live<Collider>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Bounds;
                var t = Enter(min, max, origin, d);
                if (t >= 0 && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
    }

    public static class Physics2D
    {
        /// <summary>The nearest BoxCollider2D along the ray, however far.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            foreach (var c in Physics.Live<Collider2D>())
            {
                var s = c.transform.lossyScale;
                Vector2 center = c.transform.position + Vector3.Scale(s, c.offset);
                var h = new Vector3(Math.Abs(c.size.x * s.x), Math.Abs(c.size.y * s.y), 1) / 2;
                // A box that holds the origin makes Enter return -1, so that box is skipped.
                // Unity's Physics2D.Raycast by default reports a collider that the ray starts
                // inside.
                var t = Physics.Enter((Vector3)center - h, (Vector3)center + h, origin, ((Vector3)direction).normalized);
                if (t >= 0 && t < bestT) { bestT = t; best.collider = c; }
            }
            return best;
        }
    }
}
