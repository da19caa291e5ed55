// Stand-in for UnityEngine's Object and its attributes (engine not available here): destroyed objects compare equal to
// null, Destroy is deferred to the end of the frame, Instantiate deep-copies an object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        /// <summary>
        /// DontSave is 4 and HideAndDontSave is 13 here, unlike Unity, where DontSave is 52
        /// (DontSaveInEditor, DontSaveInBuild and DontUnloadUnusedAsset together) and
        /// HideAndDontSave is 61; those three separate flags are absent in this stub.
        /// </summary>
        DontSave = 4,
        NotEditable = 8,
        HideAndDontSave = 13
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public class Object
    {
        // Plain assets (not GameObjects or Components), kept only so FindObjectsOfType can list them.
        static readonly List<WeakReference<Object>> assets = new List<WeakReference<Object>>();
        static readonly MethodInfo cloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Dictionary<Type, FieldInfo[]> refFields = new Dictionary<Type, FieldInfo[]>();

        internal bool destroyed;
        string m_Name = "";

        public Object()
        {
            if (!(this is GameObject) && !(this is Component))
            {
                RegisterAsset(this);
            }
        }

        static void RegisterAsset(Object o)
        {
            if (assets.Count > 64 && assets.Count % 64 == 0)
            {
                assets.RemoveAll(w => !w.TryGetTarget(out Object t) || t.destroyed);
            }
            assets.Add(new WeakReference<Object>(o));
        }

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null ? (c.gameObject != null ? c.gameObject.name : "") : m_Name;
            }
            set
            {
                Component c = this as Component;
                if (c != null)
                {
                    if (c.gameObject != null)
                    {
                        c.gameObject.name = value;
                    }
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        public HideFlags hideFlags { get; set; }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                PlayerLoop.QueueDestroy(obj, Time.time + Math.Max(0f, t));
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                PlayerLoop.DestroyNow(obj);
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            if (typeof(Component).IsAssignableFrom(type))
            {
                foreach (GameObject go in GameObject.all.ToArray())
                {
                    if (!go.IsLive)
                    {
                        continue;
                    }
                    foreach (Component c in go.components)
                    {
                        if (!c.destroyed && type.IsInstanceOfType(c))
                        {
                            found.Add(c);
                        }
                    }
                }
            }
            else if (type == typeof(GameObject))
            {
                found.AddRange(GameObject.all.FindAll(g => g.IsLive));
            }
            else
            {
                foreach (WeakReference<Object> w in assets)
                {
                    if (w.TryGetTarget(out Object o) && !o.destroyed && type.IsInstanceOfType(o))
                    {
                        found.Add(o);
                    }
                }
            }
            Array typed = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                typed.SetValue(found[i], i);
            }
            return (Object[])typed;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcRoot == null)
            {
                // A plain asset gets a shallow member copy, so its lists, arrays and other
                // reference fields still point at the original's objects, unlike Unity, which
                // copies an asset's serialized lists into the clone.
                Object copy = (Object)cloneMethod.Invoke(original, null);
                copy.m_Name = original.m_Name + "(Clone)";
                RegisterAsset(copy);
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> cloned = new List<Component>();
            GameObject root = CloneTree(srcRoot, null, map, cloned);
            root.name = srcRoot.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (Component c in cloned)
            {
                RemapFields(c, map);
            }
            foreach (Component c in cloned)
            {
                try
                {
                    c.OnCloned();
                }
                catch (Exception e)
                {
                    PlayerLoop.LogException(e);
                }
            }
            PlayerLoop.Refresh(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> cloned)
        {
            GameObject go = new GameObject(src.name);
            go.activeSelf = src.activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            map[src] = go;
            Transform t = go.transform;
            Transform st = src.transform;
            map[st] = t;
            if (parent != null)
            {
                t.SetParentRaw(parent);
            }
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                // Every field is copied as it stands, private and non-serialized ones included,
                // and only reference fields are then remapped or deep-copied; Unity copies only
                // serialized fields and leaves the rest at their defaults.
                Component copy = (Component)cloneMethod.Invoke(c, null);
                copy.ResetEngineState();
                copy.destroyed = false;
                go.Attach(copy);
                map[c] = copy;
                cloned.Add(copy);
            }
            foreach (Transform child in st.children.ToArray())
            {
                CloneTree(child.gameObject, t, map, cloned);
            }
            return go;
        }

        static FieldInfo[] RefFields(Type type)
        {
            FieldInfo[] fields;
            if (refFields.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.FieldType.IsValueType && f.FieldType != typeof(string) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            fields = list.ToArray();
            refFields[type] = fields;
            return fields;
        }

        static void RemapFields(object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in RefFields(target.GetType()))
            {
                object v = f.GetValue(target);
                if (v != null)
                {
                    object m = Remap(v, map);
                    if (!ReferenceEquals(m, v))
                    {
                        f.SetValue(target, m);
                    }
                }
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null)
            {
                return null;
            }
            object mapped;
            if (map.TryGetValue(v, out mapped))
            {
                return mapped;
            }
            if (v is Object)
            {
                return v;
            }
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array b = (Array)a.Clone();
                map[v] = b;
                Type e = t.GetElementType();
                if (a.Rank == 1 && !e.IsValueType && e != typeof(string))
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        b.SetValue(Remap(a.GetValue(i), map), i);
                    }
                }
                return b;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList a = (IList)v;
                IList b = (IList)Activator.CreateInstance(t, a.Count);
                map[v] = b;
                foreach (object x in a)
                {
                    b.Add(Remap(x, map));
                }
                return b;
            }
            if (IsSerializableClass(t))
            {
                object copy = cloneMethod.Invoke(v, null);
                map[v] = copy;
                RemapFields(copy, map);
                return copy;
            }
            return v;
        }

        internal static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(Object).IsAssignableFrom(t);
        }
    }
}
