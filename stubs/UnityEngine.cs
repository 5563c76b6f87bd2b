// Stand-in for the Unity engine: only the members this project calls, and a frame loop with its own
// clock that the host steps. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class HideInInspector : Attribute
    {
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// The frame loop. Each Step is a frame: Start runs on the frame after Awake, and a routine
    /// resumes when its WaitForSeconds is over, or on the next frame after any other yield.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public IEnumerator body;
            public float wake;
            public int frame;
        }

        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        static int frame;
        static float time;

        public static void Reset()
        {
            routines.Clear();
            starting.Clear();
            frame = 0;
            time = 0;
        }

        public static void Run(IEnumerator body)
        {
            Resume(new Routine { body = body });
        }

        static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (routine.body.MoveNext())
            {
                routine.wake = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : time;
                routine.frame = frame;
                routines.Add(routine);
            }
        }

        public static void Step(float seconds)
        {
            frame++;
            time += seconds;
            foreach (MonoBehaviour behaviour in starting.ToList())
            {
                starting.Remove(behaviour);
                Call(behaviour, "Start");
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.frame < frame && routine.wake <= time)
                {
                    Resume(routine);
                }
            }
        }

        internal static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }
    }

    public class GameObject
    {
        public string name;
        public Transform transform;
        public bool activeSelf = true;
        readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Adds all the components, then calls each one's Awake, as a scene load does.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            foreach (Component component in components.Select(Add).ToList())
            {
                Engine.Call(component, "Awake");
                if (component is MonoBehaviour behaviour)
                {
                    Engine.starting.Add(behaviour);
                }
            }
        }

        Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only sets the flag, so routines here keep running, unlike Unity, where deactivating a
        /// GameObject stops the coroutines its behaviours started.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                Engine.Call(component, methodName);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        // Euler angles.
        public Vector3 localRotation { get; set; }

        public Vector3 position
        {
            // Adds the parent's position and ignores its rotation and scale, unlike Unity, where a
            // parent's rotation and scale carry into child positions.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Returns nothing and ties the routine to no behaviour, unlike Unity, which returns a
        /// Coroutine and ends it when the behaviour's object is destroyed.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(routine);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WWW
    {
        public string text;

        /// <summary>
        /// Reads the text at a file or http address at once.
        /// </summary>
        public WWW(string url)
        {
            Uri uri = new Uri(url);
            text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : new HttpClient().GetStringAsync(uri).Result;
        }
    }

    public static class Application
    {
        // The host's scene builders, by scene name.
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

        /// <summary>
        /// Runs the registered builder at once and destroys nothing, unlike Unity, which unloads
        /// the current scene's objects when loading a level.
        /// </summary>
        public static void LoadLevel(string name)
        {
            levels[name]();
        }
    }
}
