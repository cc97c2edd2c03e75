// Stand-in for Unity's Input, KeyCode, Time, Application, Screen, SystemInfo, Debug and LayerMask (not Unity's
// code): keys, buttons and axes are set by the host; time runs 60 frames a second, scaled by timeScale.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, W, A, S, D, R, T, Y, I, O, P, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, RightShift, Return, Space, Escape
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> _previous = new HashSet<string>();
        static HashSet<string> _down = new HashSet<string>();
        static HashSet<string> _up = new HashSet<string>();

        internal static void Reset()
        {
            held.Clear();
            axes.Clear();
            _previous.Clear();
            _down.Clear();
            _up.Clear();
        }

        internal static void NextFrame()
        {
            _down = new HashSet<string>(held.Except(_previous));
            _up = new HashSet<string>(_previous.Except(held));
            _previous = new HashSet<string>(held);
        }

        public static bool anyKey { get { return held.Count > 0; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return _up.Contains(key.ToString()); }
        public static bool GetButtonDown(string buttonName) { return _down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return _up.Contains(buttonName); }

        public static float GetAxis(string axisName)
        {
            float value;
            // A name never set gives 0 here; Unity throws for an axis missing from its input
            // settings.
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame adds a fixed 1/60 s, scaled by timeScale, so runs repeat exactly; Unity
        /// measures how long each frame really took.
        /// </summary>
        const float FrameTime = 1f / 60f;

        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = realtimeSinceStartup = 0;
        }

        internal static void Advance()
        {
            deltaTime = FrameTime * timeScale;
            time += deltaTime;
            realtimeSinceStartup += FrameTime;
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Host.LoadLevel(name); }

        public static void Quit()
        {
            Host.Print("quit");
            Host.quit = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed and writable here; in Unity these are read-only and give the real window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message.ToString()); }
        public static void LogError(object message) { Host.Error(message.ToString()); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class LayerMask
    {
        // The project's layers: Unity's built-in ones and the user layer ITEM.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "ITEM" };

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(layers, layerName); }
    }
}
