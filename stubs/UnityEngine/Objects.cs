// Stand-in for the Unity engine: objects, components, transforms and scripts with Unity's life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Object, == and the bool conversion are not overloaded here, so a destroyed
    /// object still compares unequal to null.
    /// </summary>
    public class Object
    {
        [NonSerialized] string objectName = "";

        /// <summary>A component's name is its object's name.</summary>
        public string name
        {
            get => this is Component c ? c.gameObject.name : objectName;
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }
        [NonSerialized] internal bool destroyed;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The cast throws InvalidCastException for a component; Unity's Instantiate also takes
            // a component, copies its object and returns the copied component.
            GameObject copy = Cloner.Clone((GameObject)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>A GameObject goes at the end of the frame, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null) Engine.ScheduleDestroy(obj, t);
        }

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool inScene;
        [NonSerialized] bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            Engine.Created(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : inScene);

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
            else if (was && !activeInHierarchy) Engine.Deactivated(this);
        }

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Engine.Awaken(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Like Unity's: this object and its descendants, skipping inactive objects.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Finds an active object in the scene by name.</summary>
        public static GameObject Find(string name) =>
            Engine.SceneObjects().FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get => go; internal set => go = value; }
        public Transform transform => go.transform;
        public string tag => go.tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        /// <summary>World position: children follow their parent.</summary>
        public Vector3 position
        {
            // Only the parent's position is added; Unity's world position also applies the
            // parent's rotation and scale to the local position.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentT == null ? Vector3.one : parentT.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (gameObject.inScene) Engine.roots.Add(gameObject);
            position = world;
            if (!was && gameObject.activeInHierarchy) Engine.Activated(gameObject);
            else if (was && !gameObject.activeInHierarchy) Engine.Deactivated(gameObject);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (value == enabledField) return;
                enabledField = value;
                if (this is MonoBehaviour mb && go.activeInHierarchy)
                {
                    if (value) Engine.Awaken(mb); else Engine.Disable(mb);
                }
            }
        }
        public bool isActiveAndEnabled => enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, onEnabled;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this, frame = Engine.frame };
            coroutines.Add(c);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        /// <summary>The scripts never use Invoke, so there is nothing pending to cancel.</summary>
        public void CancelInvoke() { }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float wait;
        internal int frame;
        internal bool done;

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
                // Any other yielded value, a Coroutine included, resumes the routine on the next
                // frame; Unity waits for a yielded Coroutine to finish.
                wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            }
            catch (Exception e)
            {
                done = true;
                Engine.LogException(e);
            }
        }
    }
}
