// Stand-in for Unity 5's Time, Application, Input and Screen: values that the host (Host.cs) sets and advances.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Setting this changes nothing in the frame loop. The host runs FixedUpdate exactly once
        /// per frame of Step seconds, while Unity runs it as many times as fixed steps fit into the
        /// frame.
        /// </summary>
        public static float fixedDeltaTime { get; set; }
        public static float timeScale { get; set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }

        static Time() { ResetState(); }
        static void ResetState()
        {
            time = deltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            fixedDeltaTime = Host.Step;
            timeScale = 1f;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        internal static int pendingLevel = -1;
        internal static bool quitRequested;

        static Application() { ResetState(); }
        static void ResetState() { loadedLevel = 0; loadedLevelName = ""; pendingLevel = -1; quitRequested = false; }

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Host.levels.Count) { Debug.LogError("Level " + index + " is not in the build."); return; }
            pendingLevel = index;
        }
        public static void LoadLevel(string name)
        {
            if (!Host.levels.Contains(name)) { Debug.LogError("Level '" + name + "' is not in the build."); return; }
            pendingLevel = Host.levels.IndexOf(name);
        }
        public static void Quit() { quitRequested = true; }
    }

    public enum KeyCode { None = 0, Escape = 27, E = 101 }
    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<int> buttons = new HashSet<int>(), buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static Touch[] touchList = new Touch[0];

        static void ResetState()
        {
            mousePosition = Vector3.zero;
            buttons.Clear(); buttonsDown.Clear(); buttonsUp.Clear();
            keys.Clear(); keysDown.Clear(); keysUp.Clear();
            touchList = new Touch[0];
        }

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) { return buttons.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static float dpi { get; internal set; }
        public static int sleepTimeout { get; set; }

        static Screen() { ResetState(); }
        static void ResetState() { width = 1280; height = 720; dpi = 0f; sleepTimeout = SleepTimeout.SystemSetting; }
    }
}
