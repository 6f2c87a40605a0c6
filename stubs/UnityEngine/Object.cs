// Plain stand-in of the Unity engine's object model, written for this project (not Unity's code):
// Object, GameObject, components, the transform hierarchy, Instantiate, Destroy and the calls that
// Unity makes to scripts (Awake, Start, FixedUpdate, Update, coroutines). Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        /// <summary>
        /// Unity names a copy after its source with "(Clone)" appended, while this stub gives every
        /// copied object exactly the name of the object it was copied from.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, t => { t.localPosition = position; t.localRotation = rotation; });
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Given an object that has a parent, this stub marks the top of its hierarchy as kept;
        /// Unity applies DontDestroyOnLoad only to root objects and warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.Root.gameObject.keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as a tag here, while Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        internal bool isPrefab;
        internal bool keptOnLoad;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool isUi = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Attach(isUi ? new RectTransform() : new Transform());
            Host.objects.Add(this);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return active && !isPrefab && !destroyed && ((object)parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value)
            {
                Host.WakeUp(this);
            }
            else
            {
                Host.StopCoroutines(this);
            }
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        private Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                Host.Awake(behaviour);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>
        /// A tag that no active object carries gives null here, and so does an undefined tag, which
        /// Unity answers with an exception.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Host.Call(component, methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; (object)t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain field here, so changing it runs no OnEnable or OnDisable, as Unity's
        /// property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Unity also returns null for an inactive object but logs an error, while this stub stays
        /// silent.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                return null;
            }
            var coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            Host.StepCoroutine(this, coroutine);
            return coroutine;
        }

        // Unity stops by name only the coroutines started by name, and no script starts one so.
        public void StopCoroutine(string methodName)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator routine;
        internal float resumeAt;
        internal int lastStepFrame = -1;
        internal Coroutine waitingFor;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }

    // Copies a hierarchy with its components; references into the copied hierarchy point at the copies.
    internal static class Cloner
    {
        public static Object Clone(Object original, Action<Transform> place)
        {
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyObjects(root, map, true);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (place != null)
            {
                place(copy.transform);
            }
            copy.SetActive(root.activeSelf);
            return map[original];
        }

        private static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map, bool isRoot)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            map[source] = go;
            go.tag = source.tag;
            // The root stays inactive until every field is copied, so no Awake sees a half-made copy.
            go.SetActive(!isRoot && source.activeSelf);
            Transform from = source.transform, to = go.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (from is RectTransform rect)
            {
                ((RectTransform)to).sizeDelta = rect.sizeDelta;
            }
            foreach (Component component in source.components)
            {
                if (!(component is Transform) && !component.destroyed)
                {
                    map[component] = go.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                }
            }
            foreach (Transform child in from)
            {
                CopyObjects(child.gameObject, map, false).transform.SetParent(to, false);
            }
            return go;
        }

        // Unity copies the serialized fields: the public ones, following serializable classes, arrays and lists.
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && CopyValue(field.GetValue(from), map, out object value))
                    {
                        field.SetValue(to, value);
                    }
                }
            }
        }

        private static bool CopyValue(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (value is Object obj)
            {
                copy = map.TryGetValue(obj, out Object mapped) ? mapped : obj;
                return true;
            }
            if (value is Array array)
            {
                Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (CopyValue(array.GetValue(i), map, out object element))
                    {
                        newArray.SetValue(element, i);
                    }
                }
                copy = newArray;
                return true;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map, out object element) ? element : null);
                }
                copy = list;
                return true;
            }
            if ((type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(type))
            {
                copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }
    }
}
