// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// RectTransform and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        /// <summary>A component's name is its object's.</summary>
        public string name
        {
            get => this is Component c ? c.gameObject.name : objectName;
            set
            {
                if (this is Component c)
                    c.gameObject.name = value;
                else
                    objectName = value;
            }
        }

        internal virtual bool Dead => destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// Destroying a component does nothing in this stub, because only a GameObject is queued
        /// for removal; Unity removes the component at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj as GameObject);

        /// <summary>
        /// A component passed here throws an InvalidCastException in this stub, whereas Unity
        /// removes the component at once.
        /// </summary>
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow((GameObject)obj);

        public static void DontDestroyOnLoad(Object obj) =>
            (obj as GameObject ?? ((Component)obj).gameObject).Root().kept = true;

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Active().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray<Object>();

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        /// <summary>
        /// Copies a GameObject tree with its components' public fields; references into the copied
        /// tree, listeners included, point at the copies.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The position and rotation arguments are ignored, and transform values and non-public
            // fields of game scripts are not copied. Unity places the copy at the given position
            // and rotation and copies the transform and every serialized field, [SerializeField]
            // private ones included.
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Engine.loading++;
            GameObject copy;
            try
            {
                copy = Copy((GameObject)original, map);
                copy.name = original.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is MonoBehaviour).ToList())
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            finally { Engine.loading--; }
            Engine.Refresh(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || t.Assembly == typeof(Object).Assembly) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(copy, MapValue(f.GetValue(source), map));
                }
            }
        }

        internal static object MapValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Events.UnityEvent e:
                    return e.Copy(map);
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                        arr.SetValue(MapValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when value.GetType().IsGenericType:
                    IList list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object x in l)
                        list.Add(MapValue(x, map));
                    return list;
                default:
                    return value;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live, kept, isPrefab;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, whereas Unity gives a new GameObject
            // a plain Transform.
            AddComponent<RectTransform>();
            Engine.all.Add(this);
            Engine.Refresh(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        internal Transform parent => transform.parent;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        internal GameObject Root() => parent == null ? this : parent.gameObject.Root();

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>New components' public List, array and [Serializable] class fields start non-null.</summary>
        internal Component AddComponent(Type type)
        {
            if (components.Count > 0 && typeof(Transform).IsAssignableFrom(type))
                return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            for (Type t = type; t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.GetValue(c) != null || typeof(Object).IsAssignableFrom(ft) || typeof(Delegate).IsAssignableFrom(ft) || ft == typeof(string))
                        continue;
                    if (ft.IsArray)
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false))
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
            components.Add(c);
            if (live)
            {
                c.awoken = true;
                Engine.Send(c, "Awake");
                Engine.Send(c, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>This object's components whatever its state, then those of active descendants.</summary>
        public T[] GetComponentsInChildren<T>() => Found().SelectMany(g => g.components.OfType<T>()).ToArray();

        IEnumerable<GameObject> Found() =>
            new[] { this }.Concat(transform.children.Where(c => c.gameObject.active).SelectMany(c => c.gameObject.Found()));

        public T GetComponentInParent<T>() =>
            GetComponent<T>() is T t && t != null ? t : parent == null ? default : parent.gameObject.GetComponentInParent<T>();

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty result in this stub, unlike Unity, which throws
        /// a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;

        internal override bool Dead => gameObject is null || gameObject.destroyed;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        /// <summary>What the text screen shows of this component after its object's name.</summary>
        internal virtual string Describe() => "";
    }

    /// <summary>
    /// This Behaviour has no enabled property, so a single script can't be switched off; in Unity,
    /// clearing enabled stops its Update and sends OnDisable.
    /// </summary>
    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke() => Engine.CancelInvoke(this, null);

        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            // The worldPositionStays argument is ignored, so local values are kept as they are;
            // Unity, when it is true, changes the local position, rotation and scale so the world
            // pose stays the same.
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            Engine.Refresh(gameObject);
        }

        /// <summary>Enumerates a snapshot, so children may be moved away while iterating.</summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
