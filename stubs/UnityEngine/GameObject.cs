// Stand-in for UnityEngine's GameObject (engine not available here): components, tag, layer, Unity 3 style `active`,
// lookups by name and tag over the live objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        static readonly Dictionary<Type, FieldInfo[]> defaultFields = new Dictionary<Type, FieldInfo[]>();

        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool prefab;
        readonly Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            m_Transform = new Transform();
            Attach(m_Transform);
        }

        /// <summary>
        /// Any string is accepted here. Unity throws a UnityException when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here. Unity takes only layers 0 to 31 and logs an error for any other
        /// value.
        /// </summary>
        public int layer { get; set; }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        // Unity 3: reads and sets this object's own flag; a child of an inactive parent still does nothing.
        public bool active
        {
            get
            {
                return activeSelf;
            }
            set
            {
                if (activeSelf != value)
                {
                    activeSelf = value;
                    PlayerLoop.Refresh(this);
                }
            }
        }

        internal bool IsActiveInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelf)
                    {
                        return false;
                    }
                }
                return !destroyed;
            }
        }

        // Active in the hierarchy and part of the scene (not a prefab held by the host).
        internal bool IsLive { get { return IsActiveInHierarchy && !m_Transform.root.gameObject.prefab; } }

        public void SetActiveRecursively(bool state)
        {
            SetFlags(this, state);
            PlayerLoop.Refresh(this);
        }

        static void SetFlags(GameObject go, bool state)
        {
            go.activeSelf = state;
            foreach (Transform child in go.m_Transform.children)
            {
                SetFlags(child.gameObject, state);
            }
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (!(c is Transform))
            {
                PlayerLoop.components.Add(c);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
            {
                return m_Transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.type != null && !req.type.IsAbstract && GetComponent(req.type) == null)
                {
                    AddComponent(req.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            FillDefaults(c, 0);
            Attach(c);
            PlayerLoop.RefreshComponent(c);
            return c;
        }

        // As for a component placed in a scene: unset public strings read "", arrays and lists are empty, and
        // serializable class fields hold an instance.
        static void FillDefaults(object target, int depth)
        {
            Type type = target.GetType();
            FieldInfo[] fields;
            if (!defaultFields.TryGetValue(type, out fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    Type t = f.FieldType;
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (t == typeof(string) || t.IsArray
                        || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || IsSerializableClass(t)))
                    {
                        list.Add(f);
                    }
                }
                fields = list.ToArray();
                defaultFields[type] = fields;
            }
            foreach (FieldInfo f in fields)
            {
                if (f.GetValue(target) != null)
                {
                    continue;
                }
                Type t = f.FieldType;
                object v = null;
                if (t == typeof(string))
                {
                    v = "";
                }
                else if (t.IsArray)
                {
                    v = Array.CreateInstance(t.GetElementType(), new int[t.GetArrayRank()]);
                }
                else if (depth < 7 && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    v = Activator.CreateInstance(t);
                    if (!t.IsGenericType)
                    {
                        FillDefaults(v, depth + 1);
                    }
                }
                f.SetValue(target, v);
            }
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                for (Type t = c.GetType(); t != null && !c.destroyed; t = t.BaseType)
                {
                    if (t.Name == type)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        // Skips inactive objects (and everything under them), as the engine does by default.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (IsActiveInHierarchy)
            {
                Collect(this, found);
            }
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeSelf)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (!c.destroyed && c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.m_Transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        public void SendMessage(string methodName)
        {
            PlayerLoop.SendMessage(this, methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            PlayerLoop.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            PlayerLoop.SendMessage(this, methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            PlayerLoop.SendMessage(this, methodName, null, options);
        }

        public static GameObject Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            bool fromRoot = name.StartsWith("/");
            string path = fromRoot ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in all.ToArray())
            {
                if (go.name != first || !go.IsLive || (fromRoot && go.m_Transform.parent != null))
                {
                    continue;
                }
                if (slash < 0)
                {
                    return go;
                }
                Transform t = go.m_Transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.IsLive)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws a
            // UnityException.
            return all.Find(g => g.tag == tag && g.IsLive);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, whereas Unity throws a
            // UnityException.
            return all.FindAll(g => g.tag == tag && g.IsLive).ToArray();
        }
    }
}
