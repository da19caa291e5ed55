// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour and coroutine types (engine not available here): the
// player loop (PlayerLoop.cs) finds and calls their lifecycle methods by reflection and runs their coroutines.
// A coroutine that yields an object implementing the internal IAsyncWait resumes once keepWaiting is false; any other
// yielded object with a bool `isDone` property or field (WWW) is waited on until isDone is true.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    internal interface IAsyncWait
    {
        bool keepWaiting { get; }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool started;
        internal bool enabledState;
        internal Action[] fast;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go != null ? go.transform : null; } }
        /// <summary>
        /// Only a getter here. Unity's Component.tag can also be set, which sets the tag of its
        /// GameObject.
        /// </summary>
        public string tag { get { return go.tag; } }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            PlayerLoop.SendMessage(go, methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            PlayerLoop.SendMessage(go, methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            PlayerLoop.SendMessage(go, methodName, value, options);
        }

        // Called on each component copy made by Instantiate, after its references were pointed into the copied tree.
        internal virtual void OnCloned()
        {
        }

        internal virtual bool IsEnabled { get { return true; } }

        internal void ResetEngineState()
        {
            go = null;
            awoken = false;
            started = false;
            enabledState = false;
            fast = null;
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    PlayerLoop.RefreshComponent(this);
                }
            }
        }

        internal override bool IsEnabled { get { return m_Enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName, 0);
            IEnumerator routine = m != null ? m.Invoke(this, null) as IEnumerator : null;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            PlayerLoop.StopCoroutines(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        internal object wait;
        internal int waitFrame;
        internal float waitUntil;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
