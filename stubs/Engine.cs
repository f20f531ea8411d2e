// Stand-in for the Unity player itself: the frame loop, coroutines, trigger contacts and scene
// loading (UnityEngine.SceneManagement). The host (the example) registers the scenes it builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A frame is 1/60 s: Start for scripts that have not started, Update, the coroutines that are
    /// due, then a requested scene load.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static int frames;
        internal static string sceneToLoad;
        static bool loading;
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int wake;
        }

        /// <summary>
        /// Builds the scene as it was saved, then wakes it: Awake and OnEnable come after every
        /// field is set, as in Unity.
        /// </summary>
        public static void Load(string scene)
        {
            if (!scenes.ContainsKey(scene))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded");
                return;
            }
            foreach (var o in objects.ToArray()) o.SetActive(false);
            objects.Clear();
            routines.Clear();
            loading = true;
            scenes[scene]();
            loading = false;
            foreach (var o in objects.ToArray())
                foreach (var c in o.components.ToArray())
                    if (o.activeSelf) Activate(c, true);
        }

        public static void Frame()
        {
            foreach (var s in Scripts()) if (!s.started && Live(s)) { s.started = true; Call(s, "Start"); }
            foreach (var s in Scripts()) if (s.started && Live(s)) Call(s, "Update");
            foreach (var r in routines.ToArray())
            {
                if (r.owner != null && !r.owner.gameObject.activeSelf) routines.Remove(r);
                else if (frames >= r.wake) Step(r);
            }
            frames++;
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                Load(scene);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
        }

        /// <summary>A trigger contact: each object's scripts get the message with the other's collider.</summary>
        public static bool Contact(string message, GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeSelf || !b.activeSelf) return false;
            foreach (var c in a.components.ToArray()) Call(c, message, cb);
            foreach (var c in b.components.ToArray()) Call(c, message, ca);
            return true;
        }

        static MonoBehaviour[] Scripts() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();

        static bool Live(Behaviour b) => b.enabled && b.gameObject.activeSelf;

        /// <summary>Calls a message by name, private ones too, with value if it takes a parameter.</summary>
        internal static bool Call(Component c, string method, object value = null)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) return false;
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            return true;
        }

        internal static void Activate(Component c, bool on)
        {
            if (loading) return;
            if (on && !c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && c.awoken) Call(c, on ? "OnEnable" : "OnDisable");
        }

        internal static void Schedule(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext()) routines.Remove(r);
            else r.wake = frames + (r.body.Current is WaitForSeconds w ? (int)Math.Ceiling(w.seconds / Time.deltaTime - 0.001) : 1);
        }

        internal static IEnumerator After(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        internal static void Remove(Object obj)
        {
            if (obj is GameObject o)
            {
                o.SetActive(false);
                objects.Remove(o);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
