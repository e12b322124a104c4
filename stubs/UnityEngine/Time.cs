// Stand-in for UnityEngine.Time: simulated clock advanced by EngineLoop.Frame.
namespace UnityEngine
{
    public class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Unity's Time has no such reset; here it rewinds every value and sets timeScale back to
        /// 1.
        /// </summary>
        internal static void Reset() { time = deltaTime = unscaledTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
    }
}
