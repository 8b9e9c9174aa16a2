// Stand-in for Unity's 2D physics queries: Collider2D/BoxCollider2D boxes, Physics2D.Raycast, RaycastHit2D, LayerMask (layer names registry).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>World box: position + offset (scaled), size * |lossyScale|.</summary>
        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
                return new Bounds(new Vector3(c.x, c.y, c.z), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static bool queriesStartInColliders = true;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
        /// <summary>The nearest active, enabled BoxCollider2D on a layer in the mask along the ray.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            var dir = direction.normalized;
            foreach (var go in Host.Snapshot())
            {
                if (go.destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
                foreach (var c in go.comps)
                {
                    if (!(c is BoxCollider2D box) || box.destroyed || !box.enabled) continue;
                    var b = box.bounds;
                    Vector2 lo = b.min, hi = b.max;
                    bool inside = origin.x >= lo.x && origin.x <= hi.x && origin.y >= lo.y && origin.y <= hi.y;
                    float t; Vector2 normal;
                    if (inside)
                    {
                        if (!queriesStartInColliders) continue;
                        t = 0f; normal = -dir;
                    }
                    else if (!Slab(origin, dir, lo, hi, out t, out normal)) continue;
                    if (t > distance || t >= bestT) continue;
                    bestT = t;
                    best = new RaycastHit2D { collider = box, point = origin + dir * t, normal = normal, distance = t, fraction = float.IsInfinity(distance) ? 0f : t / distance };
                }
            }
            return best;
        }

        static bool Slab(Vector2 o, Vector2 d, Vector2 lo, Vector2 hi, out float tEnter, out Vector2 normal)
        {
            tEnter = 0f; float tExit = float.PositiveInfinity; normal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float la = axis == 0 ? lo.x : lo.y, ha = axis == 0 ? hi.x : hi.y;
                if (Math.Abs(da) < 1e-9f) { if (oa < la || oa > ha) return false; continue; }
                float t1 = (la - oa) / da, t2 = (ha - oa) / da;
                var n = axis == 0 ? new Vector2(-Math.Sign(da), 0) : new Vector2(0, -Math.Sign(da));
                if (t1 > t2) { var tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tEnter) { tEnter = t1; normal = n; }
                if (t2 < tExit) tExit = t2;
                if (tEnter > tExit) return false;
            }
            return true;
        }
    }

    public struct LayerMask
    {
        int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
        static int next = 8;

        /// <summary>Layer number of a name; an unknown name gets the next free user layer (8, 9, ...).</summary>
        public static int NameToLayer(string layerName)
        {
            lock (layers)
            {
                if (!layers.TryGetValue(layerName, out int n)) layers[layerName] = n = next++;
                return n;
            }
        }
        public static string LayerToName(int layer)
        {
            lock (layers) { foreach (var kv in layers) if (kv.Value == layer) return kv.Key; }
            return "";
        }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) m |= 1 << NameToLayer(n);
            return m;
        }
    }
}
