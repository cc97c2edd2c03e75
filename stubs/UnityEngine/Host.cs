// Not Unity's: the host's part that Unity's player would play. It names the scene builders, runs frames
// (60 a second), presses and releases keys, buttons and axes, and prints what happens, each line led by the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
            public int frame;

            // Runs a coroutine to its next yield; false once it has finished.
            public bool Step()
            {
                if (!routine.MoveNext()) return false;
                // Only WaitForSeconds sets a delay here. Any other yielded value, such as a nested
                // coroutine or WaitForEndOfFrame, lets the routine go on at the next frame's timer
                // pass, where Unity would wait for it.
                due = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
                frame = Host.frame;
                return true;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int deferring;
        static string _sceneToLoad;

        /// <summary>Scene builders by name: Application.LoadLevel(name) runs the one of that name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static TextWriter output = Console.Out;
        public static readonly List<string> printed = new List<string>();
        public static int frame { get; private set; }
        public static int errors { get; private set; }
        public static string scene { get; private set; }
        public static bool quit { get; internal set; }

        /// <summary>Starts afresh: no objects, time at zero, no keys held, the same random numbers; then builds the scene.</summary>
        public static void Start(string sceneName)
        {
            foreach (GameObject go in objects.ToList()) go.DestroyNow();
            timers.Clear();
            destroyQueue.Clear();
            printed.Clear();
            frame = errors = 0;
            quit = false;
            Time.Reset();
            Input.Reset();
            Random.state = new System.Random(1);
            Load(sceneName);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !quit; i++) Frame();
        }

        /// <summary>Holds a key (a KeyCode name) or a gamepad button (any other name).</summary>
        public static void Press(string name) { Input.held.Add(name); }
        public static void Release(string name) { Input.held.Remove(name); }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }

        /// <summary>Makes a prefab of a scene builder's object: kept out of the scene, copied by Instantiate.</summary>
        public static T Prefab<T>(T original) where T : Component
        {
            original.gameObject.asset = true;
            return original;
        }

        public static void Print(string text)
        {
            string line = frame + ": " + text;
            printed.Add(line);
            output.WriteLine(line);
        }

        internal static void Error(string text)
        {
            errors++;
            Print("ERROR " + text);
        }

        internal static void LoadLevel(string name) { _sceneToLoad = name; }

        static void Load(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) go.DestroyNow();
            scene = name;
            Print("scene " + name);
            deferring++;
            try { scenes[name](); }
            finally { deferring--; }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Wake(go);
        }

        // Brings a GameObject's behaviours, and its children's, in line with its active flag.
        internal static void Wake(GameObject go)
        {
            if (deferring > 0) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.Refresh();
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static IEnumerable<Component> SceneComponents(Type type)
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToList();
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.isLive).ToList();
        }

        static void Frame()
        {
            frame++;
            Input.NextFrame();
            Time.Advance();
            Physics.Step();
            foreach (MonoBehaviour b in Live())
                if (!b.started && b.isLive)
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (MonoBehaviour b in Live()) if (b.started && b.isLive) b.Call("Update");
            RunTimers();
            foreach (MonoBehaviour b in Live()) if (b.started && b.isLive) b.Call("LateUpdate");
            foreach (Camera camera in SceneComponents(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToList())
                camera.gameObject.Message("OnRenderImage", camera.targetTexture, null);
            // Objects passed to Destroy are removed only here, after the OnRenderImage pass, so
            // they still take part in this frame's rendering calls; Unity removes them before
            // rendering.
            foreach (Object o in destroyQueue.ToList()) Object.DestroyImmediate(o);
            destroyQueue.Clear();
            if (_sceneToLoad != null)
            {
                string name = _sceneToLoad;
                _sceneToLoad = null;
                Load(name);
            }
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToList())
            {
                if (!timers.Contains(t)) continue;
                if (!t.owner || t.routine != null && !t.owner.gameObject.activeInHierarchy)
                {
                    timers.Remove(t);
                    continue;
                }
                if (t.frame == frame || Time.time < t.due) continue;
                timers.Remove(t);
                if (t.method != null)
                {
                    t.owner.Call(t.method);
                    continue;
                }
                try
                {
                    if (t.Step()) timers.Add(t);
                }
                catch (Exception e)
                {
                    Error(t.owner.GetType().Name + " coroutine: " + e);
                }
            }
        }
    }
}
