// Stand-in for UnityEngine.Application (an Android player).
using System;
using System.IO;

namespace UnityEngine
{

    public enum SystemLanguage { Chinese, English, Japanese, Korean }

    public class Application
    {
        static string pdp;
        // Settable for tests; otherwise PERSISTENT_DATA_PATH or a folder under the user's home.
        public static string persistentDataPath
        {
            get
            {
                var p = pdp ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Program");
                Directory.CreateDirectory(p);
                return p;
            }
            set { pdp = value; }
        }
        public static bool isEditor { get { return false; } }
        // The device's language: the setting SYSTEM_LANGUAGE (environment) names it, as Korean; else English.
        public static SystemLanguage systemLanguage { get { return Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isQuitting { get; internal set; }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit() { EngineLoop.quitRequested = true; }
    }
}
