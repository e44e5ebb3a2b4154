// Stand-in for Unity's engine (UnityEngine): the object tree, components and the services that the
// game's scripts call, each done in the plainest way. Engine.cs runs the frame loop and the scenes.
// Written from the scripts' calls, not from Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // a destroyed object compares equal to null, as in Unity
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.destroying.Add(obj);

        /// <summary>
        /// Casts to GameObject, so passing a component throws here; Unity takes any object and
        /// keeps a component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => Engine.kept.Add(((GameObject)target).transform.root.gameObject);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // The original is cast to GameObject, so instantiating a component throws here; Unity
            // copies the component's GameObject and returns the copied component.
            GameObject copy = Engine.Copy((GameObject)(Object)original, parent, map);
            foreach (Object part in map.Values)
                Engine.Remap(part, map);
            Engine.Wake(copy);
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Engine.Walk(this, includeInactive, component => { if (component is T t) found.Add(t); });
            return found.ToArray();
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour behaviour)
                    Engine.Call(behaviour, methodName, value == null ? new object[0] : new[] { value });
        }

        public static GameObject Find(string name) => Engine.FindActive(gameObject => gameObject.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.FindActive(gameObject => gameObject.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        // a copy for Instantiate; what a copy must not share is reset by Cloned
        internal Component Clone()
        {
            var copy = (Component)MemberwiseClone();
            copy.Cloned();
            return copy;
        }

        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override void Cloned() => awoken = started = false;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.coroutines.Add((this, routine));
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                else
                    Engine.roots.Remove(gameObject);
                // Only the parent link changes and localPosition is kept, so the world position
                // moves; Unity's parent setter keeps the world position.
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                else
                    Engine.roots.Add(gameObject);
            }
        }

        public Vector3 position
        {
            // Adds the parents' offsets only; Unity also applies the parents' rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Matches direct children by name only; Unity's Find also accepts a path separated by
        /// slashes.
        /// </summary>
        public Transform Find(string name) => children.Find(child => child.name == name);

        public void SetAsFirstSibling()
        {
            parent.children.Remove(this);
            parent.children.Insert(0, this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0f ? this * (1f / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool freezeRotation;

        /// <summary>
        /// Moves the body at once; Unity moves it during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;

        // one physics step: gravity, then the move by the velocity
        internal void Step()
        {
            if (useGravity)
                velocity += Physics.gravity * Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Input
    {
        /// <summary>
        /// An undefined axis reads as 0 here; Unity throws an ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    public static class Application
    {
        public static void Quit() => Engine.Quitted = true;
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> stored = new Dictionary<string, Object>();

        public static Object Load(string path) => stored.TryGetValue(path, out Object found) ? found : null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    // kept in memory for the run
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
        public static void SetInt(string key, int value) => values[key] = value.ToString();
        public static int GetInt(string key) => values.TryGetValue(key, out string value) ? int.Parse(value) : 0;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json also writes public properties, while Unity's JsonUtility writes only
        /// serializable fields.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    // the inspector's attributes: they only mark fields
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class SpaceAttribute : Attribute { }
}
