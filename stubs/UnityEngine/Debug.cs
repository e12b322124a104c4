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

        static void Add(string s) { lock (log) log.Add(s); if (Echo) Console.Error.WriteLine(s); }
        public static List<string> TakeLog() { lock (log) { var l = new List<string>(log); log.Clear(); return l; } }

        public static void Log(object message) { Add(message?.ToString() ?? "Null"); }
        public static void LogError(object message) { Add("[error] " + message); }
        public static void LogException(Exception exception) { Add("[exception] " + exception); }
    }
}
