// Stand-in for the Unity engine: renderers, animators, sound, UI, pointer events and the Android
// bridge. Nothing is drawn or played: each records what the scripts ask of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        [NonSerialized] public readonly List<string> triggers = new List<string>();
        [NonSerialized] public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// Triggers are only appended to a list and never consumed; in Unity a trigger stays set
        /// until a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool mute;
        public int plays;

        /// <summary>
        /// Play only counts calls here; Unity's AudioSource starts playing its clip.
        /// </summary>
        public void Play() { plays++; }
    }

    /// <summary>Stands in for the Android device: every call is printed and recorded.</summary>
    public class AndroidJavaObject
    {
        public static readonly List<string> Calls = new List<string>();
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new", args);
        }

        protected void Record(string method, object[] args)
        {
            string line = className + "." + method + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")";
            Calls.Add(line);
            Console.WriteLine("[android] " + line);
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            // Unity returns what the Java method gives; this stub always returns the default of T,
            // such as null or 0.
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }

        /// <summary>A string field reads as its own name; an object field as a new object.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string)) return (T)(object)fieldName;
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool IsActive() => isActiveAndEnabled;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
