// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement). It holds only the
// members that the scripts in src/ call, and Engine, through which a host (example/, tests/) steps
// the frames that Unity's player loop would run. Nothing is drawn, heard or simulated by physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the player loop: frames, key presses and a clean state between runs.
    /// </summary>
    public static class Engine
    {
        // 1/32 s adds up exactly in float, so whole seconds of frames give whole seconds of time.
        public const float step = 1f / 32;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static KeyCode pressed = KeyCode.None;
        static List<Routine> routines = new List<Routine>();
        static List<KeyValuePair<float, GameObject>> doomed = new List<KeyValuePair<float, GameObject>>();
        static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        /// <summary>
        /// One frame: Start for new behaviours, the clock, Update, due coroutines, due destroys.
        /// </summary>
        public static void Step()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.enabled && !behaviour.gameObject.destroyed)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            // Each frame advances a fixed 1/32 s scaled by timeScale, unlike Unity, where
            // deltaTime is the measured length of the frame.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enabled && !behaviour.gameObject.destroyed)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && Time.time >= routine.resumeAt)
                {
                    Advance(routine);
                }
            }
            foreach (KeyValuePair<float, GameObject> pair in doomed.ToArray())
            {
                if (Time.time >= pair.Key)
                {
                    doomed.Remove(pair);
                    Destroy(pair.Value);
                }
            }
            pressed = KeyCode.None;
        }

        public static void Run(float seconds)
        {
            // Seconds are rounded to whole frames: 2.5 s runs 80 steps.
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
            {
                Step();
            }
        }

        /// <summary>
        /// The key reads as pressed in the next frame only.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed = key;
        }

        /// <summary>
        /// Unloads everything and sets the clock back to 0, for a new run.
        /// </summary>
        public static void Reset()
        {
            Unload();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            pressed = KeyCode.None;
            Application.quitCalled = false;
            SceneManager.active = new Scene();
        }

        internal static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Destroy(go);
            }
            routines.Clear();
            doomed.Clear();
        }

        /// <summary>
        /// With no delay the object goes at once and OnDestroy runs then, unlike Unity, which
        /// finishes the destruction after the current frame's updates; passing a component instead
        /// of a GameObject throws here.
        /// </summary>
        internal static void Destroy(GameObject go, float t)
        {
            if (t > 0)
            {
                doomed.Add(new KeyValuePair<float, GameObject>(Time.time + t, go));
                return;
            }
            if (go.destroyed)
            {
                return;
            }
            go.destroyed = true;
            objects.Remove(go);
            routines.RemoveAll(r => r.owner.gameObject == go);
            foreach (Component component in go.components.ToArray())
            {
                Call(component, "OnDestroy");
            }
        }

        static void Destroy(GameObject go)
        {
            Destroy(go, 0);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        // Runs a coroutine up to its next yield: WaitForSeconds waits scaled time, anything else a frame.
        static void Advance(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            }
            else
            {
                routines.Remove(routine);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour)
                    {
                        list.Add((MonoBehaviour)component);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Calls a message, private too, that takes no argument, or the argument given.
        /// </summary>
        internal static void Call(Component target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour))
            {
                return;
            }
            // A method is picked by its name and argument count only, and a name with no method
            // does nothing, where Unity's SendMessage reports a missing receiver by default.
            string key = target.GetType().FullName + "." + message + "/" + args.Length;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                foreach (MethodInfo candidate in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (candidate.Name == message && candidate.GetParameters().Length == args.Length)
                    {
                        method = candidate;
                    }
                }
                messages[key] = method;
            }
            if (method != null)
            {
                method.Invoke(target, args);
            }
        }
    }

    public class Object
    {
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.Destroy((GameObject)obj, t);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            // Only OnEnable runs on adding, unlike Unity, which calls Awake first.
            Engine.Call(component, "OnEnable");
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name);
        }

        /// <summary>
        /// Calls the named method on every behaviour of this object; the host uses it for messages
        /// such as OnCollisionEnter and OnApplicationPause.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Call(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    // The scripts turn objects about their own axes only.
    public enum Space
    {
        Self
    }

    /// <summary>
    /// Position and the three axes of the object's turn; there is no parent, so local is world.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        Vector3 right = new Vector3(1, 0, 0);
        Vector3 up = Vector3.up;

        /// <summary>
        /// Forward can be set only through LookAt and Rotate here, while Unity's transform.forward
        /// has a setter.
        /// </summary>
        public Vector3 forward { get; private set; } = Vector3.forward;

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 way = worldPosition - position;
            if (way.magnitude == 0)
            {
                return;
            }
            forward = way.normalized;
            Vector3 side = Vector3.Cross(Vector3.up, forward);
            if (side.magnitude > 0)
            {
                right = side.normalized;
            }
            up = Vector3.Cross(forward, right);
        }

        public void Translate(Vector3 translation)
        {
            position = position + right * translation.x + up * translation.y + forward * translation.z;
        }

        /// <summary>
        /// relativeTo is ignored; turns are always about the object's own axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Turn(up, yAngle);
            Turn(right, xAngle);
            Turn(forward, zAngle);
        }

        // Turns all three axes about the axis, clockwise seen from its tip as in Unity.
        void Turn(Vector3 axis, float degrees)
        {
            float a = degrees * (float)Math.PI / 180;
            right = Turn(right, axis, a);
            up = Turn(up, axis, a);
            forward = Turn(forward, axis, a);
        }

        static Vector3 Turn(Vector3 v, Vector3 k, float a)
        {
            return v * Mathf.Cos(a) + Vector3.Cross(k, v) * Mathf.Sin(a) + k * (Vector3.Dot(k, v) * (1 - Mathf.Cos(a)));
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        /// <summary>
        /// The unsigned angle in degrees, 0 to 180.
        /// </summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            double lengths = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
            if (lengths == 0)
            {
                return 0;
            }
            double cos = Math.Max(-1, Math.Min(1, (from.x * to.x + from.y * to.y) / lengths));
            return (float)(Math.Acos(cos) * 180 / Math.PI);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 back
        {
            get { return new Vector3(0, 0, -1); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        internal float magnitude
        {
            get { return (float)Math.Sqrt(Dot(this, this)); }
        }

        public Vector3 normalized
        {
            // A zero vector gives NaN components here, where Unity's normalized returns the zero
            // vector.
            get { return this * (1 / magnitude); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
        {
            return new Vector3(lhs.y * rhs.z - lhs.z * rhs.y, lhs.z * rhs.x - lhs.x * rhs.z, lhs.x * rhs.y - lhs.y * rhs.x);
        }

        internal static float Dot(Vector3 lhs, Vector3 rhs)
        {
            return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float value
        {
            get { return (float)random.NextDouble(); }
        }

        /// <summary>
        /// The int form leaves out max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return min < max ? random.Next(min, max) : min;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.pressed == key;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        // A blank 1x1 PNG stands in for the screenshot.
        static readonly byte[] blank =
        {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
            0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x00, 0x00, 0x00, 0x00, 0x3A, 0x7E, 0x9B,
            0x55, 0x00, 0x00, 0x00, 0x0A, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0xF8, 0x0F, 0x00, 0x01,
            0x01, 0x01, 0x00, 0xB1, 0x38, 0xF6, 0x14, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44, 0xAE,
            0x42, 0x60, 0x82
        };

        public static string persistentDataPath { get; } = Path.Combine(Path.GetTempPath(), "persistentDataPath");

        // Read by the host: Quit was called.
        public static bool quitCalled { get; internal set; }

        public static void Quit()
        {
            quitCalled = true;
        }

        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(persistentDataPath);
            // The file is written at once, while Unity writes the screenshot after the frame is
            // rendered.
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), blank);
        }
    }

    /// <summary>
    /// Kept in memory; a missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            ints.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(name, out value);
            return value;
        }
    }

    public class Animation : Behaviour
    {
        string playing;

        public void CrossFade(string animation)
        {
            playing = animation;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// Destroys the current scene's objects; the host reads the name and builds that scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // Unloading happens at once, and no scene is built, unlike Unity, which finishes
            // loading in the next frame.
            Engine.Unload();
            active.name = sceneName;
        }
    }
}
