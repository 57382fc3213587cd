// Stand-in for the Unity engine (UnityEngine), not the engine itself: a plain object model that keeps
// the hierarchy, the components, cloning and the script lifecycle (Awake, OnEnable, Start, Update,
// OnDisable) that the game's scripts rely on. Nothing is drawn; Player.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Marks a non-public field that is kept in a clone, as Unity serializes it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        internal bool Destroyed;

        public virtual string name { get; set; }

        private static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.Destroyed;
        }

        /// <summary>
        /// As in Unity, a destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        /// <summary>
        /// Destroy takes effect at once in this stub: the object is detached, deactivated so its
        /// scripts get OnDisable, and compares equal to null straight away, while Unity waits until
        /// the end of the frame; OnDestroy is never called here, unlike Unity.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!Alive(o))
                return;

            var go = o as GameObject;
            if (go != null)
            {
                go.SetActive(false);
                go.transform.Detach();
                go.MarkDestroyed();
                return;
            }

            var component = (Component) o;
            component.gameObject.Components.Remove(component);
            var behaviour = component as Behaviour;
            if (behaviour != null)
                behaviour.enabled = false;
            component.Destroyed = true;
        }

        public static void DestroyObject(Object o)
        {
            Destroy(o);
        }

        /// <summary>
        /// Clones a GameObject, or the GameObject of a component and returns the cloned component.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var component = original as Component;
            var map = new Dictionary<Object, Object>();
            var copy = GameObject.Clone(component != null ? component.gameObject : (GameObject) original, null, map);
            return component != null ? map[component] : copy;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveCache;
        private bool _activeSelf = true;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        private GameObject(string name, bool root)
        {
            this.name = name;
            Components.Add(new Transform { gameObject = this });
            if (root)
            {
                Roots.Add(this);
                ActiveCache = true;
            }
        }

        public Transform transform
        {
            get { return (Transform) Components[0]; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return ActiveCache; }
        }

        public void SetActive(bool value)
        {
            _activeSelf = value;
            Refresh();
        }

        public T GetComponent<T>() where T : class
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && ActiveCache)
                behaviour.Wake();
            return component;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            return Tree(includeInactive).SelectMany(go => go.Components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// A tag that no object carries gives an empty array in this stub; Unity throws for a tag
        /// that is not defined in its tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return All().Where(go => go.tag == tag).ToArray();
        }

        /// <summary>
        /// Calls the method on every script of this object, as NGUI delivers OnClick, OnPress and OnDrag.
        /// </summary>
        public void SendMessage(string methodName, params object[] args)
        {
            // A message with no receiving method is dropped silently here, whereas Unity's
            // SendMessage by default logs an error for it.
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, args);
        }

        /// <summary>
        /// This object and its descendants in tree order; the inactive ones only when asked.
        /// </summary>
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !ActiveCache)
                yield break;
            yield return this;
            foreach (var child in transform.Children.ToList())
                foreach (var go in child.gameObject.Tree(includeInactive))
                    yield return go;
        }

        /// <summary>
        /// Every active object of the scene, in tree order.
        /// </summary>
        internal static IEnumerable<GameObject> All()
        {
            return Roots.ToList().SelectMany(root => root.Tree(false));
        }

        /// <summary>
        /// Every component of that kind on the active objects of the scene, in tree order.
        /// </summary>
        internal static List<T> AllComponents<T>()
        {
            return All().SelectMany(go => go.Components.OfType<T>()).ToList();
        }

        /// <summary>
        /// Brings the scripts in line with the hierarchy's activity: the whole subtree changes state
        /// first, then its scripts get Awake and OnEnable, or OnDisable.
        /// </summary>
        internal void Refresh()
        {
            var changed = new List<GameObject>();
            Collect(changed);
            foreach (var go in changed)
                foreach (var behaviour in go.Components.OfType<MonoBehaviour>().ToList())
                {
                    if (go.ActiveCache)
                        behaviour.Wake();
                    else
                        behaviour.Sleep();
                }
        }

        private void Collect(List<GameObject> changed)
        {
            var parent = transform.parent;
            var active = _activeSelf && !Destroyed && (parent == null || parent.gameObject.ActiveCache);
            if (active == ActiveCache)
                return;
            ActiveCache = active;
            changed.Add(this);
            foreach (var child in transform.Children)
                child.gameObject.Collect(changed);
        }

        internal void MarkDestroyed()
        {
            Destroyed = true;
            foreach (var component in Components)
                component.Destroyed = true;
            foreach (var child in transform.Children)
                child.gameObject.MarkDestroyed();
        }

        /// <summary>
        /// Clones the hierarchy with its components and their public and serialized fields; a
        /// reference into the cloned hierarchy points at the clone. The clone wakes under its parent.
        /// </summary>
        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields((Component) pair.Key, (Component) pair.Value, map);
            copy.transform.parent = parent;
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, _activeSelf = source._activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.Components.Skip(1))
            {
                var clone = (Component) Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                copy.Components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.Children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.ParentField = copy.transform;
                copy.transform.Children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType) ||
                        !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        continue;
                    field.SetValue(copy, Remap(field.GetValue(source), map));
                }
            }
        }

        /// <summary>
        /// A value that is neither an engine object nor a list, such as a dictionary, is handed
        /// over as the same instance, so the original and the clone share it; Unity does not
        /// serialize dictionaries and leaves the clone the one its field initializer made.
        /// </summary>
        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            var reference = value as Object;
            Object mapped;
            if (reference != null)
                return map.TryGetValue(reference, out mapped) ? mapped : reference;

            var list = value as IList;
            if (list == null)
                return value;
            var array = value as Array;
            var copy = array != null
                           ? Array.CreateInstance(array.GetType().GetElementType(), array.Length)
                           : (IList) Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (array != null)
                    copy[i] = Remap(list[i], map);
                else
                    copy.Add(Remap(list[i], map));
            }
            return copy;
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

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        internal Transform ParentField;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting the parent keeps the local position and scale, and wakes or puts to sleep the
        /// scripts whose activity changes with it.
        /// </summary>
        public Transform parent
        {
            get { return ParentField; }
            // Unity's parent setter keeps the world position and scale and changes the local ones;
            // this stub leaves the local values as they are, so the result differs whenever the
            // new parent is moved or scaled.
            set
            {
                Detach();
                ParentField = value;
                if (value == null)
                    GameObject.Roots.Add(gameObject);
                else
                    value.Children.Add(this);
                gameObject.Refresh();
            }
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        internal void Detach()
        {
            if (ParentField != null)
                ParentField.Children.Remove(this);
            else
                GameObject.Roots.Remove(gameObject);
            ParentField = null;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                var behaviour = this as MonoBehaviour;
                if (behaviour != null && behaviour.Awoken && gameObject.ActiveCache)
                    behaviour.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

        internal bool Awoken;
        internal bool Started;

        internal bool Live
        {
            get { return !Destroyed && enabled && gameObject.ActiveCache; }
        }

        internal void Wake()
        {
            if (Destroyed || !gameObject.ActiveCache)
                return;
            if (!Awoken)
            {
                Awoken = true;
                Call("Awake");
            }
            if (Live)
                Call("OnEnable");
        }

        internal void Sleep()
        {
            if (Awoken && enabled)
                Call("OnDisable");
        }

        /// <summary>
        /// Calls the script's method of that name, whatever its access; a method without parameters
        /// also takes a message that carries a value. An exception is logged and the caller goes on.
        /// </summary>
        internal void Call(string methodName, params object[] args)
        {
            var method = Find(GetType(), methodName, args.Length);
            if (method == null && args.Length > 0)
            {
                method = Find(GetType(), methodName, 0);
                args = new object[0];
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private static MethodInfo Find(Type type, string methodName, int parameters)
        {
            var key = type.FullName + "." + methodName + "/" + parameters;
            MethodInfo method;
            if (Methods.TryGetValue(key, out method))
                return method;
            for (var t = type; method == null && t != null; t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                          .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == parameters);
            return Methods[key] = method;
        }
    }
}
