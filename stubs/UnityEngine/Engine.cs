// Stand-in for the Unity engine: the player loop (frames, fixed steps, coroutines, destroys, scene
// loads) and the small host side that a program uses in Unity's place to build scenes and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Dictionary<string, int> layers = new Dictionary<string, int>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static int frame;
        internal static int suspended;
        static float fixedTime;
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static List<Action> later = new List<Action>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        internal static AsyncOperation loading;
        static Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>Exceptions thrown by scripts; like Unity, they are logged and the game goes on.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>URLs passed to Application.OpenURL.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        // ---- host side ----

        public static void SetLayer(int index, string name) { layers[name] = index; }
        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        /// <summary>Builds the scene at index in place of the current one, then wakes its objects.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            roots.Clear();
            Physics2D.contacts.Clear();
            suspended++;
            try { scenes[index](); }
            finally { suspended--; }
            foreach (GameObject root in roots.ToList())
                if (root.activeInHierarchy) Activated(root);
        }

        /// <summary>Takes an object out of the scene: it is kept as a prefab, never updated or found.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            go.inScene = false;
            return go;
        }

        public static void PressKey(KeyCode key) { keysPressed.Add(key); }

        public static void PointerDown(GameObject target, Vector2 position) =>
            Pointer<IPointerDownHandler>(target, h => h.OnPointerDown(new PointerEventData { position = position }));

        public static void PointerUp(GameObject target, Vector2 position) =>
            Pointer<IPointerUpHandler>(target, h => h.OnPointerUp(new PointerEventData { position = position }));

        static void Pointer<T>(GameObject target, Action<T> deliver)
        {
            if (!target.activeInHierarchy) return;
            foreach (Component c in target.components.ToList())
                if (c is T handler && (!(c is Behaviour b) || b.enabled)) Guard(() => deliver(handler));
        }

        /// <summary>Runs an action at the start of the next frame, as an answer from outside arrives.</summary>
        public static void Later(Action action) { later.Add(action); }

        /// <summary>Quitting: every script of the scene gets OnApplicationQuit.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Scripts()) Send(mb, "OnApplicationQuit");
        }

        /// <summary>The live components of a type on active objects of the scene.</summary>
        public static IEnumerable<T> Components<T>() => SceneObjects().SelectMany(o => o.components.OfType<T>());

        /// <summary>One frame of dt seconds of real time.</summary>
        public static void Frame(float dt)
        {
            frame++;
            var answers = later.ToList();
            later.Clear();
            foreach (Action a in answers) Guard(a);
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();

            foreach (MonoBehaviour mb in Scripts())
                if (!mb.started && Live(mb)) { mb.started = true; Send(mb, "Start"); }

            fixedTime += dt * Time.timeScale;
            while (fixedTime >= FixedStep - 1e-5f)
            {
                fixedTime -= FixedStep;
                Time.deltaTime = FixedStep;
                foreach (MonoBehaviour mb in Scripts())
                    if (mb.started && Live(mb)) Send(mb, "FixedUpdate");
                Physics2D.Step(FixedStep);
            }

            Time.deltaTime = dt * Time.timeScale;
            foreach (MonoBehaviour mb in Scripts())
                if (mb.started && Live(mb)) Send(mb, "Update");

            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.frame == frame) continue;
                if (c.wait > 0 && (c.wait -= Time.deltaTime) > 1e-5f) continue;
                c.Step();
            }
            coroutines.RemoveAll(c => c.done);

            var due = new List<Object>();
            for (int i = destroys.Count - 1; i >= 0; i--)
            {
                float t = destroys[i].Value - Time.deltaTime;
                if (t <= 1e-5f) { due.Add(destroys[i].Key); destroys.RemoveAt(i); }
                else destroys[i] = new KeyValuePair<Object, float>(destroys[i].Key, t);
            }
            foreach (Object o in due) DestroyNow(o);

            if (loading != null && loading.allowSceneActivation)
            {
                AsyncOperation op = loading;
                loading = null;
                LoadScene(op.scene);
                op.progress = 1;
            }
        }

        // ---- life cycle ----

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.go.activeInHierarchy;

        internal static void Created(GameObject go)
        {
            go.inScene = true;
            roots.Add(go);
        }

        /// <summary>The active objects of the scene, parents before children.</summary>
        internal static List<GameObject> SceneObjects()
        {
            var all = new List<GameObject>();
            foreach (GameObject root in roots.ToList()) Collect(root, all, true);
            return all;
        }

        static void Collect(GameObject go, List<GameObject> into, bool activeOnly)
        {
            if (activeOnly && !go.activeSelf) return;
            into.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, into, activeOnly);
        }

        static List<MonoBehaviour> Scripts() => Components<MonoBehaviour>().ToList();

        internal static void Activated(GameObject go)
        {
            if (suspended > 0) return;
            var objects = new List<GameObject>();
            Collect(go, objects, true);
            foreach (GameObject o in objects)
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
                    if (o.activeInHierarchy) Awaken(mb);
        }

        /// <summary>Awake once, then OnEnable if the script is enabled.</summary>
        internal static void Awaken(MonoBehaviour mb)
        {
            if (suspended > 0 || mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.onEnabled && mb.go.activeInHierarchy) { mb.onEnabled = true; Send(mb, "OnEnable"); }
        }

        internal static void Deactivated(GameObject go)
        {
            var objects = new List<GameObject>();
            Collect(go, objects, false);
            foreach (GameObject o in objects)
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
                {
                    Disable(mb);
                    mb.StopAllCoroutines();
                }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
        }

        internal static void ScheduleDestroy(Object obj, float t) =>
            destroys.Add(new KeyValuePair<Object, float>(obj, t));

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                RemoveScript(c);
                c.go.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            var objects = new List<GameObject>();
            Collect(go, objects, false);
            foreach (GameObject o in objects)
                foreach (Component part in o.components.ToList()) RemoveScript(part);
            foreach (GameObject o in objects) o.destroyed = true;
            if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            roots.Remove(go);
        }

        static void RemoveScript(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                mb.StopAllCoroutines();
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- messages ----

        /// <summary>Calls a script's message by name, private or public, as Unity does.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var key = new KeyValuePair<Type, string>(mb.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = mb.GetType(); t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                object result = method.Invoke(mb, args);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t) e = t.InnerException;
            string line = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            Errors.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    /// <summary>
    /// Only Escape exists in this stub; Unity's KeyCode has a member for each key.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>True in the one frame in which the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) =>
            Engine.layers.TryGetValue(layerName, out int index) ? index : -1;
    }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public static class Application
    {
        /// <summary>
        /// Fixed at the working folder here; Unity gives a writable folder that depends on the
        /// platform and the app.
        /// </summary>
        public static string persistentDataPath = ".";
        /// <summary>
        /// Setting this changes nothing in this stub, since scenes are built at once; in Unity it
        /// sets the priority of the background loading thread.
        /// </summary>
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;

        /// <summary>Printed and recorded; nothing is opened.</summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Console.WriteLine("[open url] " + url);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// A plain field here, so setting it has no effect, where Unity's setter controls whether
        /// the device screen dims.
        /// </summary>
        public static int sleepTimeout;
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>The scene is built on the first frame end at which activation is allowed.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            // Unlike Unity, progress is 0.9 at once with no loading spread over frames, and mode
            // is ignored: Additive still goes through Engine.LoadScene, which destroys every root
            // object of the current scene.
            Engine.loading = new AsyncOperation { scene = sceneBuildIndex, progress = 0.9f };
            return Engine.loading;
        }
    }
}
