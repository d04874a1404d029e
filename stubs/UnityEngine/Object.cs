// Stand-in for Unity: the scene's objects (Object, GameObject, Component, Transform,
// MonoBehaviour, ScriptableObject) with just the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // equality stays by reference; only == and != see destroyed objects
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        internal Object Clone() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original, null, null);

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which gives the new object
        /// the rotation passed in.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Copy(original, null, position);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Copy(original, parent, null);

        public static void Destroy(Object obj) => Destroy(obj, 0);

        public static void Destroy(Object obj, float t) => Engine.destroys.Add((Time.time + t, obj));

        // There is one scene, so nothing is unloaded.
        public static void DontDestroyOnLoad(Object target) { }
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.scene.Add(this);
        }

        public Transform transform { get; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Wake(this);
            else Engine.Sleep(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            // Lists that the inspector shows start empty, as the scene loader makes them.
            for (Type type = typeof(T); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(Engine.Fields))
                    if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)
                        && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                        field.SetValue(component, Activator.CreateInstance(field.FieldType));
            Engine.Wake(this);
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                if (transform.GetChild(i).gameObject.activeSelf) found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);

        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToList()) Engine.Call(component, methodName);
        }
    }

    public class Component : Object
    {
        internal bool awoken, enabledSent, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Position is a plain value in this stub, so moving a parent does not move its children,
        /// unlike Unity, where a child follows its parent.
        /// </summary>
        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get; private set; }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only a direct child's exact name matches in this stub, unlike Unity's Find, which also
        /// takes a slash-separated path to a deeper child.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(child => child.gameObject.name == name);

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
