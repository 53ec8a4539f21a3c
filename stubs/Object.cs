// Stand-in for the Unity engine, not the engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => original.Clone();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject go = original.Clone();
            go.transform.position = position;
            return go;
        }

        /// <summary>Removes the object at the end of the frame that comes t seconds from now.</summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

        public static T[] FindObjectsOfType<T>() where T : Component => Engine.Live<T>();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }

        /// <summary>
        /// An active copy with a new component of each type, whose public fields of the kinds Unity
        /// saves are copied; the other fields keep their initial values.
        /// </summary>
        internal GameObject Clone()
        {
            GameObject go = new GameObject(name + "(Clone)");
            go.transform.position = transform.position;
            go.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component copy = go.AddComponent(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (Saved(field.FieldType))
                    {
                        object value = field.GetValue(component);
                        field.SetValue(copy, value is Array array ? array.Clone() : value);
                    }
                }
            }
            return go;
        }

        static bool Saved(Type type) => type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
            || (type.IsArray && type.GetArrayRank() == 1 && Saved(type.GetElementType()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Calls the method of that name after time seconds, unless this is destroyed by then.</summary>
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    /// <summary>World position and scale; moving a transform moves its children with it.</summary>
    public class Transform : Component
    {
        private Vector3 m_position;
        private Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => m_position;
            set
            {
                Vector3 old = m_position;
                m_position = value;
                foreach (Transform child in children)
                {
                    Vector3 p = child.position;
                    child.position = new Vector3(p.x + value.x - old.x, p.y + value.y - old.y, p.z + value.z - old.z);
                }
            }
        }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent { get => m_parent; set => SetParent(value); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position, as Unity does by default.</summary>
        public void SetParent(Transform parent)
        {
            m_parent?.children.Remove(this);
            m_parent = parent;
            parent?.children.Add(this);
        }
    }
}
