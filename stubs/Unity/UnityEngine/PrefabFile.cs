// Stand-in only (the host's prefab reader; Unity's serialized prefabs/scenes): builds GameObject trees from the JSON prefab format of DESIGN.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class PrefabFile
    {
        static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        class Scope { public GameObject root; public readonly List<Action> pending = new List<Action>(); }

        /// <summary>A template (an asset: not in the world, no lifecycle) from Assets/Resources/&lt;path&gt;.json; null if the file is missing.</summary>
        public static GameObject Load(string path)
        {
            // Only Assets/Resources is searched, while Unity's Resources.Load looks in every
            // folder named Resources under Assets.
            var file = Path.Combine(Host.AssetsPath, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            try { return Parse(File.ReadAllText(file)); }
            catch (Exception e) { throw new InvalidDataException("Prefab " + file + ": " + e.Message, e); }
        }

        /// <summary>A template (not in the world) from prefab JSON.</summary>
        public static GameObject Parse(string json)
        {
            using (var doc = JsonDocument.Parse(json, options)) return BuildFile(doc.RootElement);
        }

        /// <summary>Live objects (in the world, Awake/OnEnable run) from prefab JSON, under parent if given.</summary>
        public static GameObject Spawn(string json, Transform parent = null)
        {
            using (var doc = JsonDocument.Parse(json, options)) return Spawn(doc.RootElement, parent);
        }
        public static GameObject Spawn(JsonElement element, Transform parent = null)
        {
            var root = BuildFile(element);
            if (!ReferenceEquals(parent, null)) root.tr.SetParent(parent, false);
            Host.Adopt(root);
            return root;
        }

        /// <summary>A scene: a JSON array of objects, all built and put in the world before any of them wakes (as a scene loads).</summary>
        public static GameObject[] SpawnAll(string json)
        {
            var roots = new List<GameObject>();
            using (var doc = JsonDocument.Parse(json, options))
                foreach (var e in doc.RootElement.EnumerateArray()) roots.Add(BuildFile(e));
            foreach (var r in roots) Host.Adopt(r, false);
            foreach (var r in roots) if (!r.destroyed && r.activeInHierarchy) Host.Activate(r);
            return roots.ToArray();
        }

        static GameObject BuildFile(JsonElement e)
        {
            var scope = new Scope();
            var go = BuildNode(e, scope);
            foreach (var a in scope.pending) a();
            return go;
        }

        static GameObject BuildNode(JsonElement e, Scope scope)
        {
            GameObject go;
            if (e.TryGetProperty("prefab", out var include))
            {
                var path = include.GetString();
                var file = Path.Combine(Host.AssetsPath, "Resources", path + ".json");
                using (var doc = JsonDocument.Parse(File.ReadAllText(file), options)) go = BuildFile(doc.RootElement);
                if (scope.root == null) scope.root = go;
            }
            else
            {
                go = new GameObject(e.TryGetProperty("name", out var n0) ? n0.GetString() : "GameObject", false);
                if (scope.root == null) scope.root = go;
                var made = new List<Component>();
                if (e.TryGetProperty("components", out var comps))
                    foreach (var ce in comps.EnumerateArray()) made.Add(AddComponent(go, ce, scope, made));
                if (e.TryGetProperty("children", out var children))
                    foreach (var ch in children.EnumerateArray())
                    {
                        var cg = BuildNode(ch, scope);
                        cg.tr.parentT = go.tr;
                        go.tr.children.Add(cg.tr);
                    }
            }
            if (e.TryGetProperty("name", out var n)) go.objName = n.GetString();
            if (e.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out var layer))
                go.layer = layer.ValueKind == JsonValueKind.Number ? layer.GetInt32() : LayerMask.NameToLayer(layer.GetString());
            if (e.TryGetProperty("active", out var active)) go.activeFlag = active.GetBoolean();
            if (e.TryGetProperty("position", out var pos)) go.tr.localPosition = (Vector3)Convert(pos, typeof(Vector3), scope);
            if (e.TryGetProperty("rotation", out var rot)) go.tr.localRotation = Quaternion.Euler((Vector3)Convert(rot, typeof(Vector3), scope));
            if (e.TryGetProperty("localScale", out var scl)) go.tr.localScale = (Vector3)Convert(scl, typeof(Vector3), scope);
            return go;
        }

        static Component AddComponent(GameObject go, JsonElement ce, Scope scope, List<Component> made)
        {
            var typeName = ce.GetProperty("type").GetString();
            var type = ResolveType(typeName) ?? throw new InvalidDataException("unknown component type '" + typeName + "'");
            Component comp = null;
            if (typeof(Transform).IsAssignableFrom(type)) comp = type == typeof(RectTransform) ? go.AddComponent(type) : go.tr;
            else
            {
                foreach (var c in go.comps) // one added already by a RequireComponent
                    if (c.GetType() == type && !made.Contains(c)) { comp = c; break; }
                comp = comp ?? go.AddComponent(type);
            }
            foreach (var p in ce.EnumerateObject())
                if (p.Name != "type") SetMember(comp, p.Name, p.Value, scope);
            return comp;
        }

        static void SetMember(object target, string name, JsonElement v, Scope scope)
        {
            Type memberType = null;
            Action<object> set = null;
            // Any field or settable property, public or private, on the type or a base class can
            // be set; Unity's serializer fills only public fields and those marked SerializeField,
            // and never properties.
            for (var t = target.GetType(); t != null && set == null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var f = t.GetField(name, flags);
                if (f != null) { memberType = f.FieldType; set = x => f.SetValue(target, x); break; }
                var p = t.GetProperty(name, flags);
                if (p != null && p.SetMethod != null) { memberType = p.PropertyType; set = x => p.SetValue(target, x); }
            }
            if (set == null) throw new InvalidDataException(target.GetType().Name + " has no field or settable property '" + name + "'");
            if (HasRefs(memberType)) scope.pending.Add(() => set(Convert(v, memberType, scope)));
            else set(Convert(v, memberType, scope));
        }

        static bool IsRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }
        static bool HasRefs(Type t)
        {
            if (IsRef(t)) return true;
            if (t.IsArray) return IsRef(t.GetElementType());
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsRef(t.GetGenericArguments()[0]);
        }

        static object Convert(JsonElement v, Type type, Scope scope)
        {
            if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsPrimitive || type == typeof(decimal))
                return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble(), type, CultureInfo.InvariantCulture);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color) || type == typeof(Quaternion) || type == typeof(Rect))
            {
                var f = new List<float>();
                foreach (var x in v.EnumerateArray()) f.Add(x.GetSingle());
                float At(int i, float d) => i < f.Count ? f[i] : d;
                if (type == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
                if (type == typeof(Vector3)) return new Vector3(At(0, 0), At(1, 0), At(2, 0));
                if (type == typeof(Color)) return new Color(At(0, 0), At(1, 0), At(2, 0), At(3, 1));
                if (type == typeof(Rect)) return new Rect(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
                return f.Count == 4 ? new Quaternion(f[0], f[1], f[2], f[3]) : Quaternion.Euler(At(0, 0), At(1, 0), At(2, 0));
            }
            // A sprite or material is built anew from its JSON string on each read, while Unity's
            // serialized references point to one shared asset.
            if (type == typeof(Sprite)) return new Sprite(v.GetString());
            if (type == typeof(Material)) return new Material { name = v.GetString() };
            if (IsRef(type))
            {
                var path = v.GetString();
                var found = path == "" || path == "." ? scope.root.tr : scope.root.tr.Find(path);
                if (found == null) throw new InvalidDataException("no object at path '" + path + "' for a " + type.Name);
                if (type == typeof(GameObject)) return found.go;
                var c = found.go.GetComponent(type);
                if (c == null) throw new InvalidDataException("object '" + path + "' has no " + type.Name);
                return c;
            }
            if (type.IsArray)
            {
                var items = new List<JsonElement>(v.EnumerateArray());
                var arr = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(Convert(items[i], type.GetElementType(), scope), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in v.EnumerateArray()) list.Add(Convert(x, type.GetGenericArguments()[0], scope));
                return list;
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                // Any class or struct with a parameterless constructor, even a non-public one, is
                // filled from a JSON object; Unity serializes nested custom classes only when they
                // are marked Serializable.
                var obj = Activator.CreateInstance(type, true);
                foreach (var p in v.EnumerateObject()) SetMember(obj, p.Name, p.Value, scope);
                return obj;
            }
            throw new InvalidDataException("cannot read " + v.GetRawText() + " as " + type.Name);
        }

        // ---- component type names ----
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static bool loadedAll;

        static Type ResolveType(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out var known)) return known;
                LoadReferencedAssemblies();
                Type byFullName = null, byName = null;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types; }
                    foreach (var t in all)
                    {
                        if (t == null || t.IsAbstract || t.IsGenericTypeDefinition || !typeof(Component).IsAssignableFrom(t)) continue;
                        if (t.FullName == name) byFullName = t;
                        else if (t.Name == name && (byName == null || (byName.Namespace != null && t.Namespace == null))) byName = t;
                    }
                }
                return types[name] = byFullName ?? byName;
            }
        }

        static void LoadReferencedAssemblies()
        {
            if (loadedAll) return;
            loadedAll = true;
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            var entry = Assembly.GetEntryAssembly();
            if (entry != null) queue.Enqueue(entry);
            foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")) // e.g. Game.dll, which the host may not name
            {
                var n = Path.GetFileNameWithoutExtension(dll);
                if (n.StartsWith("System") || n.StartsWith("Microsoft") || n.StartsWith("xunit")) continue;
                try { queue.Enqueue(Assembly.Load(new AssemblyName(n))); } catch { }
            }
            while (queue.Count > 0)
            {
                var asm = queue.Dequeue();
                if (!seen.Add(asm.FullName)) continue;
                foreach (var r in asm.GetReferencedAssemblies())
                {
                    if (seen.Contains(r.FullName) || r.Name.StartsWith("System") || r.Name.StartsWith("Microsoft")) continue;
                    try { queue.Enqueue(Assembly.Load(r)); } catch { }
                }
            }
        }
    }
}
