// Stand-in for the Unity engine: objects, components, the scene tree and its messages.
// Unity is not on these machines; this plain replacement only lets the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        bool destroyed;

        public static implicit operator bool(Object _object) => !ReferenceEquals(_object, null) && !_object.destroyed;

        /// <summary>Only textures are destroyed here; no native memory is held, so the object is marked as gone.</summary>
        public static void Destroy(Object _object) => _object.destroyed = true;

        /// <summary>
        /// Returns the bare name, unlike Unity, which adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;

        /// <summary>Clones the whole GameObject tree; fields that point into the tree point at the clone.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            copy.transform.parentTransform = parent;
            if (parent != null)
                parent.children.Add(copy.transform);
            else
                Engine.roots.Add(copy);
            foreach (Object clone in map.Values)
                if (clone is Component component)
                    Remap(component, map);
            if (copy.activeInHierarchy)
                Engine.Activate(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { activeSelf = source.activeSelf };
            map[source] = copy;
            copy.components.Clear();
            foreach (Component component in source.components)
            {
                // MemberwiseClone copies every field and leaves lists and arrays that hold no
                // Objects shared with the original. Unity copies only serialized fields and gives
                // the rest their initial values.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.Reset();
                map[component] = clone;
                copy.components.Add(clone);
                if (clone is Transform transform)
                    copy.transform = transform;
            }
            copy.transform.children = new List<Transform>();
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            // Remaps every field, public or private, serialized or not. Unity remaps only
            // serialized references.
            for (Type type = component.GetType(); type != null; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object target && map.TryGetValue(target, out Object clone))
                        field.SetValue(component, clone);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out Object itemClone))
                                copy.SetValue(itemClone, i);
                        field.SetValue(component, copy);
                    }
                    else if (value is IList list && field.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(field.FieldType.GetGenericArguments()[0]))
                    {
                        var copy = (IList)Activator.CreateInstance(field.FieldType);
                        foreach (object item in list)
                            copy.Add(item is Object o && map.TryGetValue(o, out Object itemClone) ? itemClone : item);
                        field.SetValue(component, copy);
                    }
                }
        }

        public static T FindAnyObjectByType<T>() where T : Object
        {
            List<T> found = FindObjectsByType<T>();
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>
        /// Returns a List and takes no sort mode, unlike Unity's FindObjectsByType, which returns
        /// an array.
        /// </summary>
        public static List<T> FindObjectsByType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject gameObject in Engine.ActiveObjects())
                foreach (Component component in gameObject.components)
                    if (component is T t)
                        found.Add(t);
            return found;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; internal set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string _name) : this(_name, true) { }

        internal GameObject(string _name, bool _root)
        {
            name = _name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (_root)
                Engine.roots.Add(this);
        }

        public void SetActive(bool _value)
        {
            if (activeSelf == _value)
                return;
            bool was = activeInHierarchy;
            activeSelf = _value;
            if (was && !_value)
                Engine.Deactivate(this);
            else if (!was && activeInHierarchy)
                Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                Engine.Enable(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
                if (component is T t)
                    return t;
            return null;
        }

        public T[] GetComponents<T>() where T : class => components.FindAll(c => c is T).ConvertAll(c => c as T).ToArray();

        /// <summary>
        /// Compares whole names only, unlike Unity, where a name containing '/' is followed as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string _name)
        {
            foreach (GameObject gameObject in Engine.ActiveObjects())
                if (gameObject.name == _name)
                    return gameObject;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        internal virtual string Shows() => null;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public int childCount => children.Count;
        public Transform GetChild(int _index) => children[_index];
        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

        /// <summary>
        /// Keeps localPosition, so the world position moves with the new parent. Unity's SetParent
        /// and parent setter keep the world position by default.
        /// </summary>
        public void SetParent(Transform _parent)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parentTransform = _parent;
            if (_parent != null)
                _parent.children.Add(this);
            else
                Engine.roots.Add(gameObject);
            if (was && !gameObject.activeInHierarchy)
                Engine.Deactivate(gameObject);
            else if (!was && gameObject.activeInHierarchy)
                Engine.Activate(gameObject);
        }

        /// <summary>
        /// Scales and offsets only. Unity's TransformPoint also applies the rotation of this
        /// transform and its parents.
        /// </summary>
        public Vector3 TransformPoint(Vector3 _point) => position + Vector3.Scale(LossyScale, _point);
        Vector3 InverseTransformPoint(Vector3 _point)
        {
            Vector3 scale = LossyScale, offset = _point - position;
            return new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
        }
        Vector3 LossyScale => parent == null ? localScale : Vector3.Scale(parent.LossyScale, localScale);
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal void Reset()
        {
            awoken = started = false;
            coroutines = new List<Coroutine>();
        }

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            var coroutine = new Coroutine(_routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in coroutines)
                coroutine.done = true;
            coroutines.Clear();
        }

        public static void print(object _message) => Debug.Log(_message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float _seconds) => seconds = _seconds;
    }

    public class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        float until;
        Coroutine waitFor;

        internal Coroutine(IEnumerator _routine) => stack.Push(_routine);

        internal void Step()
        {
            if (done || Time.time < until || (waitFor != null && !waitFor.done))
                return;
            waitFor = null;
            while (stack.Count > 0)
            {
                IEnumerator routine = stack.Peek();
                try
                {
                    if (!routine.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                    break;
                }
                switch (routine.Current)
                {
                    case IEnumerator nested:
                        stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        until = Time.time + wait.seconds;
                        return;
                    case Coroutine other:
                        waitFor = other;
                        if (other.done)
                            continue;
                        return;
                    default:
                        return;
                }
            }
            done = true;
        }
    }
}
