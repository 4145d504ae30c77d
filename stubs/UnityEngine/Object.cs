// A stand-in for the Unity engine: objects, components and behaviours, with the engine's null rule.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool alive => !destroyed;

        static bool isNull(Object o) => o is null || !o.alive;

        public static bool operator ==(Object a, Object b) =>
            isNull(a) || isNull(b) ? isNull(a) && isNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !isNull(o);

        public override bool Equals(object o) => ReferenceEquals(this, o);

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied here: passing a component fails this cast with an
            // InvalidCastException. Unity instead copies that component's whole object and returns
            // the copy's component.
            GameObject copy = Prefabs.Copy((GameObject)(Object)original, position, rotation);
            return (T)(Object)copy;
        }

        /// <summary>Done at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static Object[] FindObjectsOfType(System.Type type)
        {
            var active = Engine.objects.Where(go => go.activeInHierarchy);
            if (type == typeof(GameObject))
                return active.ToArray<Object>();
            return active.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray<Object>();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : System.Attribute
    {
        public readonly System.Type Required;

        public RequireComponent(System.Type required) { Required = required; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        string objectName;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        /// <summary>A RectTransform among the components takes the place of the Transform.</summary>
        public GameObject(string name, params System.Type[] components)
        {
            objectName = name;
            System.Type transformType = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            attach((Component)System.Activator.CreateInstance(transformType));
            Engine.objects.Add(this);
            foreach (System.Type type in components.Where(type => type != transformType))
                AddComponent(type);
        }

        public override string name { get => objectName; set => objectName = value; }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy =>
            activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeSelf)
                    continue;
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(System.Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(need.Required.IsInstanceOfType))
                    AddComponent(need.Required);
            }
            var component = (Component)System.Activator.CreateInstance(type);
            // As the serializer does: public events and arrays that are still null become empty.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.GetValue(component) != null)
                    continue;
                if (field.FieldType == typeof(Events.UnityEvent))
                    field.SetValue(component, new Events.UnityEvent());
                else if (field.FieldType.IsArray)
                    field.SetValue(component, System.Array.CreateInstance(field.FieldType.GetElementType(), 0));
            }
            attach(component);
            return component;
        }

        internal void attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>Calls the named method on every behaviour of this object that has it.</summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            // The options are ignored here. Unity logs an error under RequireReceiver when no
            // script on the object has the method, but this stub never does.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName);
            }
        }

        /// <summary>
        /// The name is compared whole, so a name with '/' matches only an object named exactly
        /// that. Unity reads such a name as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool alive => !destroyed && gameObject.alive;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();

        /// <summary>The method of that name, public or private, on the most derived class that declares it.</summary>
        internal static MethodInfo Message(System.Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (System.Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            return messages[(type, name)] = found;
        }

        /// <summary>Calls a script's method; an exception it throws is written to the error stream and the frame goes on.</summary>
        internal void Call(string method, params object[] args)
        {
            try
            {
                Message(GetType(), method)?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                System.Console.Error.WriteLine(e.InnerException);
            }
        }

        public void Invoke(string methodName, float time) =>
            Engine.timers.Add((Time.time + time, this, () => Call(methodName)));

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }
}
