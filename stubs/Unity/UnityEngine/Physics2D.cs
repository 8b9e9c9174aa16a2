// Stand-in for Unity's 2D physics queries: Collider2D/BoxCollider2D boxes, Physics2D.Raycast, RaycastHit2D, LayerMask (layer names registry).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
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
                return new Bounds(c, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    /// <summary>
    /// Unlike Unity's RaycastHit2D, this carries only the collider, with no point, normal, distance
    /// or fraction.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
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
                    // Only BoxCollider2D components are tested, as axis-aligned boxes taken from
                    // bounds, so rotation is ignored; Unity's Raycast tests every Collider2D shape
                    // as oriented.
                    if (!(c is BoxCollider2D box) || box.destroyed || !box.enabled) continue;
                    var b = box.bounds;
                    Vector2 lo = b.min, hi = b.max;
                    bool inside = origin.x >= lo.x && origin.x <= hi.x && origin.y >= lo.y && origin.y <= hi.y;
                    float t;
                    if (inside) t = 0f;
                    else if (!Slab(origin, dir, lo, hi, out t)) continue;
                    if (t > distance || t >= bestT) continue;
                    bestT = t;
                    best = new RaycastHit2D { collider = box };
                }
            }
            return best;
        }

        static bool Slab(Vector2 o, Vector2 d, Vector2 lo, Vector2 hi, out float tEnter)
        {
            tEnter = 0f; float tExit = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float la = axis == 0 ? lo.x : lo.y, ha = axis == 0 ? hi.x : hi.y;
                if (Math.Abs(da) < 1e-9f) { if (oa < la || oa > ha) return false; continue; }
                float t1 = (la - oa) / da, t2 = (ha - oa) / da;
                if (t1 > t2) { var tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tEnter) tEnter = t1;
                if (t2 < tExit) tExit = t2;
                if (tEnter > tExit) return false;
            }
            return true;
        }
    }

    public struct LayerMask
    {
        int m_Mask;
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
                // Unity returns -1 for a name that is not defined; here the name is registered at
                // the next free number instead.
                if (!layers.TryGetValue(layerName, out int n)) layers[layerName] = n = next++;
                return n;
            }
        }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) m |= 1 << NameToLayer(n);
            return m;
        }
    }
}
