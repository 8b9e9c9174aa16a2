// Stand-in for Unity's Resources: GameObject templates from Assets/Resources/<path>.json (cached), blank sprites by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Any sprite path gives a new blank sprite here; Unity returns null when no sprite
            // exists at the path.
            if (systemTypeInstance == typeof(Sprite)) return new Sprite(path.Substring(path.LastIndexOf('/') + 1));
            bool wantsGo = systemTypeInstance.IsAssignableFrom(typeof(GameObject));
            bool wantsComp = typeof(Component).IsAssignableFrom(systemTypeInstance);
            if (!wantsGo && !wantsComp) return null;
            GameObject go;
            lock (cache)
            {
                if (!cache.TryGetValue(path, out go) || go == null) cache[path] = go = PrefabFile.Load(path);
            }
            if (go == null) return null;
            return wantsGo ? go : go.GetComponent(systemTypeInstance);
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static void ClearCache() { lock (cache) cache.Clear(); }
    }
}
