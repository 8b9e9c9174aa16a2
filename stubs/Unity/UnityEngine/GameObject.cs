// Stand-in for Unity's GameObject: components, active state, tag/layer, Find by name, path or tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform tr;
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeFlag = true;
        internal bool inWorld;  // false for prefab templates (assets)
        internal bool keep;     // DontDestroyOnLoad
        string _tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool live)
        {
            objName = name;
            tr = new Transform();
            tr.go = this;
            comps.Add(tr);
            if (live) Host.Register(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get { return _tag; } set { _tag = value; } }
        public int layer { get; set; }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                for (var t = tr; !ReferenceEquals(t, null); t = t.parentT)
                    if (!t.go.activeFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            if (!inWorld || destroyed) { activeFlag = value; return; }
            if (value)
            {
                activeFlag = true;
                if (activeInHierarchy) Host.Activate(this);
            }
            else
            {
                var was = new List<GameObject>();
                if (activeInHierarchy) Host.CollectActive(this, was);
                activeFlag = false;
                Host.Deactivate(was);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            if (type == typeof(RectTransform))
            {
                if (!(tr is RectTransform)) tr.SwapTo(new RectTransform());
                return tr;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (inWorld && !destroyed && activeInHierarchy) Host.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var l = new List<Component>();
            Collect(type, includeInactive, l, true);
            return l.Count > 0 ? l[0] : null;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<Component>();
            Collect(typeof(T), includeInactive, l, false);
            var r = new T[l.Count];
            for (int i = 0; i < r.Length; i++) r[i] = (T)(object)l[i];
            return r;
        }
        void Collect(Type type, bool includeInactive, List<Component> into, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return;
            var stack = new Stack<Transform>();
            stack.Push(tr);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (!includeInactive && !t.go.activeFlag) continue;
                foreach (var c in t.go.comps)
                    if (!c.destroyed && type.IsInstanceOfType(c)) { into.Add(c); if (firstOnly) return; }
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        /// <summary>An active object by name, or by path "a/b" (b under a parent named a; a leading "/" means a root).</summary>
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            var parts = name.TrimStart('/').Split('/');
            foreach (var go in Host.Snapshot())
            {
                if (go.destroyed || go.objName != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                var t = go.tr;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parentT;
                    ok = !ReferenceEquals(t, null) && t.go.objName == parts[i];
                }
                if (ok && rooted && !ReferenceEquals(t.parentT, null)) ok = false;
                if (ok) return go;
            }
            return null;
        }
        /// <summary>
        /// A tag that no object carries, defined or not, gives null here; Unity throws for a tag
        /// that is not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Host.Snapshot())
                if (!go.destroyed && go._tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
