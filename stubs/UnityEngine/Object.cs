// Stand-in for the Unity engine (not the engine itself): the object model that the game's scripts call.
// Game objects hold components, behaviours get Start, Update, invokes and coroutines from PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's objects and frame loop, sending Start and Update by name each frame. Unlike
    /// Unity, it never sends Awake, OnEnable or OnDisable: AddComponent only attaches the
    /// component, and SetActive only flips a flag.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.destroyed;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        /// <summary>
        /// Any string is accepted as a tag in this stub, and a search for an unused tag gives null
        /// or an empty array. Unity throws for a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            foreach (var type in components) AddComponent(type);
            SceneManager.objects.Add(this);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;

        static IEnumerable<GameObject> Active => SceneManager.objects.Where(o => o.activeInHierarchy);
        public static GameObject Find(string name) => Active.FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, PlayerLoop.clock + time));

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)PlayerLoop.Send(this, methodName));

        /// <summary>
        /// In this stub a coroutine starts even when its object is inactive, and it is only dropped
        /// at the next frame. Unity refuses such a start with an error.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(new PlayerLoop.Routine { owner = this, body = routine });

        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A scene load in the background; it switches scenes only while allowSceneActivation is set.</summary>
    public class AsyncOperation
    {
        internal string sceneName;
        internal double secondsLeft;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    /// <summary>The host's entry to the engine: one call runs one frame.</summary>
    public static class PlayerLoop
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public Func<bool> ready; }

        internal static double clock;
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Routine> routines = new List<Routine>();

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            foreach (var b in Running().Where(b => !b.started).ToList())
            {
                if (!Runs(b)) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Running().ToList())
                if (Runs(b)) Send(b, "Update");
            foreach (var call in invokes.Where(c => c.due <= clock).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                if (call.target) Send(call.target, call.method);
            }
            foreach (var routine in routines.ToList())
            {
                routines.Remove(routine);
                if (routine.owner && routine.owner.gameObject.activeInHierarchy)
                {
                    if (routine.ready()) Resume(routine); else routines.Add(routine);
                }
            }
            Physics.Step();
            SceneManager.Step(seconds);
            Input.EndFrame();
        }

        static IEnumerable<Behaviour> Running() =>
            SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>());

        static bool Runs(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext()) return;
            double due = clock + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            var load = routine.body.Current as AsyncOperation;
            routine.ready = () => load != null ? load.isDone : clock >= due;
            routines.Add(routine);
        }

        internal static void Clear()
        {
            invokes.Clear();
            routines.Clear();
        }

        /// <summary>Calls a method of a component by name, private ones included, as the engine's messages do.
        /// An exception is logged and the frame goes on.</summary>
        internal static object Send(Component target, string method, params object[] args)
        {
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            try
            {
                return m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? (string)v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum KeyCode { Escape }

    /// <summary>Set by the host for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool tapped;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
        public static void PressKey(KeyCode key) => keys.Add(key);

        public static void Tap(Vector3 position)
        {
            mousePosition = position;
            tapped = true;
        }

        internal static void EndFrame()
        {
            keys.Clear();
            tapped = false;
        }
    }

    public static class Application
    {
        public static bool quitRequested { get; private set; }

        public static AsyncOperation LoadLevelAsync(string name) => SceneManager.LoadSceneAsync(name);
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        /// <summary>
        /// Quit only sets a flag in this stub, which Program's Run checks; Unity shuts the player
        /// down.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.Events
{
    public class UnityEvent { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
    }

    /// <summary>A background load takes a second of frame time; a plain load happens at the end of the frame.
    /// Either destroys the old scene's objects, then sceneLoaded lets the host build the new one.</summary>
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => loads.Insert(0, new AsyncOperation { sceneName = sceneName });

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var load = new AsyncOperation { sceneName = sceneName, secondsLeft = 1 };
            loads.Add(load);
            return load;
        }

        internal static void Step(float seconds)
        {
            foreach (var load in loads) load.secondsLeft -= seconds;
            var next = loads.FirstOrDefault(l => l.secondsLeft <= 0 && l.allowSceneActivation);
            if (next == null) return;
            loads.Clear();
            foreach (var o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            PlayerLoop.Clear();
            Physics.Clear();
            active = new Scene { name = next.sceneName };
            next.isDone = true;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
