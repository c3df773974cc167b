// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UnityEngine {

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// Input as fed by the host. "Down"/"up" flags last one frame (cleared on Engine.FrameEnd);
    /// held states, axes, touches and the mouse position stay until the host changes them.
    public static class Input {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttonsHeld = new HashSet<string>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();
        static readonly HashSet<string> buttonsUp = new HashSet<string>();
        static readonly HashSet<string> keysHeld = new HashSet<string>();
        static readonly HashSet<int> mouseHeld = new HashSet<int>();
        static readonly HashSet<int> mouseDown = new HashSet<int>();
        static Touch[] current = new Touch[0];
        static Vector3 mouse;

        static Input() {
            Engine.FrameEnd += ClearFrameFlags;
            Engine.Resetting += Clear;
        }

        static void ClearFrameFlags() {
            buttonsDown.Clear();
            buttonsUp.Clear();
            mouseDown.Clear();
        }

        static void Clear() {
            ClearFrameFlags();
            axes.Clear();
            buttonsHeld.Clear();
            keysHeld.Clear();
            mouseHeld.Clear();
            current = new Touch[0];
            mouse = Vector3.zero;
        }

        // ---- host side ----
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static void PressButton(string name) {
            if (buttonsHeld.Add(name)) buttonsDown.Add(name);
        }

        public static void ReleaseButton(string name) {
            if (buttonsHeld.Remove(name)) buttonsUp.Add(name);
        }

        /// Key names as Unity's string form, e.g. "left shift".
        public static void SetKey(string name, bool held) {
            if (held) keysHeld.Add(name); else keysHeld.Remove(name);
        }

        public static void PressMouseButton(int button) {
            if (mouseHeld.Add(button)) mouseDown.Add(button);
        }

        public static void ReleaseMouseButton(int button) {
            mouseHeld.Remove(button);
        }

        public static void SetMousePosition(Vector3 position) { mouse = position; }

        public static void SetTouches(params Touch[] touches) {
            current = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }

        // ---- game side (Unity's members) ----
        public static float GetAxis(string axisName) {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }

        public static bool GetKey(string name) { return keysHeld.Contains(name); }

        public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }

        public static Vector3 mousePosition { get { return mouse; } }

        public static int touchCount { get { return current.Length; } }

        public static Touch GetTouch(int index) { return current[index]; }

        /// A copy, like Unity's.
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
    }

    public enum RuntimePlatform {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WebGLPlayer = 17,
        WSAPlayerX86 = 18,
        WSAPlayerX64 = 19,
        WP8Player = 21,
        BB10Player = 22,
    }

    public static class Application {
        /// Engine.Reset brings back the defaults of what the host may set.
        static Application() {
            Engine.Resetting += () => { lastLoadRequest = null; platform = HostPlatform(); loadedLevel = 0; loadedLevelName = ""; };
        }

        static RuntimePlatform HostPlatform() {
            return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
                : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
                : RuntimePlatform.LinuxPlayer;
        }

        /// Defaults to the player of the operating system this runs on; the host may set it.
        public static RuntimePlatform platform { get; set; } = HostPlatform();

        /// The scene the game believes it is in; set by the host.
        public static int loadedLevel { get; set; }
        public static string loadedLevelName { get; set; } = "";

        /// What the last LoadLevel asked for (an int index or a string name); null if none
        /// since the last Engine.Reset. Nothing is loaded.
        public static object lastLoadRequest { get; set; }

        public static void LoadLevel(int index) { lastLoadRequest = index; }
        public static void LoadLevel(string name) { lastLoadRequest = name; }
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen {
        static Screen() {
            Engine.Resetting += () => { sleepTimeout = SleepTimeout.SystemSetting; width = 1920; height = 1080; dpi = 96f; };
        }

        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 96f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// Read from the machine where .NET tells it; the rest the host may set.
    public static class SystemInfo {
        public static int systemMemorySize { get; set; } =
            (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static int graphicsMemorySize { get; set; } = 0;
        public static int processorCount { get; set; } = Environment.ProcessorCount;
        public static string processorType { get; set; } = RuntimeInformation.ProcessArchitecture.ToString();
        public static string graphicsDeviceName { get; set; } = "Null Device";
        public static string deviceModel { get; set; } = Environment.MachineName;
    }

    public enum CursorLockMode { None = 0, Locked = 1 }

    public static class Cursor {
        static Cursor() {
            Engine.Resetting += () => { visible = true; lockState = CursorLockMode.None; };
        }

        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; } = CursorLockMode.None;
    }

    public static class RenderSettings {
        public static Color ambientLight { get; set; }
    }

    /// Draws nothing; keeps its color.
    public static class Gizmos {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    public static class Debug {
        const int Keep = 100;

        /// The last lines logged (oldest first), as written to the console.
        public static List<string> logged = new List<string>();

        static Debug() { Engine.Resetting += () => logged.Clear(); }

        /// False: this stand-in acts as a release player. The host may set it.
        public static bool isDebugBuild { get; set; }

        static void Write(string line) {
            Console.WriteLine(line);
            logged.Add(line);
            if (logged.Count > Keep) logged.RemoveAt(0);
        }

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Write("Error: " + message); }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// Only held as a field type by the game.
    public class GUISkin { }

    /// Kept in memory for the process; Engine.Reset does not clear it (like prefs on disk).
    public static class PlayerPrefs {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0) {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f) {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void DeleteAll() { values.Clear(); }
    }
}
