// Stand-in for the Unity engine: not the engine, only the members these scripts call, and the
// host's part that the start drives (messages by name, the frame loop, coroutines, key and pointer
// presses, scene loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityStandardAssets.CrossPlatformInput { }
namespace DaikonForge.Tween { }

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, Transform parent = null)
        {
            this.name = name;
            transform = new Transform(this, parent);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) component.Activate(true);
            return component;
        }

        internal IEnumerable<MonoBehaviour> Behaviours() { return components.OfType<MonoBehaviour>().ToList(); }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Propagate(value);
        }

        void Propagate(bool on)
        {
            foreach (var component in components.ToList()) component.Activate(on);
            foreach (var child in transform.children.ToList())
                if (child.gameObject.active) child.gameObject.Propagate(on);
        }
    }

    public class Transform
    {
        public readonly GameObject gameObject;
        public readonly Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform(GameObject gameObject, Transform parent)
        {
            this.gameObject = gameObject;
            this.parent = parent;
            if (parent != null) parent.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        internal virtual void Activate(bool on) { }
    }

    public class MonoBehaviour : Component
    {
        bool awoken;
        internal bool started;

        internal override void Activate(bool on)
        {
            if (on)
            {
                if (!awoken) { awoken = true; Send("Awake"); }
                Send("OnEnable");
            }
            else
            {
                // Turning the object off stops its coroutines.
                Engine.routines.RemoveAll(r => r.owner == this);
                Send("OnDisable");
            }
        }

        /// <summary>Calls a message by name, public or not, as the engine does.</summary>
        internal void Send(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try { method.Invoke(this, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, body = routine };
            // The first step runs at once even on an inactive object and is then dropped in this
            // stub, unlike Unity, which does not start a coroutine on an inactive object.
            if (Engine.Step(r) && gameObject.activeInHierarchy) Engine.routines.Add(r);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The host's part: the frame loop and what the person does between frames.</summary>
    public static class Engine
    {
        public const float FRAME = 0.02f;
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static float[] pointer;
        internal static int frame;
        static string nextLevel;
        public static bool quit;
        /// <summary>Builds the scene of a name; set by the start.</summary>
        public static Action<string> loadScene;

        internal static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            var wait = r.body.Current as WaitForSeconds;
            r.due = Time.time + (wait == null ? 0 : wait.seconds);
            return true;
        }

        static List<MonoBehaviour> Live() { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Behaviours()).ToList(); }

        static void SendLive(string message, params object[] args)
        {
            foreach (var b in Live())
                if (b.gameObject.activeInHierarchy) b.Send(message, args);
        }

        public static void Frame()
        {
            frame++;
            foreach (var b in Live())
                if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; b.Send("Start"); }
            SendLive("FixedUpdate");
            SendLive("Update");
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.due <= Time.time && !Step(r)) routines.Remove(r);
            GUI.drawn.Clear();
            SendLive("OnGUI");
            keys.Clear();
            pointer = null;
            if (nextLevel != null) Load(nextLevel);
        }

        public static void Wait(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FRAME); n > 0 && !quit; n--) Frame();
        }

        public static void Press(KeyCode key) { keys.Add(key); Frame(); }

        public static void Point(float x, float y) { pointer = new[] { x, y }; Frame(); }

        public static void Pause(bool paused) { SendLive("OnApplicationPause", paused); }

        /// <summary>Ends the scene that is loaded, as the engine does when it loads another.</summary>
        public static void Load(string level)
        {
            // Roots are only deactivated, so scripts get OnDisable but no OnDestroy, unlike Unity,
            // which destroys the scene's objects.
            foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) o.SetActive(false);
            objects.Clear();
            routines.Clear();
            nextLevel = null;
            Application.loadedLevelName = level;
            Debug.Log("[scene] " + level);
            loadScene(level);
            Frame();
        }

        internal static void LoadNext(string level) { nextLevel = level; }
    }

    public static class Time
    {
        /// <summary>
        /// Advances 0.02 seconds per simulated frame in this stub, unlike Unity, where it follows
        /// real elapsed time.
        /// </summary>
        public static float time { get { return Engine.frame * Engine.FRAME; } }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { Engine.LoadNext(name); }
        public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here so the input loop can choose a size; in Unity Screen.width and
        /// Screen.height are read-only.
        /// </summary>
        public static int width = 640;
        public static int height = 1136;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() { return string.Format("({0:0.#}, {1:0.#}, {2:0.#} x {3:0.#})", x, y, width, height); }
    }

    public static class GUI
    {
        /// <summary>The buttons drawn in the last frame, with their text.</summary>
        public static readonly List<KeyValuePair<Rect, string>> drawn = new List<KeyValuePair<Rect, string>>();

        public static bool Button(Rect rect, string text)
        {
            drawn.Add(new KeyValuePair<Rect, string>(rect, text));
            var p = Engine.pointer;
            // True on any frame whose pointer lies inside the rectangle, unlike Unity, which
            // reports a completed click.
            return p != null && p[0] >= rect.x && p[0] < rect.x + rect.width && p[1] >= rect.y && p[1] < rect.y + rect.height;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and are lost on exit, unlike Unity, which saves them between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class AudioClip { public string name; }

    /// <summary>Prints what it plays.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        /// <summary>
        /// Only prints the clip name; Unity plays the sound.
        /// </summary>
        public void Play() { Debug.Log("[audio] " + gameObject.name + " plays " + clip.name); }
        public void Stop() { Debug.Log("[audio] " + gameObject.name + " stops"); }
        public void PlayOneShot(AudioClip oneShot) { Debug.Log("[audio] " + gameObject.name + " plays " + oneShot.name); }
    }
}
