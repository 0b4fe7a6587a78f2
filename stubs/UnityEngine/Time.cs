// Stand-in for Unity's engine (UnityEngine.dll): Time (a fixed step per frame), Screen and Input as the host sets them.
using System.Collections.Generic;
using UnityEngine.Host;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_unscaled;
        public static float timeScale = 1f;
        public static float deltaTime { get { return Settings.FrameStep * timeScale; } }
        public static float unscaledDeltaTime { get { return Settings.FrameStep; } }
        public static float time { get { return (float)s_time; } }
        public static int frameCount { get { return Host.Engine.s_frame; } }
    }

    public static class Screen
    {
        public static int width { get { return Settings.ScreenWidth; } }
        public static int height { get { return Settings.ScreenHeight; } }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    // Keys the host presses (Engine.SetKey): GetKeyDown is true for the next frame only.
    public static class Input
    {
        static HashSet<KeyCode> s_next = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }

        internal static void Set(KeyCode key, bool down) { if (down) s_next.Add(key); }

        internal static void BeginFrame()
        {
            s_down = s_next;
            s_next = new HashSet<KeyCode>();
        }

        internal static void EndFrame() { s_down.Clear(); }

        internal static void Clear() { s_next.Clear(); s_down.Clear(); }
    }
}
