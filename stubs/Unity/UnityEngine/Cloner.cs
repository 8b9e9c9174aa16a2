// Stand-in for Unity's Object.Instantiate: clones a GameObject tree; references into the tree are remapped to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (ReferenceEquals(src, null))
            {
                var copy = original.CloneRaw();
                copy.objName = original.objName + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(src, map);
            root.objName = src.objName + "(Clone)";
            foreach (var kv in map)
                if (kv.Value is Component c && !(c is Transform)) Remap(c, map);

            var rt = root.tr;
            if (position.HasValue)
            {
                if (!ReferenceEquals(parent, null)) rt.SetParent(parent, false);
                rt.position = position.Value;
                rt.rotation = rotation.Value;
            }
            else if (!ReferenceEquals(parent, null))
            {
                if (worldSpace) { rt.localPosition = src.tr.position; rt.localRotation = src.tr.rotation; rt.localScale = src.tr.lossyScale; }
                rt.SetParent(parent, worldSpace);
            }
            else if (!ReferenceEquals(src.tr.parentT, null))
            {
                rt.localPosition = src.tr.position; rt.localRotation = src.tr.rotation; rt.localScale = src.tr.lossyScale;
            }
            Host.Adopt(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.objName, false) { activeFlag = src.activeFlag, tag = src.tag, layer = src.layer };
            if (src.tr is RectTransform) g.tr.SwapTo(new RectTransform());
            g.tr.localPosition = src.tr.localPosition;
            g.tr.localRotation = src.tr.localRotation;
            g.tr.localScale = src.tr.localScale;
            map[src] = g;
            map[src.tr] = g.tr;
            foreach (var comp in src.comps)
            {
                if (comp is Transform || comp.destroyed) continue;
                var c = (Component)comp.CloneRaw();
                c.go = g;
                if (c is MonoBehaviour mb) { mb.awoken = false; mb.started = false; mb.enableCalled = false; }
                g.comps.Add(c);
                map[comp] = c;
            }
            foreach (var child in src.tr.children)
            {
                if (child.destroyed) continue;
                var cg = CloneTree(child.go, map);
                cg.tr.parentT = g.tr;
                g.tr.children.Add(cg.tr);
            }
            return g;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var l)) return l;
            l = new List<FieldInfo>();
            // Fields are chosen by type alone, so private and unserialized reference fields are
            // remapped and copied as well; Unity's Instantiate copies a component through its
            // serialized fields only.
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType) l.Add(f);
            fieldCache[type] = l;
            return l;
        }

        /// <summary>Each clone gets its own lists, arrays, dictionaries and (listener-less) UnityEvents; references into the tree point at the copies.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(c.GetType()))
            {
                var v = f.GetValue(c);
                if (v == null) continue;
                if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(c, n); }
                else if (v is Array arr)
                {
                    var copy = (Array)arr.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var n)) copy.SetValue(n, i);
                    f.SetValue(c, copy);
                }
                else if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in (IList)v) copy.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
                    f.SetValue(c, copy);
                }
                else if (v is IDictionary dict && v.GetType().GetConstructor(Type.EmptyTypes) != null)
                {
                    var copy = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in dict) copy[e.Key] = e.Value;
                    f.SetValue(c, copy);
                }
                else if (v is Events.UnityEventBase)
                    f.SetValue(c, Activator.CreateInstance(v.GetType(), true));
            }
        }
    }
}
