// Stand-in for the Unity engine's player loop: scenes, lifecycle messages, Invoke timers, frames,
// input and a text screen. No rendering and no physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The engine's side of the host: the host registers scene builders, loads a scene, runs
    /// frames and presses keys; the game code never calls this class.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame moves time on by this fixed step, unlike Unity, whose frame time follows the
        /// real time each frame takes.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static float time;
        public static readonly List<Exception> errors = new List<Exception>();
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static int loading;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static string pendingScene;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        public static void Register(string name, Action build) => scenes[name] = build;

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the scene.</summary>
        public static void Load(string name)
        {
            pendingScene = null;
            foreach (GameObject go in all.Where(g => g.parent == null && !g.kept).ToList())
                DestroyNow(go);
            loading++;
            try { scenes[name](); }
            finally { loading--; }
            Activate();
        }

        /// <summary>Marks a built tree as a prefab: outside the scene, found by nothing.</summary>
        public static T MakePrefab<T>(T prefab) where T : Object
        {
            GameObject go = prefab as GameObject ?? ((Component)(Object)prefab).gameObject;
            go.isPrefab = true;
            foreach (GameObject g in go.Tree())
                all.Remove(g);
            return prefab;
        }

        public static void PressKey(KeyCode key) => keys.Add(key);

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += FrameTime)
                Frame();
        }

        /// <summary>Start for new components, Update, due Invokes, tweens, then destroys and scene load.</summary>
        public static void Frame()
        {
            time += FrameTime;
            foreach (MonoBehaviour m in Live().ToList())
            {
                if (!m.started && m.gameObject.live)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            }
            // Only Start and Update are sent in a frame, so FixedUpdate and LateUpdate never run
            // in this stub, unlike Unity's player loop, which calls both every frame.
            foreach (MonoBehaviour m in Live().Where(m => m.started).ToList())
            {
                if (m.gameObject.live)
                    Send(m, "Update");
            }
            while (true)
            {
                Invocation next = invokes.Where(i => i.due <= time).OrderBy(i => i.due).FirstOrDefault();
                if (next == null)
                    break;
                if (next.repeat > 0)
                    next.due += next.repeat;
                else
                    invokes.Remove(next);
                if (next.target == null)
                    invokes.Remove(next);
                else
                    Send(next.target, next.method);
            }
            LeanTween.Advance(FrameTime);
            keys.Clear();
            foreach (GameObject go in toDestroy.ToList())
                DestroyNow(go);
            toDestroy.Clear();
            if (pendingScene != null)
                Load(pendingScene);
        }

        /// <summary>Destroys every object, kept ones included, so that OnDestroy runs.</summary>
        public static void Quit()
        {
            // Quitting destroys objects without first sending OnApplicationQuit, which Unity sends
            // to every script before its objects are torn down.
            foreach (GameObject go in all.Where(g => g.parent == null).ToList())
                DestroyNow(go);
            invokes.Clear();
            PlayerPrefs.Save();
        }

        /// <summary>Sends OnApplicationPause to every running script as the app goes to the background or comes back.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour m in Live().ToList())
                Send(m, "OnApplicationPause", paused);
        }

        static IEnumerable<MonoBehaviour> Live() =>
            all.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>());

        public static IEnumerable<GameObject> Active() => all.Where(g => g.activeInHierarchy);

        internal static void Activate()
        {
            foreach (GameObject go in all.Where(g => g.parent == null).ToList())
                Refresh(go);
        }

        /// <summary>Sends Awake, OnEnable or OnDisable where an object's active state changed.</summary>
        internal static void Refresh(GameObject go)
        {
            if (loading > 0 || go.destroyed)
                return;
            bool now = go.activeInHierarchy && !go.Root().isPrefab;
            if (now != go.live)
            {
                go.live = now;
                foreach (Component c in go.components.ToList())
                {
                    if (now && !c.awoken)
                    {
                        c.awoken = true;
                        Send(c, "Awake");
                    }
                    if (go.live == now)
                        Send(c, now ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                Refresh(child.gameObject);
        }

        internal static void Destroy(GameObject go)
        {
            if (go != null && !toDestroy.Contains(go))
                toDestroy.Add(go);
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Transform child in go.transform.children.ToList())
                DestroyNow(child.gameObject);
            foreach (Component c in go.components)
            {
                if (go.live)
                    Send(c, "OnDisable");
                if (c.awoken)
                    Send(c, "OnDestroy");
            }
            go.live = false;
            go.destroyed = true;
            if (go.parent != null)
                go.parent.children.Remove(go.transform);
            all.Remove(go);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat) =>
            invokes.Add(new Invocation { target = target, method = method, due = time + delay, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));

        /// <summary>Calls a message by name on the most derived type, public or not; exceptions are logged.</summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            (Type, string, int) key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
        }

        public static void Fail(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e.ToString());
        }

        /// <summary>The active objects, indented by depth, with their texts, sprites, toggles and bars.</summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            Print(all.Where(g => g.parent == null), 0, sb);
            return sb.ToString();
        }

        /// <summary>Runs of equal lines, such as a stack of face-down cards, show once with a count.</summary>
        static void Print(IEnumerable<GameObject> objects, int depth, StringBuilder sb)
        {
            string previous = null;
            int count = 0;
            foreach (string text in objects.Where(g => g.activeSelf).Select(g => Describe(g, depth)).Append(null))
            {
                if (text == previous)
                {
                    count++;
                    continue;
                }
                if (previous != null)
                    sb.Append(previous.TrimEnd('\n')).AppendLine(count > 1 ? " x" + count : "");
                previous = text;
                count = 1;
            }
        }

        static string Describe(GameObject go, int depth)
        {
            StringBuilder sb = new StringBuilder(new string(' ', depth * 2) + go.name);
            foreach (Component c in go.components)
                sb.Append(c.Describe());
            sb.AppendLine();
            Print(go.transform.children.Select(t => t.gameObject), depth + 1, sb);
            return sb.ToString();
        }
    }
}
