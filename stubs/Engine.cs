// Stand-in for what Unity itself does around the scripts, and for UnityEngine.SceneManagement: it
// keeps the scene's objects and runs the frame loop (Awake, Start, FixedUpdate, the physics step,
// Update, Invoke, coroutines, Destroy at the frame's end, scene loads). The host (example/) registers
// the scenes' builders, stores the assets, sets the stick axes and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static bool Quitted;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        internal static List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static string nextScene;
        internal static double now;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool building;

        public static GameObject[] Roots => roots.ToArray();

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        public static void SetAxis(string name, float value) => axes[name] = value;

        // a prefab: an asset outside the frame loop, that Instantiate copies
        public static GameObject Asset(GameObject prefab)
        {
            roots.Remove(prefab);
            return prefab;
        }

        // what Resources.Load gives for the path
        public static void Store(string path, Object asset)
        {
            if (asset is GameObject prefab)
                Asset(prefab);
            Resources.stored[path] = asset;
        }

        // a new start: every object goes, the kept ones too
        public static void Reset()
        {
            foreach (GameObject root in Roots)
                DestroyNow(root);
            kept.Clear();
            destroying.Clear();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            axes.Clear();
            nextScene = null;
            Quitted = false;
        }

        public static void Frame()
        {
            if (nextScene != null)
                LoadNow();
            MonoBehaviour[] behaviours = Roots.SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            // FixedUpdate runs exactly once per Frame with a fixed 0.02 step, unlike Unity, where
            // it may run zero or several times between two Updates.
            foreach (MonoBehaviour behaviour in behaviours)
                if (Runs(behaviour))
                    Call(behaviour, "FixedUpdate");
            foreach (Rigidbody body in Roots.SelectMany(root => root.GetComponentsInChildren<Rigidbody>()))
                body.Step();
            foreach (MonoBehaviour behaviour in behaviours)
                if (Runs(behaviour))
                    Call(behaviour, "Update");
            now += FrameTime;
            foreach (var invoke in invokes.ToArray())
                if (invoke.time <= now + 0.0001)
                {
                    invokes.Remove(invoke);
                    if (invoke.owner != null)
                        Call(invoke.owner, invoke.method);
                }
            // Only an unfinished AsyncOperation holds a coroutine back; any other yielded value
            // resumes it on the next frame, whereas Unity would hold, for instance, a
            // WaitForSeconds for its time.
            foreach (var coroutine in coroutines.ToArray())
                if (coroutine.owner == null || !(coroutine.routine.Current is AsyncOperation { isDone: false }) && !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
            foreach (AsyncOperation load in loads.ToArray())
            {
                // Progress climbs by a fixed 0.1 each frame and stays at 0.9 until
                // allowSceneActivation is set, a step per frame here, whereas in Unity it follows
                // the real loading work.
                load.progress = Math.Min(load.progress + 0.1f, 0.9f);
                if (load.progress >= 0.9f && load.allowSceneActivation)
                {
                    loads.Remove(load);
                    nextScene = load.scene;
                    load.progress = 1f;
                    load.isDone = true;
                }
            }
            foreach (Object obj in destroying.ToArray())
                DestroyNow(obj);
            destroying.Clear();
        }

        static bool Runs(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static void LoadNow()
        {
            string name = nextScene;
            nextScene = null;
            foreach (GameObject root in Roots)
                if (!kept.Contains(root))
                    DestroyNow(root);
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject root in Roots)
                Wake(root);
        }

        static void DestroyNow(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            var gameObject = (GameObject)obj;
            if (gameObject.transform.parent != null)
                gameObject.transform.parent.children.Remove(gameObject.transform);
            roots.Remove(gameObject);
            kept.Remove(gameObject);
            foreach (Transform part in gameObject.GetComponentsInChildren<Transform>(true))
            {
                part.gameObject.destroyed = true;
                foreach (Component each in part.gameObject.components)
                    each.destroyed = true;
            }
        }

        // Awake for what is active in the scene and not yet awake; a scene being built waits for its end
        internal static void Wake(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy || !roots.Contains(gameObject.transform.root.gameObject))
                return;
            foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>())
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
        }

        internal static void Walk(GameObject gameObject, bool includeInactive, Action<Component> visit)
        {
            if (!includeInactive && !gameObject.activeSelf)
                return;
            foreach (Component component in gameObject.components.ToArray())
                visit(component);
            foreach (Transform child in gameObject.transform.children.ToArray())
                Walk(child.gameObject, includeInactive, visit);
        }

        internal static GameObject FindActive(Func<GameObject, bool> match)
        {
            foreach (GameObject root in Roots)
                foreach (Transform part in root.GetComponentsInChildren<Transform>())
                    if (match(part.gameObject))
                        return part.gameObject;
            return null;
        }

        // a script's method by name, private ones and those of its bases too
        internal static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            var key = (behaviour.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type type = key.Item1; found == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[key] = found;
            }
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Instantiate's copy of a hierarchy with its components
        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
                if (!(component is Transform))
                {
                    Component clone = component.Clone();
                    clone.gameObject = copy;
                    copy.components.Add(clone);
                    map[component] = clone;
                }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        // points a copied component's references into the original hierarchy at their copies
        internal static void Remap(Object part, Dictionary<Object, Object> map)
        {
            if (!(part is Component) || part is Transform)
                return;
            for (Type type = part.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(part);
                    if (value is Object target && map.TryGetValue(target, out Object copy))
                        field.SetValue(part, copy);
                    else if (value is Object[] array)
                    {
                        var mapped = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (!ReferenceEquals(array[i], null) && map.TryGetValue(array[i], out Object element))
                                mapped[i] = element;
                        field.SetValue(part, mapped);
                    }
                }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // the scene loads when the next frame begins
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var load = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(load);
            return load;
        }
    }
}
