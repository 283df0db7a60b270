// Stand-in for the Unity engine: the frame loop, time, input, logging, saved preferences and the
// global settings that the game's scripts read and write. It is not Unity; nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in (not part of Unity): the scene's objects, prefabs kept out of
    /// the scene, the frame step and the reset.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static double now;
        static int frame;

        /// <summary>
        /// A running coroutine and when it may go on.
        /// </summary>
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double at;
        }

        // The defaults live in Reset alone; the first object created sets them.
        static Engine()
        {
            Reset();
        }

        // A GameObject kept out of the scene: the frame loop and the Find calls skip it, and
        // Object.Instantiate puts live copies of it into the scene.
        public static GameObject Prefab(string name) => new GameObject(name, true);

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Resume(routine))
            {
                routines.Add(routine);
            }
        }

        internal static void StopRoutines(MonoBehaviour owner) => routines.RemoveAll(routine => routine.owner == owner);

        static bool Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            routine.frame = frame;
            routine.at = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }

        // One frame: time advances by seconds * Time.timeScale; Start where due, Update, due
        // coroutines and Invokes, then the frame's Destroys; the frame's presses are then cleared.
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (behaviour.started)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner == null || !routine.owner.gameObject.activeSelf)
                {
                    routines.Remove(routine);
                }
                else if (frame > routine.frame && now >= routine.at && !Resume(routine))
                {
                    routines.Remove(routine);
                }
            }
            foreach (var call in invokes.ToArray())
            {
                if (now >= call.at)
                {
                    invokes.Remove(call);
                    if (call.owner != null)
                    {
                        call.owner.Send(call.method);
                    }
                }
            }
            foreach (Object obj in destroyQueue.ToArray())
            {
                Remove(obj);
            }
            destroyQueue.Clear();
            Input.Clear();
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (go.activeSelf && component is MonoBehaviour behaviour && behaviour.enabled)
                    {
                        live.Add(behaviour);
                    }
                }
            }
            return live;
        }

        static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            GameObject go = (GameObject)obj;
            foreach (Transform child in go.transform)
            {
                Remove(child.gameObject);
            }
            scene.Remove(go);
            go.destroyed = true;
            go.components.ForEach(part => part.destroyed = true);
        }

        // Empties the scene and sets time, input, preferences, cursor, screen, audio, fog and the
        // scene-load records back to how a fresh run starts.
        public static void Reset()
        {
            foreach (GameObject go in scene)
            {
                go.destroyed = true;
                go.components.ForEach(part => part.destroyed = true);
            }
            scene.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            now = 0;
            frame = 0;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.Clear();
            Input.mousePosition = Vector3.zero;
            PlayerPrefs.values.Clear();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Screen.brightness = 1f;
            Screen.width = 1920;
            Screen.height = 1080;
            AudioListener.volume = 1f;
            RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f);
            RenderSettings.fogDensity = 0.01f;
            SceneManager.loads.Clear();
            Application.quitRequested = false;
        }
    }

    /// <summary>
    /// Frame time; the host's frame step advances it.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time => (float)Engine.now;

        public static float timeScale { get; set; }
    }

    /// <summary>
    /// Presses and the mouse position, set by the host for the next frame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<int> buttons = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) => buttons.Contains(button);

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        // Stand-in only: the host presses a mouse button or a key for the next frame.
        public static void PressMouseButton(int button) => buttons.Add(button);

        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void Clear()
        {
            buttons.Clear();
            keys.Clear();
        }
    }

    /// <summary>
    /// The keys the game reads.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>
    /// Writes one console line a message, warnings and errors marked as such; drawing is a no-op.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    /// <summary>
    /// Editor drawing; nothing is drawn here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    /// <summary>
    /// Saved preferences, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        // Values already live in memory for the run; there is no disk to flush to.
        public static void Save()
        {
        }
    }

    /// <summary>
    /// The screen's size (settable by the host) and brightness.
    /// </summary>
    public static class Screen
    {
        public static float brightness;
        public static int width, height;
    }

    /// <summary>
    /// Whether the cursor is locked and shown.
    /// </summary>
    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    /// <summary>
    /// The running application; Quit only records that it was asked.
    /// </summary>
    public static class Application
    {
        public static bool isPlaying => true;

        // Stand-in only: whether Quit was called.
        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;
    }

    /// <summary>
    /// The master volume; no sound is played.
    /// </summary>
    public static class AudioListener
    {
        public static float volume;
    }

    /// <summary>
    /// Scene-wide fog settings.
    /// </summary>
    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogDensity;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
