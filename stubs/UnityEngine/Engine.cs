// Stand-in for the Unity player loop. Not a Unity name: only the example (the host) and the tests
// call it, to run frames and pass on what a player does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static KeyCode? keyDown;
        internal static Vector2? tap;
        internal static readonly List<string> drawing = new List<string>();

        // What OnGUI recorded in the last frame.
        public static List<string> Drawn { get; private set; } = new List<string>();
        public static IEnumerable<GameObject> Objects => GameObject.all.ToList();

        public static void Step()
        {
            // Behaviours enabled by a Start get their Start in the same frame.
            List<MonoBehaviour> starting;
            while ((starting = Live().Where(b => !b.lifeStarted && Runs(b)).ToList()).Count > 0)
                foreach (var mb in starting.Where(Runs))
                {
                    mb.lifeStarted = true;
                    mb.Call("Start");
                }
            foreach (var mb in Live().Where(b => b.lifeStarted && Runs(b))) mb.Call("Update");
            Coroutine.Resume(false);
            drawing.Clear();
            foreach (var mb in Live().Where(Runs)) mb.Call("OnGUI");
            Drawn = drawing.ToList();
            tap = null;
            keyDown = null;
            Coroutine.Resume(true);
            Time.Advance();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Step();
        }

        public static void Pause(bool paused)
        {
            foreach (var mb in Live().Where(Runs)) mb.Call("OnApplicationPause", paused);
        }

        public static void PressKey(KeyCode key) { keyDown = key; }
        public static void Tap(float x, float y) { tap = new Vector2(x, y); }

        public static void SetRemoteSetting(string key, string value)
        {
            RemoteSettings.values[key] = value;
            RemoteSettings.RaiseUpdated();
        }

        // Destroys every object, clears every static event and remote setting, as a new run of the
        // player would start without them; PlayerPrefs stay.
        public static void UnloadScene()
        {
            foreach (var go in GameObject.all.Where(g => g.transform.parent == null).ToList()) go.DestroyTree();
            Coroutine.StopEverything();
            foreach (var type in typeof(Engine).Assembly.GetTypes())
                foreach (var ev in type.GetEvents(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    type.GetField(ev.Name, BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
            RemoteSettings.values.Clear();
            Time.Reset();
        }

        private static List<MonoBehaviour> Live()
        {
            MonoBehaviour.all.RemoveAll(b => b.destroyed);
            return MonoBehaviour.all.ToList();
        }

        private static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.lifeEnabled;
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime => 1f / 60;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            time += deltaTime;
            realtimeSinceStartup += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            time = realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }
}
