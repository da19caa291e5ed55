// Stand-in for UnityEngine's rendering side (engine not available here): renderers, materials, shaders, textures,
// meshes, lights, particles, terrain, immediate-mode GUI and gizmos hold their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        Shader(string name)
        {
            this.name = name;
        }

        public bool isSupported { get; set; } = true;

        // Every shader name is known here: the same Shader for the same name.
        public static Shader Find(string name)
        {
            Shader s;
            // Unity's Shader.Find gives null for a name it cannot find; this stub never returns
            // null and makes a new shader instead.
            if (!shaders.TryGetValue(name, out s) || s == null)
                shaders[name] = s = new Shader(name);
            return s;
        }
    }

    public class Texture : Object
    {
        internal Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height)
        {
        }
    }

    public class Material : Object
    {
        static readonly string[] properties = { "_Color", "_MainTex" };
        internal Renderer owner;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
        }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public bool HasProperty(string propertyName)
        {
            // Only "_Color" and "_MainTex" count as properties here, whatever the shader is; in
            // Unity the answer depends on the properties the material's shader declares.
            return Array.IndexOf(properties, propertyName) >= 0;
        }
    }

    public class Mesh : Object
    {
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool on = true;

        public bool enabled { get { return on; } set { on = value; } }

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { mats = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = (Material[])value.Clone(); }
        }

        // Reading gives this renderer its own copy of each material (made once), as in the engine.
        public Material material
        {
            get { return mats.Length > 0 ? Own(0) : null; }
            set
            {
                if (mats.Length == 0) mats = new Material[1];
                mats[0] = value;
            }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < mats.Length; i++) Own(i);
                return (Material[])mats.Clone();
            }
        }

        Material Own(int i)
        {
            if (mats[i] != null && mats[i].owner != this)
                mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)", owner = this };
            return mats[i];
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            mats = (Material[])mats.Clone();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    // Emits emissionRate particles a second while emission is on (the first at once); each lives a second.
    public class ParticleSystem : Component
    {
        /// <summary>
        /// Every particle lives exactly one second here; in Unity a particle's lifetime comes from
        /// the system's start lifetime setting.
        /// </summary>
        const float Lifetime = 1f;
        List<float> births = new List<float>();
        bool emitting = true;
        float rate = 10f, owed = 1f, simulated = -1f;

        public bool enableEmission
        {
            get { return emitting; }
            set
            {
                Simulate();
                if (value && !emitting) owed = 1f;
                emitting = value;
            }
        }

        public float emissionRate
        {
            get { return rate; }
            set { Simulate(); rate = value; }
        }

        public int particleCount { get { Simulate(); return births.Count; } }

        internal override void OnCloned()
        {
            base.OnCloned();
            births = new List<float>();
            owed = 1f;
            simulated = -1f;
        }

        void Update()
        {
            Simulate();
        }

        void Simulate()
        {
            float now = Time.time;
            float dt = simulated < 0f ? 0f : now - simulated;
            simulated = now;
            if (emitting && rate > 0f)
            {
                owed += rate * dt;
                for (; owed >= 1f; owed -= 1f) births.Add(now);
            }
            births.RemoveAll(b => now - b > Lifetime);
        }
    }

    public class Terrain : MonoBehaviour
    {
        public float heightmapPixelError { get; set; } = 5f;
        public float treeDistance { get; set; } = 5000f;

        public static Terrain activeTerrain
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Terrain)))
                {
                    var t = (Terrain)o;
                    if (t.enabled) return t;
                }
                return null;
            }
        }
    }

    public class GUI
    {
        static Vector2 click;
        static int clickFrame = -1;
        static readonly List<KeyValuePair<Rect, string>> drawn = new List<KeyValuePair<Rect, string>>();
        static int drawnFrame = -1;

        // The buttons drawn in this frame's OnGUI pass (rectangles from the top left), for the host to list.
        public static List<KeyValuePair<Rect, string>> Buttons()
        {
            return drawnFrame == PlayerLoop.Frame ? drawn : new List<KeyValuePair<Rect, string>>();
        }

        // The host queues a click at a screen point (origin bottom-left, as Input.mousePosition) for the coming OnGUI pass.
        public static void ClickAt(Vector2 screenPoint)
        {
            click = new Vector2(screenPoint.x, Screen.height - screenPoint.y);
            clickFrame = PlayerLoop.Frame;
        }

        // True for the first button drawn around a queued click, in the frame it was queued or the next.
        public static bool Button(Rect position, string text)
        {
            if (drawnFrame != PlayerLoop.Frame) drawn.Clear();
            drawnFrame = PlayerLoop.Frame;
            drawn.Add(new KeyValuePair<Rect, string>(position, text));
            if (clickFrame < 0 || PlayerLoop.Frame > clickFrame + 1) return false;
            if (click.x < position.xMin || click.x >= position.xMax || click.y < position.yMin || click.y >= position.yMax)
                return false;
            clickFrame = -1;
            return true;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    public class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        public string text { get; private set; }
    }
}
