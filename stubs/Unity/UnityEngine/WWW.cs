// Stand-in for Unity's (obsolete) WWW on local files: a plain path or file:// URL, read at once.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public byte[] bytes { get; }
        public bool isDone { get { return true; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

        public WWW(string url)
        {
            var path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception) { }
        }
        public void Dispose() { }
    }
}
