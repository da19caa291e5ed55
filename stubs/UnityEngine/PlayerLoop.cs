// Stand-in for the engine's player loop (engine not available here): the host's and the tests' handle on the engine.
// It builds scenes through registered builders, calls the lifecycle methods found by reflection, runs coroutines,
// advances Time by 0.02 s a frame, and carries out deferred destroys and level loads at the end of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        const float FrameStep = 0.02f;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly string[] FastNames = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };
        static readonly Action Noop = () => { };

        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, Func<object, bool>> isDoneReaders = new Dictionary<Type, Func<object, bool>>();
        internal static string pendingLevel;
        static bool building;
        static double now;
        static double fixedNow;
        static double real;

        public static Action<string> Log = Console.WriteLine;
        public static string PrefsPath;
        public static string BundleRoot;
        public static int Frame { get; private set; }

        internal static void Write(string line)
        {
            Action<string> log = Log;
            if (log != null)
            {
                log(line);
            }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            // Only the first line of the stack trace is kept, whereas Unity's console shows the
            // whole trace of a logged exception.
            string where = e.StackTrace != null ? " (" + e.StackTrace.Split('\n')[0].Trim() + ")" : "";
            Write("Error: " + e.GetType().Name + ": " + e.Message + where);
        }

        // ---- scenes ----

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static bool HasScene(string name)
        {
            return name != null && scenes.ContainsKey(name);
        }

        // Turns a built object tree into an asset, as a prefab is: out of the scene (not found, not updated, no
        // lifecycle); Object.Instantiate makes live copies of it. It is destroyed with the scene on a level load.
        public static void MakePrefab(GameObject go)
        {
            go.transform.SetParentRaw(null);
            go.prefab = true;
            Refresh(go);
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // Like Application.LoadLevel, but at once: destroys the scene's objects, builds the named scene, then runs
        // Awake/OnEnable on all of its active objects (the builder wires fields first, as a scene file would).
        public static void LoadScene(string name)
        {
            Action build;
            if (name == null || !scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingLevel = null;
            DestroyAll();
            Application.loadedLevelName = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            Write("Loaded scene " + name);
            foreach (Component c in components.ToArray())
            {
                RefreshComponent(c);
            }
        }

        static void DestroyAll()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                // Every root object is destroyed here, so nothing outlives a level load, whereas
                // Unity keeps objects marked with DontDestroyOnLoad.
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            pendingDestroys.RemoveAll(p => p.Key.destroyed);
            routines.RemoveAll(c => c.done || c.owner.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        // ---- the frame ----

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            Frame++;
            Input.BeginFrame();
            real += FrameStep;
            double dt = FrameStep * (double)Time.timeScale;
            now += dt;
            Time.realtimeSinceStartup = (float)real;
            Time.time = (float)now;
            Time.deltaTime = (float)dt;
            StartPass();
            Camera.SendMouseEvents();
            // The number of fixed steps in one frame has no limit here, whereas Unity caps the
            // time they may catch up by Time.maximumDeltaTime.
            while (Time.fixedDeltaTime > 0f && fixedNow + Time.fixedDeltaTime <= now + 1e-6)
            {
                fixedNow += Time.fixedDeltaTime;
                Time.fixedTime = (float)fixedNow;
                Time.deltaTime = Time.fixedDeltaTime;
                Pass(0);
                Physics.Simulate();
            }
            Time.deltaTime = (float)dt;
            Pass(1);
            RunCoroutines();
            Pass(2);
            // The immediate-mode GUI: a left-button press is a click at the mouse position for this frame's OnGUI calls.
            if (Input.GetMouseButtonDown(0)) GUI.ClickAt(Input.mousePosition);
            // OnGUI runs once a frame here, whereas Unity calls it several times a frame, once for
            // each GUI event such as layout, repaint and input.
            Pass(3);
            EndOfFrame();
        }

        static void StartPass()
        {
            for (int i = 0; i < components.Count; i++)
            {
                Component c = components[i];
                if (!c.started && c.enabledState && !c.destroyed)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
        }

        static void Pass(int kind)
        {
            int n = components.Count;
            for (int i = 0; i < n; i++)
            {
                Component c = components[i];
                if (!c.enabledState || c.destroyed)
                {
                    continue;
                }
                if (!c.started)
                {
                    if (kind != 1)
                    {
                        continue;
                    }
                    c.started = true;
                    Call(c, "Start");
                    if (!c.enabledState || c.destroyed)
                    {
                        continue;
                    }
                }
                try
                {
                    Fast(c, kind)();
                }
                catch (Exception e)
                {
                    LogException(e);
                }
            }
        }

        static Action Fast(Component c, int kind)
        {
            if (c.fast == null)
            {
                c.fast = new Action[FastNames.Length];
            }
            Action a = c.fast[kind];
            if (a == null)
            {
                MethodInfo m = FindMethod(c.GetType(), FastNames[kind], 0);
                if (m == null)
                {
                    a = Noop;
                }
                else if (m.ReturnType == typeof(void))
                {
                    a = (Action)Delegate.CreateDelegate(typeof(Action), c, m);
                }
                else
                {
                    a = () => Invoke(c, m, null);
                }
                c.fast[kind] = a;
            }
            return a;
        }

        static void EndOfFrame()
        {
            while (true)
            {
                float t = Time.time + 1e-5f;
                List<KeyValuePair<Object, float>> due = pendingDestroys.FindAll(p => p.Value <= t);
                if (due.Count == 0)
                {
                    break;
                }
                pendingDestroys.RemoveAll(p => p.Value <= t);
                foreach (KeyValuePair<Object, float> p in due)
                {
                    if (!p.Key.destroyed)
                    {
                        DestroyNow(p.Key);
                    }
                }
            }
            if (pendingLevel != null)
            {
                LoadScene(pendingLevel);
            }
            components.RemoveAll(c => c.destroyed);
            PlayerPrefs.Flush();
        }

        public static void Quit()
        {
            foreach (Component c in components.ToArray())
            {
                if (c.awoken && !c.destroyed)
                {
                    Call(c, "OnApplicationQuit");
                }
            }
            PlayerPrefs.Flush();
        }

        // For tests: destroys every object at once and puts Time, Input, Screen, quality, platform and the random
        // numbers (seed 0) back to their start; scene registrations stay; PlayerPrefs are read again on next use.
        public static void Reset()
        {
            building = false;
            pendingLevel = null;
            DestroyAll();
            GameObject.all.Clear();
            components.Clear();
            routines.Clear();
            pendingDestroys.Clear();
            Frame = 0;
            now = fixedNow = real = 0;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            QualitySettings.Reset();
            SystemInfo.Reset();
            Application.platform = RuntimePlatform.WindowsWebPlayer;
            Application.loadedLevelName = "";
            PlayerPrefs.Forget();
            Random.InitState(0);
        }

        // ---- input ----

        public static void SetKey(KeyCode key, bool down)
        {
            Input.Queue(key, down);
        }

        public static void SetMouseButton(int button, bool down)
        {
            Input.Queue(KeyCode.Mouse0 + button, down);
        }

        public static void SetMousePosition(Vector3 p)
        {
            Input.mousePosition = p;
        }

        // dx, dy are the values that the axes "Mouse X"/"Mouse Y" read in the next frame.
        public static void AddMouseDelta(float dx, float dy)
        {
            Input.AddDelta(dx, dy);
        }

        // ---- lifecycle ----

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, parameters), out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[(type, name, parameters)] = found;
            return found;
        }

        static void Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 0);
            if (m != null)
            {
                Invoke(c, m, null);
            }
        }

        static void Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                IEnumerator routine = m.Invoke(c, args) as IEnumerator;
                MonoBehaviour mb = c as MonoBehaviour;
                if (routine != null && mb != null)
                {
                    StartCoroutine(mb, routine, null);
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        internal static void Refresh(GameObject go)
        {
            if (building || go == null)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                RefreshComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        // Brings one component in line with its object's state: Awake once it is live, then OnEnable/OnDisable as it
        // becomes live and enabled or stops being so; an object made inactive loses its coroutines.
        internal static void RefreshComponent(Component c)
        {
            if (building || c.destroyed || c.go == null)
            {
                return;
            }
            bool live = c.go.IsLive;
            if (live && !c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
                if (c.destroyed)
                {
                    return;
                }
                live = c.go.IsLive;
            }
            bool want = live && c.IsEnabled;
            if (want && !c.enabledState)
            {
                c.enabledState = true;
                Call(c, "OnEnable");
            }
            else if (!want && c.enabledState)
            {
                c.enabledState = false;
                Call(c, "OnDisable");
            }
            if (!live)
            {
                StopCoroutines(c, null);
            }
        }

        internal static void QueueDestroy(Object obj, float at)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                foreach (Component k in go.components.ToArray())
                {
                    if (!(k is Transform))
                    {
                        DestroyNow(k);
                    }
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.SetParentRaw(null);
                go.transform.destroyed = true;
                go.destroyed = true;
                GameObject.all.Remove(go);
            }
            else if (c is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            }
            else if (c != null)
            {
                if (c.enabledState)
                {
                    c.enabledState = false;
                    Call(c, "OnDisable");
                }
                if (c.awoken)
                {
                    Call(c, "OnDestroy");
                }
                c.destroyed = true;
                c.go.components.Remove(c);
                StopCoroutines(c, null);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // ---- messages ----

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            if (go != null && go.IsActiveInHierarchy)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed)
                    {
                        continue;
                    }
                    MethodInfo m1 = FindMethod(c.GetType(), name, 1);
                    MethodInfo m0 = FindMethod(c.GetType(), name, 0);
                    if (m1 != null && (value != null || m0 == null))
                    {
                        received = true;
                        Invoke(c, m1, new object[] { Coerce(value, m1.GetParameters()[0].ParameterType) });
                    }
                    else if (m0 != null)
                    {
                        received = true;
                        Invoke(c, m0, null);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        static object Coerce(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (!type.IsInstanceOfType(value) && type.IsPrimitive && value is IConvertible)
            {
                return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            return value;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.destroyed || owner.go == null || !owner.go.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            co.name = name;
            routines.Add(co);
            Advance(co);
            return co;
        }

        // name null: every coroutine of the component; otherwise those started by that name.
        internal static void StopCoroutines(Component owner, string name)
        {
            foreach (Coroutine co in routines)
            {
                if (ReferenceEquals(co.owner, owner) && (name == null || co.name == name))
                {
                    co.done = true;
                }
            }
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more || co.done)
            {
                co.done = true;
                foreach (Coroutine parent in routines.ToArray())
                {
                    if (parent.wait == co && !parent.done)
                    {
                        Advance(parent);
                    }
                }
                return;
            }
            co.wait = co.routine.Current;
            co.waitFrame = Frame;
            WaitForSeconds ws = co.wait as WaitForSeconds;
            if (ws != null)
            {
                co.waitUntil = Time.time + ws.seconds;
            }
        }

        static bool Ready(Coroutine co)
        {
            object w = co.wait;
            if (w is Coroutine)
            {
                return ((Coroutine)w).done;
            }
            if (w is WaitForSeconds)
            {
                return Frame > co.waitFrame && Time.time + 1e-4f >= co.waitUntil;
            }
            if (w is IAsyncWait)
            {
                return !((IAsyncWait)w).keepWaiting;
            }
            Func<object, bool> isDone = w != null ? IsDoneReader(w.GetType()) : null;
            if (isDone != null)
            {
                return isDone(w);
            }
            return Frame > co.waitFrame;
        }

        static Func<object, bool> IsDoneReader(Type type)
        {
            Func<object, bool> f;
            if (isDoneReaders.TryGetValue(type, out f))
            {
                return f;
            }
            BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            PropertyInfo p = type.GetProperty("isDone", all);
            FieldInfo fi = type.GetField("isDone", all);
            if (p != null && p.PropertyType == typeof(bool))
            {
                f = o => (bool)p.GetValue(o);
            }
            else if (fi != null && fi.FieldType == typeof(bool))
            {
                f = o => (bool)fi.GetValue(o);
            }
            isDoneReaders[type] = f;
            return f;
        }

        static void RunCoroutines()
        {
            int n = routines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine co = routines[i];
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.go.IsLive)
                {
                    co.done = true;
                    continue;
                }
                if (Ready(co))
                {
                    Advance(co);
                }
            }
            routines.RemoveAll(c => c.done);
        }
    }
}
