// Stand-in for Unity's Debug: log lines to standard output ("[Error] " prefix), flushed at once; DrawRay draws nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object gate = new object();
        static void Write(string line)
        {
            lock (gate) { Console.Out.WriteLine(line); Console.Out.Flush(); }
        }
        public static void Log(object message) { Write(message?.ToString() ?? "Null"); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Write("[Error] " + (message?.ToString() ?? "Null")); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Write("[Error] " + exception); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
