// Stand-in for UnityEngine Input, Touch, Screen, SystemInfo, Handheld and small engine enums. No device: input is empty unless a test or the host sets it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27, Space = 32, P = 112, U = 117 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum TextureWrapMode { Repeat, Clamp }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public class Input
    {
        // Settable state: the host/tests put touches, mouse and keys here; "down" states last until ClearFrame().
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition { get; set; }
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static readonly HashSet<int> mouseHeld = new HashSet<int>(), mouseDown = new HashSet<int>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetMouseButton(int button) => mouseHeld.Contains(button);
        public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static void ClearFrame() { mouseDown.Clear(); keysDown.Clear(); }
        public static void ResetInputAxes() { ClearFrame(); mouseHeld.Clear(); }
    }

    public sealed class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420;
    }

    public class Handheld
    {
        // No motor here: the count of vibrations asked for is kept so a test can see them.
        public static int vibrations { get; private set; }
        public static void Vibrate() => vibrations++;
    }

    public sealed class SystemInfo
    {
        public static string deviceModel { get; set; } = System.Environment.MachineName;
    }
}
