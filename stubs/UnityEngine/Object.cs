// Stand-in for Unity's engine (UnityEngine): scene objects, components, their messages, Instantiate
// and Destroy. Physics and rendering are not simulated; the host moves pieces and sends collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// Copies the whole tree with its components; references inside the tree point at the copies.
        /// The copy keeps the original's localPosition, is parented, then wakes.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(copies);

            foreach (Object item in copies.Values)
            {
                for (Type type = item.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(item) is Object value && copies.TryGetValue(value, out Object valueCopy))
                            field.SetValue(item, valueCopy);
                    }
                }
            }

            copy.transform.SetParent(parent);
            copy.Wake();
            return (T)copies[original];
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are accepted: a component fails the cast with InvalidCastException,
            // whereas Unity removes just that component. At destruction no OnDisable or OnDestroy
            // is sent, unlike Unity.
            PlayerLoop.destroyed.Add((GameObject)obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return PlayerLoop.Live().Find(c => c is T) as T;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.roots.Add(this);
        }

        public bool activeSelf => active;

        /// <summary>
        /// Live: active up to a root of the scene. A prefab asset is no scene root, so it never wakes.
        /// </summary>
        public bool activeInHierarchy => active && (transform.parent == null ? PlayerLoop.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy)
                component.Wake();
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public void SetActive(bool value)
        {
            if (value == active)
                return;

            if (!value && activeInHierarchy)
                ForEach(c => c.Send("OnDisable"));

            active = value;
            Wake();
        }

        /// <summary>
        /// A message that no component handles is ignored silently, unlike Unity's default, which
        /// logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
                component.Send(methodName, value);
        }

        internal void Wake()
        {
            if (activeInHierarchy)
                ForEach(c => c.Wake());
        }

        /// <summary>
        /// Runs the action on this object's components, then on its active children's.
        /// </summary>
        internal void ForEach(Action<Component> action)
        {
            Transform[] children = transform.children.ToArray();

            foreach (Component component in components.ToArray())
                action(component);

            foreach (Transform child in children)
            {
                if (child.gameObject.active)
                    child.gameObject.ForEach(action);
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            // The copy keeps the original's name, unlike Unity's Instantiate, which appends
            // "(Clone)".
            var copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copies[this] = copy;
            copies[transform] = copy.transform;

            foreach (Component component in components)
            {
                if (component == transform)
                    continue;

                var clone = (Component)component.Clone();
                clone.gameObject = copy;
                clone.awake = clone.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }

            foreach (Transform child in transform.children)
                child.gameObject.Copy(copies).transform.SetParent(copy.transform);

            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awake;
        internal bool started;

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.gameObject.GetComponent<T>();
                if (component != null)
                    return component;
            }

            return default;
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }

            Send("OnEnable");
        }

        /// <summary>
        /// Calls the named method, private ones too, as Unity sends its messages.
        /// </summary>
        internal void Send(string message, object value = null)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs to the first yield; the rest resumes at the end of the frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                PlayerLoop.coroutines.Add(routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        /// <summary>
        /// Starts as all zeros, not the identity rotation that a Unity Transform starts with.
        /// </summary>
        public Quaternion localRotation;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public int childCount => children.Count;

        public Vector3 position
        {
            // The world position is the sum of the local positions up the chain; parent rotation
            // and scale are ignored, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Appends this object last under the new parent; null makes it a scene root.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            // Only the parent link changes and localPosition is kept, so the world position moves,
            // unlike Unity's SetParent(Transform), which keeps the world position.
            if (parent == null)
                PlayerLoop.roots.Remove(gameObject);
            else
                parent.children.Remove(this);

            parent = newParent;

            if (parent == null)
                PlayerLoop.roots.Add(gameObject);
            else
                parent.children.Add(this);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
    }

    public class SerializeFieldAttribute : Attribute
    {
    }
}
