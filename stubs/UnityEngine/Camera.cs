// Stand-in for UnityEngine's Camera (engine not available here): a perspective or orthographic projection of its
// transform onto the screen (origin bottom-left, z = distance along forward); nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderingPath
    {
        Forward = 1,
        DeferredLighting = 2
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        float mAspect = -1f;

        public Camera()
        {
            all.Add(this);
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            all.Add(this);
        }

        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                return all.Find(c => c.enabled && c.gameObject.IsLive && c.gameObject.tag == "MainCamera");
            }
        }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;
        /// <summary>
        /// A field settable only inside this assembly; Unity's nearClipPlane is a public property
        /// with the same 0.3 default.
        /// </summary>
        internal float nearClipPlane = 0.3f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderingPath renderingPath { get; set; } = RenderingPath.Forward;

        public float aspect
        {
            get { return mAspect > 0f ? mAspect : (float)pixelWidth / Math.Max(pixelHeight, 1); }
            set { mAspect = value; }
        }

        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

        // Half the view's width and height at distance 1 (perspective) or in world units (orthographic).
        float HalfHeight { get { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        // A screen point as (x, y) in -1..1 across the camera's pixel rect.
        Vector2 Normalized(Vector3 p)
        {
            return new Vector2((p.x - rect.xMin * Screen.width) / Math.Max(pixelWidth, 1) * 2f - 1f,
                               (p.y - rect.yMin * Screen.height) / Math.Max(pixelHeight, 1) * 2f - 1f);
        }

        Vector3 ToWorld(float x, float y, float z)
        {
            Transform t = transform;
            return t.position + t.rotation * new Vector3(x, y, z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 n = Normalized(position);
            float h = HalfHeight, scale = orthographic ? 1f : position.z;
            return ToWorld(n.x * h * aspect * scale, n.y * h * scale, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 n = Normalized(position);
            float h = HalfHeight;
            if (orthographic)
                return new Ray(ToWorld(n.x * h * aspect, n.y * h, nearClipPlane), transform.rotation * Vector3.forward);
            Vector3 local = new Vector3(n.x * h * aspect, n.y * h, 1f);
            return new Ray(ToWorld(local.x * nearClipPlane, local.y * nearClipPlane, nearClipPlane), transform.rotation * local);
        }

        static GameObject mouseOver, mouseDown;

        // The engine's mouse messages to colliders: the object under the pointer (through the last-made camera that hits
        // one) gets OnMouseEnter/Over/Exit, and with the left button OnMouseDown, OnMouseUp and OnMouseUpAsButton.
        internal static void SendMouseEvents()
        {
            all.RemoveAll(c => c == null);
            GameObject hit = null;
            RaycastHit info;
            for (int i = all.Count - 1; i >= 0 && hit == null; i--)
            {
                Camera c = all[i];
                if (c.enabled && c.gameObject.IsLive && Physics.Raycast(c.ScreenPointToRay(Input.mousePosition), out info, c.farClipPlane))
                    hit = info.collider.gameObject;
            }
            if (hit != mouseOver)
            {
                Send(mouseOver, "OnMouseExit");
                Send(hit, "OnMouseEnter");
                mouseOver = hit;
            }
            Send(hit, "OnMouseOver");
            if (Input.GetMouseButtonDown(0))
            {
                mouseDown = hit;
                Send(hit, "OnMouseDown");
            }
            // No OnMouseDrag is sent while the button stays down, unlike Unity, which sends it
            // each frame after OnMouseDown.
            if (Input.GetMouseButtonUp(0))
            {
                Send(mouseDown, "OnMouseUp");
                if (mouseDown == hit) Send(hit, "OnMouseUpAsButton");
                mouseDown = null;
            }
        }

        static void Send(GameObject go, string message)
        {
            if (go != null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = transform.InverseTransformDirection(position - transform.position);
            float h = HalfHeight, scale = orthographic ? 1f : l.z;
            float nx = l.x / (h * aspect * scale), ny = l.y / (h * scale);
            return new Vector3(rect.xMin * Screen.width + (nx + 1f) * 0.5f * pixelWidth,
                               rect.yMin * Screen.height + (ny + 1f) * 0.5f * pixelHeight, l.z);
        }
    }
}
