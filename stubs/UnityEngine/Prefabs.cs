// A stand-in for the Unity engine: Instantiate as a deep copy of a prefab (an inactive GameObject the host keeps).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Prefabs
    {
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = copyTree(original, null, copies);
            foreach (var pair in copies.Where(pair => pair.Key is Component).ToList())
                copyFields((Component)pair.Key, (Component)pair.Value, copies);
            // Always made active here, while Unity's Instantiate gives the clone the original's
            // own active state.
            root.SetActive(true);
            root.transform.position = position;
            root.transform.rotation = rotation;
            return root;
        }

        static GameObject copyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            // Keeps the original's name, where Unity appends "(Clone)".
            var copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                var twin = (Component)System.Activator.CreateInstance(component.GetType());
                copy.attach(twin);
                copies[component] = twin;
            }
            foreach (Transform child in original.transform.children.ToList())
                copyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>
        /// Every field is copied; references into the original point at their copies, and each event is
        /// a new one with the original's listeners. Read-only fields are the engine's own state.
        /// </summary>
        static void copyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            if (from is Transform)
                return;
            if (from is Behaviour behaviour)
                ((Behaviour)to).enabled = behaviour.enabled;
            for (System.Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Copies every non-readonly field, private ones too, while Unity's Instantiate
                    // copies only serialized fields.
                    if (!field.IsInitOnly)
                        field.SetValue(to, map(field.GetValue(from), copies));
                }
            }
        }

        static object map(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj && copies.TryGetValue(obj, out Object copy))
                return copy;
            if (value is UnityEvent unityEvent)
                return unityEvent.Copy();
            if (value is Object[] array)
            {
                var mapped = (System.Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                    mapped.SetValue(map(array[i], copies), i);
                return mapped;
            }
            return value;
        }
    }
}
