// Stand-in for Unity's Application: asset and save paths from the host, Quit tells the host to stop.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string streamingAssetsPath { get { return Path.Combine(Host.AssetsPath, "StreamingAssets"); } }
        public static string persistentDataPath { get { return Host.PersistentDataPath; } }
        public static void Quit() { Host.QuitRequested = true; }
    }
}
