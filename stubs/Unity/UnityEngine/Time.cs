// Stand-in for Unity's Time: game time advanced by the host's fixed frame step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get { return Host.Step; } }
        public static float unscaledDeltaTime { get { return Host.Step; } }
        public static float fixedDeltaTime { get { return Host.Step; } }
        public static int frameCount { get; internal set; }

        internal static void Reset() { timeD = 0; frameCount = 0; }
    }
}
