// Stand-in for the Unity engine's UnityEngine namespace: the objects, components and static
// services that the game's scripts call. No renderer, no physics solver, no sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.Schedule(null, Engine.After(t, () => Engine.Remove(obj)));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            foreach (var c in components.ToArray()) Engine.Activate(c, value);
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (active) Engine.Activate(c, true);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeSelf) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Schedule(this, routine);

        /// <summary>Unity stops only coroutines started by that name; none here are.</summary>
        public void StopCoroutine(string methodName) { }

        public void Invoke(string methodName, float time) => StartCoroutine(Engine.After(time, () => Engine.Call(this, methodName)));

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider { }

    public class CapsuleCollider : Collider { }

    public class Animator : Behaviour
    {
        Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name is accepted, and bools share this float table as 1 or 0; Unity only knows
        /// parameters defined on the controller and keeps their types apart.
        /// </summary>
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out float v) ? v : 0;
        public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
        public bool GetBool(string name) => GetFloat(name) != 0;
    }

    public class AudioClip : Object { }

    /// <summary>Remembers what it plays; there is no sound device.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public AudioClip lastShot;
        /// <summary>
        /// Sets isPlaying even with no clip, and nothing here clears it, whereas in Unity it turns
        /// false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip shot) => lastShot = shot;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed sixtieth of a second for every frame, where Unity reports the time the last
        /// frame really took.
        /// </summary>
        public const float deltaTime = 1 / 60f;
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Next(), Next(), Next()); while (v.magnitude > 1);
                return v;
            }
        }

        static float Next() => (float)(random.NextDouble() * 2 - 1);
    }

    public static class Physics
    {
        /// <summary>
        /// Tests only each object's position against the radius, not the size or shape of its
        /// colliders as Unity does.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.objects.Where(o => o.activeSelf && Vector3.Distance(o.transform.position, position) <= radius)
                .SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToArray();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteKey(string key) => ints.Remove(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static string identifier = "com.DefaultCompany.CityGame";
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        /// <summary>
        /// Only logs the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() => level;

        /// <summary>Three levels: 0, 1 and 2; others are ignored.</summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            if (index >= 0 && index <= 2) level = index;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout = -2;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Reports, in megabytes, the memory the .NET garbage collector may use, not the device's
        /// installed memory that Unity gives.
        /// </summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }
}
