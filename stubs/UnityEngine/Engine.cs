// Stand-in for the engine's player loop, clock, input, screen, saved prefs, scenes and resources.
// Engine is the host's part: it plays frames, as the engine would, over the objects laid out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static string sceneToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        /// <summary>Empties the scene and sets the clock, input, screen and saved prefs back.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            destroyQueue.Clear();
            sceneToLoad = null;
            Time.Reset();
            fixedTime = 0;
            Input.Reset();
            Screen.SetResolution(1080, 1920, true);
            PlayerPrefs.DeleteAll();
        }

        /// <summary>Plays one frame of the given length: FixedUpdate in steps of Time.fixedDeltaTime,
        /// Update, coroutines and invokes, LateUpdate, then destroys and a pending scene load.</summary>
        public static void Frame(float seconds)
        {
            Time.Advance(seconds);
            Call("Start");
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Call("FixedUpdate");
                Time.inFixedStep = false;
            }
            Call("Update");
            foreach (MonoBehaviour mb in Behaviours(false))
            {
                mb.StepCoroutines();
                if (mb.enabled) mb.StepInvokes();
            }
            Call("LateUpdate");
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
            if (sceneToLoad != null) LoadScene();
        }

        /// <summary>Plays frames of 1/60 s for the given time.</summary>
        public static void Play(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame(1 / 60f);
        }

        // Destroyed objects and components have left these lists already.
        static IEnumerable<MonoBehaviour> Behaviours(bool enabledOnly) => objects.ToArray()
            .Where(go => go.activeInHierarchy)
            .SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray())
            .Where(mb => mb.enabled || !enabledOnly);

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in Behaviours(true))
            {
                if (!mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                if (message == "Start")
                {
                    if (mb.started) continue;
                    mb.started = true;
                }
                else if (!mb.started) continue;
                Invoke(mb, message);
            }
        }

        internal static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Invoke(mb, "Awake");
        }

        static void Invoke(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m?.Invoke(mb, null) is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        static void DestroyNow(Object o)
        {
            // Destroying here calls neither OnDisable nor OnDestroy on the components. Unity calls
            // OnDestroy on destroyed components whose object had been active.
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void LoadScene()
        {
            // A scene load here only destroys the root objects that were not kept with
            // DontDestroyOnLoad, and adds nothing. Unity also builds the named scene's objects. An
            // unknown scene name is not checked here, whereas Unity logs an error for it.
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.parent && !go.keepOnLoad) DestroyNow(go);
            Console.WriteLine($"Scene loaded: {sceneToLoad}");
            sceneToLoad = null;
        }
    }

    public static class Time
    {
        static float delta;
        internal static bool inFixedStep;

        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        internal static float unscaledTime { get; private set; }
        internal static int frameCount { get; private set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : delta;

        internal static void Advance(float seconds)
        {
            frameCount++;
            // Unity caps deltaTime at Time.maximumDeltaTime, a third of a second by default. Here
            // a long frame passes its full length, scaled by timeScale. So Frame(1f) gives a
            // deltaTime of 1 and runs fifty fixed steps at the default 0.02.
            delta = seconds * timeScale;
            time += delta;
            unscaledTime += seconds;
        }

        internal static void Reset()
        {
            timeScale = 1;
            fixedDeltaTime = 0.02f;
            time = unscaledTime = delta = 0;
            frameCount = 0;
        }
    }

    /// <summary>
    /// Unity's TouchPhase also has Stationary, between Moved and Ended. Ended and Canceled
    /// therefore have different numeric values here than in Unity.
    /// </summary>
    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None, Escape, R }

    /// <summary>The host sets the input for the next frame; the Down and Up forms hold for one frame.
    /// Touches last one frame, and the first one moves the mouse as the engine does on a phone.</summary>
    public static class Input
    {
        static Touch[] _touches = new Touch[0];
        static readonly HashSet<int> buttons = new HashSet<int>(), buttonsBefore = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static string inputString { get; set; } = "";
        public static Vector3 acceleration { get; set; }

        public static Touch[] touches => (Touch[])_touches.Clone();
        public static int touchCount => _touches.Length;
        public static Touch GetTouch(int index) => _touches[index];

        public static void SetTouches(params Touch[] touches)
        {
            _touches = touches;
            if (touches.Length == 0) return;
            mousePosition = touches[0].position;
            SetMouseButton(0, touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled);
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down) buttons.Add(button); else buttons.Remove(button);
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key); else keys.Remove(key);
        }

        public static bool GetMouseButton(int button) => buttons.Contains(button);
        public static bool GetMouseButtonDown(int button) => buttons.Contains(button) && !buttonsBefore.Contains(button);
        public static bool GetMouseButtonUp(int button) => !buttons.Contains(button) && buttonsBefore.Contains(button);
        public static bool GetKey(string name) => keys.Contains(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);

        internal static void EndFrame()
        {
            _touches = new Touch[0];
            inputString = "";
            buttonsBefore.Clear();
            buttonsBefore.UnionWith(buttons);
            keysBefore.Clear();
            keysBefore.UnionWith(keys);
        }

        internal static void Reset()
        {
            buttons.Clear();
            keys.Clear();
            EndFrame();
            mousePosition = acceleration = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        /// <summary>
        /// The fullscreen argument is ignored, and width and height change at once.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>
        /// Unity quits the player here, though the call is ignored in the editor. This only prints
        /// a line, and frames go on playing.
        /// </summary>
        public static void Quit() => Console.WriteLine("Application quits");
    }

    /// <summary>Saved values, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>Loads what the project's Resources/ folder holds, by path without extension.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            var dir = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)));
            string name = Path.GetFileName(path);
            // Any file found with that name gives an AudioClip named after it, whatever the file's
            // type. The path is looked up in a folder beside the program. Unity loads the asset
            // itself, with its own type.
            return dir.Exists && dir.GetFiles(name + ".*").Any() ? new AudioClip { name = name } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, destroys every object not kept with DontDestroyOnLoad.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
