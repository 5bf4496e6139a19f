// Stand-in for the Unity engine (UnityEngine), which is not on this machine: only the members the
// game calls, plus Engine, the host's side: prefabs and scenes by name, and the frame loop that
// sends the engine's messages, runs Invoke and 2D trigger overlaps on scaled game time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the few UnityEngine types the game uses, all backed by the static Engine. Engine
    /// keeps every live object and builds prefabs and scenes from registered builders. Run then
    /// advances game time frame by frame, sending Start, Update, due Invoke calls and
    /// circle-trigger entries.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;
        static int instances;
        readonly int instanceId = ++instances;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public int GetInstanceID() => instanceId;

        public static Object Instantiate(Object original) => Engine.Instantiate((GameObject)original);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public int layer;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Engine.Enable(behaviour, true);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Engine.Activate(this, value);
            }
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        Vector3 localPosition;
        readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Position is only the sum of the parents' local offsets; parent rotation and scale, which
        /// Unity applies, are ignored here.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static float SqrMagnitude(Vector3 v) => v.x * v.x + v.y * v.y + v.z * v.z;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var toTarget = target - current;
            float distance = (float)Math.Sqrt(SqrMagnitude(toTarget));
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            float step = maxDistanceDelta / distance;
            return new Vector3(current.x + toTarget.x * step, current.y + toTarget.y * step, current.z + toTarget.z * step);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// The result never reaches max here, while Unity's float Range can return max itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.Load(path);
    }

    public static class Application
    {
        /// <summary>
        /// A settable field set to the working directory, where Unity gives a read-only
        /// per-platform path.
        /// </summary>
        public static string persistentDataPath = Directory.GetCurrentDirectory();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        /// <summary>
        /// Unlike Unity, which leaves fields the JSON does not mention untouched, this deserializes
        /// a new object and copies every public field over. A field missing from the JSON therefore
        /// takes the new object's initial value.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            var read = JsonSerializer.Deserialize(json, objectToOverwrite.GetType(), options);
            foreach (var field in objectToOverwrite.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(objectToOverwrite, field.GetValue(read));
            }
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public bool flipX;
        public Color color;
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set or state played, for the host to show.</summary>
        public string state;
        /// <summary>
        /// Only records the name for the host to read; no animation state machine runs, unlike
        /// Unity.
        /// </summary>
        public void SetTrigger(string name) => state = name;
        public void Play(string stateName) => state = stateName;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Engine.played.Add(gameObject.name);
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    /// <summary>
    /// The host's side of the engine: it registers prefabs and scenes and lets game time pass.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double now;
        /// <summary>The names of the audio sources played, in order; the host empties it.</summary>
        public static readonly List<string> played = new List<string>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene;
        static readonly Dictionary<string, Action<GameObject>> builders = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Registers the builder of the prefab at path; it fills an inactive object.</summary>
        public static void Prefab(string path, Action<GameObject> build) => builders[path] = build;

        /// <summary>Registers the builder of a scene, which SceneManager.LoadScene runs.</summary>
        public static void Scene(string name, Action build) => scenes[name] = build;

        internal static Object Load(string path)
        {
            if (!prefabs.TryGetValue(path, out var prefab) && builders.ContainsKey(path))
            {
                int first = objects.Count;
                prefab = prefabs[path] = Build(path);
                objects.RemoveRange(first, objects.Count - first);
            }
            return prefab;
        }

        internal static GameObject Instantiate(GameObject prefab)
        {
            if (!prefab)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // The copy is rebuilt by running the builder of the path the prefab was loaded from.
            // So it works only for objects from Resources.Load and drops changes made to the
            // loaded prefab, where Unity clones any object as it stands.
            var copy = Build(prefabs.First(p => p.Value == prefab).Key);
            copy.SetActive(true);
            return copy;
        }

        static GameObject Build(string path)
        {
            var root = new GameObject(path);
            root.SetActive(false);
            builders[path](root);
            return root;
        }

        /// <summary>Tears the current scene down (OnDisable, then destroyed) and builds the named one.</summary>
        internal static void LoadScene(string name)
        {
            foreach (var root in objects.Where(g => g.transform.parent is null && g.activeSelf).ToArray())
            {
                root.SetActive(false);
            }
            foreach (var g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            invokes.Clear();
            MovementEffects.Timing.coroutines.Clear();
            touching.Clear();
            activeScene = name;
            scenes[name]();
        }

        internal static void Activate(GameObject g, bool on)
        {
            foreach (var behaviour in g.components.OfType<MonoBehaviour>().ToArray())
            {
                Enable(behaviour, on);
            }
            for (int i = 0; i < g.transform.childCount; i++)
            {
                var child = g.transform.GetChild(i).gameObject;
                if (child.activeSelf)
                {
                    Activate(child, on);
                }
            }
        }

        internal static void Enable(MonoBehaviour behaviour, bool on)
        {
            if (on && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled)
            {
                Send(behaviour, on ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>Calls the named message on the behaviour's class or its nearest base that has it.</summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[key] = method;
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static IEnumerable<MonoBehaviour> Running() =>
            Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy);

        /// <summary>Lets the given seconds of game time pass in frames of FrameTime.</summary>
        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
            {
                Time.deltaTime = FrameTime * Time.timeScale;
                now += Time.deltaTime;
                foreach (var behaviour in Running().Where(b => !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                foreach (var behaviour in Running())
                {
                    Send(behaviour, "Update");
                }
                for (var due = NextInvoke(); due.target != null; due = NextInvoke())
                {
                    invokes.Remove(due);
                    if (due.target)
                    {
                        Send(due.target, due.method);
                    }
                }
                MovementEffects.Timing.Run(now);
                Trigger();
            }
        }

        static (MonoBehaviour target, string method, double due) NextInvoke() =>
            invokes.Where(i => i.due <= now + 1e-4).OrderBy(i => i.due).FirstOrDefault();

        /// <summary>
        /// Trigger messages go to any two enabled circle colliders that overlap, with no isTrigger
        /// flag or Rigidbody2D needed as in Unity, and only OnTriggerEnter2D is sent.
        /// </summary>
        static void Trigger()
        {
            var colliders = Object.FindObjectsOfType<CircleCollider2D>().Where(c => c.enabled).ToArray();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    var gap = a.transform.position - b.transform.position;
                    gap.z = 0;
                    if (Vector3.SqrMagnitude(gap) > (a.radius + b.radius) * (a.radius + b.radius))
                    {
                        continue;
                    }
                    overlapping.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            }
            touching = overlapping;
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(behaviour, "OnTriggerEnter2D", other);
            }
        }
    }
}
