// Stand-in for Unity's Transform and RectTransform: the parent/child tree, local and world position, rotation, scale, Find by path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get { return ReferenceEquals(parentT, null) ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = ReferenceEquals(parentT, null) ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return ReferenceEquals(parentT, null) ? localRot : parentT.rotation * localRot; }
            set { localRot = ReferenceEquals(parentT, null) ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 lossyScale
        {
            get { return ReferenceEquals(parentT, null) ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = localPos + localRot * Vector3.Scale(localScl, p);
            return ReferenceEquals(parentT, null) ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = ReferenceEquals(parentT, null) ? p : parentT.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRot) * (v - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            for (var t = p; !ReferenceEquals(t, null); t = t.parentT)
                if (ReferenceEquals(t, this)) return; // cannot parent under own child
            var pos = position; var rot = rotation; var scl = lossyScale;
            bool wasActive = go.inWorld && go.activeInHierarchy;
            var was = new List<GameObject>();
            if (wasActive) Host.CollectActive(go, was);
            if (!ReferenceEquals(parentT, null)) parentT.children.Remove(this);
            parentT = p;
            if (!ReferenceEquals(p, null)) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = ReferenceEquals(p, null) ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
            }
            if (go.inWorld && !go.destroyed)
            {
                bool nowActive = go.activeInHierarchy;
                if (wasActive && !nowActive) Host.Deactivate(was);
                else if (!wasActive && nowActive) Host.Activate(go);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A descendant by path "a/b/c" (each part a direct child by name, inactive ones included).</summary>
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (var c in t.children) if (!c.destroyed && c.go.objName == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        /// <summary>
        /// Iterates a copy of the child list, so children added or reparented during the loop don't
        /// affect it; Unity's enumerator reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal void SwapTo(Transform nt)
        {
            nt.go = go; nt.parentT = parentT; nt.children = children;
            nt.localPos = localPos; nt.localRot = localRot; nt.localScl = localScl;
            if (!ReferenceEquals(parentT, null)) parentT.children[parentT.children.IndexOf(this)] = nt;
            foreach (var c in children) c.parentT = nt;
            go.comps[go.comps.IndexOf(this)] = nt;
            go.tr = nt;
            destroyed = true;
        }
    }

    /// <summary>
    /// Adds nothing to Transform here, with no anchors, pivot, size or rect, unlike Unity's
    /// RectTransform.
    /// </summary>
    public class RectTransform : Transform { }
}
