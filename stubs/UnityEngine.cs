// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members that the
// game's scripts call, enough for them to really run. Engine.frame and Input.setKeys are the
// host's side: the start (example/) and the tests drive the frames through them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public class Object {
        static readonly List<Object> doomed = new List<Object>();
        string ownName;
        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static T FindObjectOfType<T>() where T : Object {
            return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        // Done at the end of the frame, as in Unity.
        public static void Destroy(Object obj) { doomed.Add(obj); }

        internal static void destroyDoomed() {
            foreach (Object obj in doomed) {
                if (obj is Component c) c.gameObject.components.Remove(c);
                else GameObject.scene.Remove((GameObject)obj);
            }
            doomed.Clear();
        }

        // A running copy with copies of the components; their references to the original's own
        // object and components point at the copy's.
        public static GameObject Instantiate(GameObject original, Transform parent) {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.parent = parent;
            Dictionary<object, object> map = new Dictionary<object, object> { [original] = copy };
            foreach (Component c in original.components) {
                // A shallow copy: list and array fields stay shared with the original, whereas
                // Unity's Instantiate gives the copy its own copy of serialized data.
                Component clone = (Component)((Object)c).MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.routines = new List<MonoBehaviour.Routine>();
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Component clone in copy.components)
                foreach (FieldInfo f in clone.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(clone) is object v && map.TryGetValue(v, out object mapped))
                        f.SetValue(clone, mapped);
            return copy;
        }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene) {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene) scene.Add(this);
        }

        // The host's side: a prefab, which is not itself in the scene, so its components don't run.
        public static GameObject asset(string name) { return new GameObject(name, false); }

        public void SetActive(bool value) { activeSelf = value; }
        public bool CompareTag(string value) { return tag == value; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string value) {
            return scene.FirstOrDefault(g => g.activeSelf && g.tag == value);
        }

        public static GameObject Find(string value) {
            return scene.FirstOrDefault(g => g.activeSelf && g.name == value);
        }

        /// <summary>
        /// A method that no component has is silently skipped here; Unity's SendMessage by default
        /// requires a receiver and logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value) {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                b.send(methodName, value);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal class Routine { public IEnumerator body; public double until; public int frame; }
        internal List<Routine> routines = new List<Routine>();
        internal bool started;

        // Unity's messages are found by name, public or private, with or without their argument.
        internal object send(string methodName, object value = null) {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)send(methodName)); }

        // Runs at once up to the first yield, as in Unity.
        public void StartCoroutine(IEnumerator body) {
            Routine r = new Routine { body = body };
            routines.Add(r);
            step(r);
        }

        public void StopAllCoroutines() { routines.Clear(); }

        void step(Routine r) {
            r.frame = Time.frameCount;
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            r.until = r.body.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        internal void runCoroutines() {
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && r.frame < Time.frameCount && Time.now >= r.until - 1e-4)
                    step(r);
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The host's side: the frame loop.
    public static class Engine {
        /// <summary>
        /// Only Start, Update and coroutines run here; Awake, OnEnable, FixedUpdate and LateUpdate
        /// are never sent, unlike in Unity.
        /// </summary>
        public static void frame(float seconds, params KeyCode[] keys) {
            SceneManager.activate();
            Input.setKeys(keys);
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.frameCount++;
            List<MonoBehaviour> running = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in running.Where(b => !b.started)) {
                b.started = true;
                b.send("Start");
            }
            foreach (MonoBehaviour b in running) b.send("Update");
            foreach (MonoBehaviour b in running) b.runCoroutines();
            Object.destroyDoomed();
        }
    }

    public static class Time {
        internal static double now;
        internal static int frameCount;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Return, Space, A, D, E, R, S, DownArrow, LeftArrow, RightArrow }

    public static class Input {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        public static void setKeys(IEnumerable<KeyCode> keys) {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class Transform : Component {
        public Vector3 position;
        public Transform parent;
        /// <summary>
        /// localPosition is the same vector as position whatever the parent, unlike Unity, where it
        /// is relative to the parent.
        /// </summary>
        public Vector3 localPosition { get { return position; } set { position = value; } }
        public Vector3 eulerAngles;
        /// <summary>
        /// Adds to eulerAngles without wrapping them into 0 to 360, unlike Unity.
        /// </summary>
        public void Rotate(float x, float y, float z) { eulerAngles += new Vector3(x, y, z); }
    }

    public struct Vector3 {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3();
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    }

    public static class Mathf {
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class Random {
        static readonly System.Random source = new System.Random();
        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
    }

    /// <summary>
    /// Only keeps velocity: nothing moves the transform, unlike Unity's physics, which moves the
    /// body each physics step.
    /// </summary>
    public class Rigidbody : Component { public Vector3 velocity; }
    public class Collider : Component { }

    public class Collision {
        public readonly GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    public class AudioSource : Behaviour {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class Camera : Behaviour {
        public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
    }

    public class Sprite : Object { }

    public struct Resolution { public int width, height; }

    public static class Screen {
        /// <summary>
        /// A fixed list of three modes, where Unity reports the display's supported ones.
        /// </summary>
        public static readonly Resolution[] resolutions = {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 },
            new Resolution { width = 2560, height = 1440 },
        };
        public static Resolution currentResolution = resolutions[1];
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen) {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings {
        static int level;
        public static int vSyncCount;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Application {
        public static string persistentDataPath = ".";
    }

    public static class JsonUtility {
        /// <summary>
        /// Newtonsoft writes public properties and skips private [SerializeField] fields, unlike
        /// Unity's JsonUtility, which writes public and [SerializeField] fields but no properties.
        /// </summary>
        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj); }
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class AsyncOperation {
        internal string sceneName;
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }
}
