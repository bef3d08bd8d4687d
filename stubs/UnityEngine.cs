// Stand-in for the Unity engine, which can't be had here: not Unity's code, only the members that the
// game's scripts call, plus Host, the engine's own part (scenes, frames), which the start and the tests call.
// What a phone would show or do beside the screen is printed, one short line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        // As Unity's: equal when closer than 1e-5.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 9.99999944E-11f;
        }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>Only turns about z are used.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.clock;
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("vibrate");
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("quit");
            Host.quit = true;
        }
    }

    /// <summary>In memory, and in the plain key=value text file that the host names, if it names one.</summary>
    public static class PlayerPrefs
    {
        public static string file;
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (file != null && File.Exists(file))
                        foreach (var line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static float GetFloat(string key) => Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        internal static void Reset()
        {
            values = null;
            file = null;
        }
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>An active copy of a GameObject, with copies of its components, named original's name + "(Clone)".</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var prefab = (GameObject)original;
            var copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
            foreach (var component in prefab.components.Where(c => !(c is Transform)))
                copy.components.Add(component.CopyTo(copy));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = prefab.transform.localScale;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.destroyed = true;
                Host.scene.Remove(gameObject);
            }
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>A component of the type on an active object of the scene, or null.</summary>
        public static Object FindObjectOfType(Type type) =>
            Host.scene.Where(g => g.activeSelf).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        /// <summary>As in Unity, a new object stands in the scene; Host.Prefab keeps one out of it.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject target)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            double angle = rotation.eulerAngles.z * Math.PI / 180, cos = Math.Cos(angle), sin = Math.Sin(angle);
            position = new Vector3(position.x + (float)(translation.x * cos - translation.y * sin),
                position.y + (float)(translation.x * sin + translation.y * cos), position.z + translation.z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the named IEnumerator method to its first yield at once; the frames run the rest.</summary>
        public void StartCoroutine(string methodName)
        {
            if (Host.Call(this, methodName) is IEnumerator routine)
                Host.Step(new Host.Routine { owner = this, routine = routine, method = methodName });
        }

        public void StopCoroutine(string methodName)
        {
            Host.routines.RemoveAll(r => r.owner == this && r.method == methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>Art is not shipped: a sprite is a named blank placeholder.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public void Play() => Console.WriteLine("sound: " + gameObject.name + " plays");
        public void Pause() => Console.WriteLine("sound: " + gameObject.name + " paused");
    }

    public class Canvas : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic, freezeRotation;

        /// <summary>Degrees about z; it turns the object.</summary>
        public float rotation
        {
            get => transform.rotation.eulerAngles.z;
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// The engine's own part, called by the start and the tests: the scenes, the frames and a clean engine.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        internal static double clock;
        /// <summary>Set by Application.Quit: the host's run ends.</summary>
        public static bool quit;
        internal static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public double resume;
        }

        /// <summary>Registers a scene that SceneManager.LoadScene builds by calling build.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>An object kept out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        /// <summary>A clean engine: no objects, no scenes, no saved settings, time at 0.</summary>
        public static void Reset()
        {
            scene.Clear();
            scenes.Clear();
            routines.Clear();
            touching.Clear();
            clock = 0;
            quit = false;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.Reset();
        }

        /// <summary>Runs the frames of that many seconds, 60 a second.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60) && !quit; i++)
                Frame();
        }

        /// <summary>
        /// One frame of 1/60 s times Time.timeScale, in Unity's order: Start on new scripts, physics and its
        /// collisions, Update, then the coroutines whose wait is over.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            clock += Time.deltaTime;
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            if (Time.deltaTime > 0)
                Physics();
            foreach (var script in Scripts().Where(s => s.started))
                if (Live(script) && script.enabled)
                    Call(script, "Update");
            foreach (var routine in routines.ToList())
            {
                if (!Live(routine.owner))
                    routines.Remove(routine);
                else if (clock >= routine.resume - 1e-6)
                    Step(routine);
            }
        }

        static bool Live(Component component) => component.gameObject.activeSelf && !component.gameObject.destroyed;

        static List<MonoBehaviour> Scripts() =>
            scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

        /// <summary>Calls a script's method by name, as Unity does; what it throws is printed and the frame goes on.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                return m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Print(e.InnerException, target.GetType().Name + "." + method);
                return null;
            }
        }

        static void Print(Exception e, string where) => Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + where + ")");

        internal static void Step(Routine routine)
        {
            try
            {
                if (routine.routine.MoveNext())
                {
                    routine.resume = clock + ((routine.routine.Current as WaitForSeconds)?.seconds ?? 0);
                    if (!routines.Contains(routine))
                        routines.Add(routine);
                    return;
                }
            }
            catch (Exception e)
            {
                Print(e, routine.owner.GetType().Name + " coroutine");
            }
            routines.Remove(routine);
        }

        /// <summary>
        /// Non-kinematic bodies move by their velocity. When the enabled boxes of two active objects begin to
        /// overlap and one of them has a non-kinematic body, OnCollisionEnter2D goes to the scripts of both.
        /// </summary>
        static void Physics()
        {
            var objects = scene.Where(g => g.activeSelf).ToList();
            foreach (var body in objects.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null && !b.isKinematic))
            {
                var p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
            }
            var boxes = objects.Select(g => g.GetComponent<BoxCollider2D>()).Where(b => b != null && b.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D a, BoxCollider2D b)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((Moves(boxes[i]) || Moves(boxes[j])) && Overlap(boxes[i], boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                        if (!touching.Contains((boxes[i], boxes[j])))
                            entered.Add((boxes[i], boxes[j]));
                    }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Collide(a.gameObject, b.gameObject);
                Collide(b.gameObject, a.gameObject);
            }
        }

        static bool Moves(Component box) => box.GetComponent<Rigidbody2D>() is Rigidbody2D body && !body.isKinematic;

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Transform s = a.transform, t = b.transform;
            float width = Math.Abs(a.size.x * s.localScale.x) + Math.Abs(b.size.x * t.localScale.x);
            float height = Math.Abs(a.size.y * s.localScale.y) + Math.Abs(b.size.y * t.localScale.y);
            return Math.Abs(s.position.x + a.offset.x * s.localScale.x - t.position.x - b.offset.x * t.localScale.x) < width / 2
                && Math.Abs(s.position.y + a.offset.y * s.localScale.y - t.position.y - b.offset.y * t.localScale.y) < height / 2;
        }

        static void Collide(GameObject gameObject, GameObject other)
        {
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(script, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Scene names are case-insensitive. Every object not kept by DontDestroyOnLoad is destroyed and the
        /// new scene is built; an unknown name is printed as an error and nothing changes.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!Host.scenes.TryGetValue(sceneName, out var build))
            {
                Console.WriteLine("error: no scene named " + sceneName);
                return;
            }
            foreach (var gameObject in Host.scene.Where(g => !g.kept).ToList())
                Object.Destroy(gameObject);
            Console.WriteLine("scene: " + sceneName + " loaded");
            build();
        }
    }
}
