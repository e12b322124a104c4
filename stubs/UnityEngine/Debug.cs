// Stand-in for UnityEngine.Debug: keeps the log in a list (read by the host/tests with TakeLog); errors and
// exceptions are marked. Echo=true also writes each line to standard error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Debug
    {
        static readonly List<string> log = new List<string>();
        public static bool Echo = Environment.GetEnvironmentVariable("UNITY_LOG_ECHO") == "1";
        public static bool isDebugBuild { get { return false; } }

        static void Add(string s) { lock (log) log.Add(s); if (Echo) Console.Error.WriteLine(s); }
        public static List<string> TakeLog() { lock (log) { var l = new List<string>(log); log.Clear(); return l; } }

        public static void Log(object message) { Add(message?.ToString() ?? "Null"); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Add("[warning] " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Add("[error] " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Add("[exception] " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void Break() { }
    }
}
