// Stand-in for the Unity engine: Instantiate's copy of an object tree with its scripts' fields.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>
        /// Copies the tree with the serialized fields of its components (a script's public ones);
        /// references into the copied tree point at the copies. The copy is woken once it is whole.
        /// </summary>
        public static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.suspended++;
            GameObject copy;
            try
            {
                copy = Copy(original, null, map);
                copy.name = original.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            finally { Engine.suspended--; }
            if (copy.activeInHierarchy) Engine.Activated(copy);
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            var c = new GameObject(o.name) { tag = o.tag, layer = o.layer };
            c.SetActive(o.activeSelf);
            map[o] = c;
            map[o.transform] = c.transform;
            if (parent != null) c.transform.SetParent(parent);
            foreach (Component part in o.components)
            {
                if (part is Transform) continue;
                var n = (Component)Activator.CreateInstance(part.GetType());
                n.gameObject = c;
                c.components.Add(n);
                map[part] = n;
            }
            foreach (Transform child in o.transform.children) Copy(child.gameObject, c.transform, map);
            return c;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked SerializeField are skipped here, though Unity's
                    // Instantiate copies them; a script's public fields are copied.
                    if (f.IsNotSerialized || (t.Assembly != typeof(Object).Assembly && !f.IsPublic)) continue;
                    f.SetValue(dst, Map(f.GetValue(src), map));
                }
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
                return copy;
            }
            // A List or a plain serializable object comes back as the same instance, shared by
            // original and copy, whereas Unity's Instantiate gives the copy its own.
            return value;
        }
    }
}
