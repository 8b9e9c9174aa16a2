// Stand-in only (no Unity counterpart): the host's handle on the headless engine: the one static world,
// the lifecycle messages, the frame loop at a fixed step, input, pointer clicks and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        public static float Step = 0.02f;
        static string assetsPath, persistentPath;
        public static string AssetsPath
        {
            get { return assetsPath ?? Path.Combine(AppContext.BaseDirectory, "Assets"); }
            set { assetsPath = value; }
        }
        public static string PersistentDataPath
        {
            get
            {
                var p = persistentPath ?? Environment.GetEnvironmentVariable("PANCAKE_DATA");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(p);
                return p;
            }
            set { persistentPath = value; }
        }
        public static Action<string> SceneBuilder;
        public static bool QuitRequested;
        /// <summary>Called once a frame after the coroutines (where tween libraries advance).</summary>
        public static event Action Ticked;
        /// <summary>Called by Reset after the world is cleared.</summary>
        public static event Action Cleared;

        internal static readonly List<GameObject> world = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static string pendingScene;
        internal static bool frameRunning;
        internal static string activeScene = "";

        internal static void Register(GameObject go) { go.inWorld = true; lock (world) world.Add(go); }

        /// <summary>The live objects at this moment; a web reply's thread may make one while a frame runs.</summary>
        internal static GameObject[] Snapshot() { lock (world) return world.ToArray(); }

        public static IEnumerable<GameObject> Roots()
        {
            foreach (var go in Snapshot())
                if (!go.destroyed && ReferenceEquals(go.tr.parentT, null)) yield return go;
        }

        // ---- lifecycle messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Find(Type type, string name)
        {
            var key = (type, name);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) break;
            }
            methods[key] = m;
            return m;
        }
        internal static void Send(MonoBehaviour mb, string message)
        {
            var m = Find(mb.GetType(), message);
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
                // Any message that returns an IEnumerator is run as a coroutine here; Unity allows
                // that for Start but reports a script error for Update and the other per-frame
                // messages.
                if (r is IEnumerator e && !mb.destroyed && mb.go.activeInHierarchy) StartRoutine(mb, e);
            }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.go.activeInHierarchy) { mb.enableCalled = true; Send(mb, "OnEnable"); }
        }
        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.awoken || !mb.enableCalled) Wake(mb);
        }
        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.enableCalled) { mb.enableCalled = false; Send(mb, "OnDisable"); }
        }
        /// <summary>Awake/OnEnable down a tree that has just become active.</summary>
        internal static void Activate(GameObject root)
        {
            var list = new List<GameObject>();
            CollectActive(root, list);
            foreach (var go in list)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.comps.ToArray()) if (!c.destroyed && go.activeInHierarchy) Wake(c);
            }
        }
        internal static void CollectActive(GameObject root, List<GameObject> into)
        {
            if (!root.activeFlag) return;
            into.Add(root);
            foreach (var t in root.tr.children.ToArray()) CollectActive(t.go, into);
        }
        static void CollectAll(GameObject root, List<GameObject> into)
        {
            into.Add(root);
            foreach (var t in root.tr.children) CollectAll(t.go, into);
        }
        /// <summary>OnDisable (and coroutines stopped) for the objects that were active and no longer are.</summary>
        internal static void Deactivate(List<GameObject> was)
        {
            foreach (var go in was)
                foreach (var c in go.comps.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        StopRoutines(mb, null);
                        Disable(mb);
                    }
        }

        /// <summary>Registers a built (template-like) tree in the world and wakes it, like Instantiate.</summary>
        internal static void Adopt(GameObject root, bool wake = true)
        {
            var all = new List<GameObject>();
            CollectAll(root, all);
            foreach (var go in all) Register(go);
            if (wake && root.activeInHierarchy) Activate(root);
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object obj, double time) { destroyQueue.Add(new KeyValuePair<Object, double>(obj, time)); }
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                if (!go.inWorld) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
                DestroyTree(go);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    StopRoutines(mb, null);
                    Disable(mb);
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void DestroyTree(GameObject root)
        {
            var all = new List<GameObject>();
            CollectAll(root, all);
            foreach (var go in all)
                foreach (var c in go.comps.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) { StopRoutines(mb, null); Disable(mb); }
            foreach (var go in all)
                foreach (var c in go.comps.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Send(mb, "OnDestroy");
            foreach (var go in all)
            {
                go.destroyed = true;
                foreach (var c in go.comps) c.destroyed = true;
            }
            if (!ReferenceEquals(root.tr.parentT, null)) root.tr.parentT.children.Remove(root.tr);
            lock (world) world.RemoveAll(g => g.destroyed);
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(e);
            routines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopRoutines(MonoBehaviour owner, IEnumerator e)
        {
            foreach (var c in routines)
                if (c.owner == owner && (e == null || c.stack.ToArray()[c.stack.Count - 1] == e)) c.done = true;
        }
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        foreach (var w in routines.ToArray())
                            if (w.waitFor == c && !w.done && !w.endOfFrame && Time.frameCount >= w.resumeFrame) Advance(w);
                    }
                    continue;
                }
                object y = top.Current;
                c.waitFor = null; c.waitTime = -1; c.endOfFrame = false;
                c.resumeFrame = Time.frameCount + 1;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is Coroutine other) c.waitFor = other;
                else if (y is WaitForSeconds w) c.waitTime = Time.timeD + w.seconds;
                else if (y is WaitForEndOfFrame) { c.endOfFrame = true; c.resumeFrame = Time.frameCount; }
                return;
            }
        }
        static void TickRoutines(bool endOfFrame)
        {
            foreach (var c in routines.ToArray())
            {
                if (!c.done && (c.owner.destroyed || !c.owner.go.activeInHierarchy)) c.done = true;
                if (c.done || c.endOfFrame != endOfFrame || Time.frameCount < c.resumeFrame) continue;
                if (c.waitFor != null && !c.waitFor.done) continue;
                if (c.waitTime >= 0 && Time.timeD + 1e-4 < c.waitTime) continue;
                Advance(c);
            }
            routines.RemoveAll(c => c.done);
        }

        // ---- frames ----
        static List<MonoBehaviour> Behaviours()
        {
            var l = new List<MonoBehaviour>();
            foreach (var go in Snapshot())
                if (!go.destroyed)
                    foreach (var c in go.comps.ToArray())
                        if (c is MonoBehaviour mb) l.Add(mb);
            return l;
        }
        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.started && mb.enabled && mb.go.activeInHierarchy; }

        public static void Frame()
        {
            frameRunning = true;
            Time.frameCount++;
            try
            {
                foreach (var mb in Behaviours())
                    if (!mb.destroyed && mb.awoken && !mb.started && mb.enabled && mb.go.activeInHierarchy)
                    {
                        mb.started = true;
                        Send(mb, "Start");
                    }
                // Exactly one FixedUpdate pass runs each frame; Unity runs as many as the elapsed
                // time calls for, which can be none or several.
                foreach (var mb in Behaviours()) if (Live(mb)) Send(mb, "FixedUpdate");
                foreach (var mb in Behaviours()) if (Live(mb)) Send(mb, "Update");
                TickRoutines(false);
                try { Ticked?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
                foreach (var mb in Behaviours()) if (Live(mb)) Send(mb, "LateUpdate");
                TickRoutines(true);
                var due = destroyQueue.FindAll(p => p.Value <= Time.timeD + 1e-4);
                destroyQueue.RemoveAll(p => p.Value <= Time.timeD + 1e-4);
                foreach (var p in due) DestroyNow(p.Key);
                if (pendingScene != null)
                {
                    var s = pendingScene;
                    pendingScene = null;
                    DoLoadScene(s);
                }
            }
            finally
            {
                Input.ClearEdges();
                Time.timeD += Time.deltaTime;
                frameRunning = false;
            }
        }

        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Ceiling(seconds / Step - 1e-3));
            for (int i = 0; i < n; i++) Frame();
        }

        public static void LoadScene(string name)
        {
            if (frameRunning) pendingScene = name;
            else DoLoadScene(name);
        }
        static void DoLoadScene(string name)
        {
            foreach (var root in new List<GameObject>(Roots()))
                if (!root.destroyed && !root.keep) DestroyTree(root);
            activeScene = name;
            SceneBuilder?.Invoke(name);
        }

        public static void Reset()
        {
            for (int i = 0; i < 3 && world.Count > 0; i++) // OnDestroy may make new objects
                foreach (var root in new List<GameObject>(Roots()))
                    if (!root.destroyed) DestroyTree(root);
            foreach (var go in Snapshot())
            {
                go.destroyed = true;
                foreach (var c in go.comps) c.destroyed = true;
            }
            lock (world) world.Clear();
            routines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            frameRunning = false;
            Input.ReleaseAll();
            Time.Reset();
            activeScene = "";
            QuitRequested = false;
            Resources.ClearCache();
            Cleared?.Invoke();
        }

        public static void SetKey(KeyCode key, bool down) { Input.Set(key, down); }

        /// <summary>Pointer down, up and click on an object, each sent to the first object up the tree that handles it.</summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var data = new PointerEventData();
            Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Execute<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            return true;
        }
        static void Execute<T>(GameObject go, Action<T> call) where T : class
        {
            for (var t = go.tr; !ReferenceEquals(t, null); t = t.parentT)
            {
                var handlers = new List<T>();
                foreach (var c in t.go.comps)
                    if (c is T h && !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled)) handlers.Add(h);
                if (handlers.Count == 0) continue;
                foreach (var h in handlers)
                {
                    try { call(h); } catch (Exception e) { Debug.LogException(e); }
                }
                return;
            }
        }

        /// <summary>First segment: an active object of that name (breadth first, roots first); the rest: Transform.Find.</summary>
        public static GameObject FindActive(string path)
        {
            var parts = path.Split(new[] { '/' }, 2);
            var queue = new Queue<Transform>();
            foreach (var r in Roots()) if (r.activeFlag) queue.Enqueue(r.tr);
            while (queue.Count > 0)
            {
                var t = queue.Dequeue();
                if (t.go.objName == parts[0])
                {
                    var found = parts.Length > 1 ? t.Find(parts[1]) : t;
                    if (found != null && found.go.activeInHierarchy) return found.go;
                }
                foreach (var c in t.children) if (c.go.activeFlag && !c.destroyed) queue.Enqueue(c);
            }
            return null;
        }
    }
}
