// Stand-in for UnityEngine's Input and KeyCode (engine not available here): the host and the tests set the state
// through PlayerLoop.SetKey/SetMouseButton/SetMousePosition/AddMouseDelta; a change shows in the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> queued = new List<KeyValuePair<KeyCode, bool>>();
        static float pendingX;
        static float pendingY;
        static float mouseX;
        static float mouseY;

        public static Vector3 mousePosition { get; internal set; }

        internal static void Queue(KeyCode key, bool pressed)
        {
            queued.Add(new KeyValuePair<KeyCode, bool>(key, pressed));
        }

        internal static void AddDelta(float dx, float dy)
        {
            pendingX += dx;
            pendingY += dy;
        }

        // At the start of a frame: applies the queued changes, one per key per frame, so that a press and a release
        // given between two frames are each seen in a frame of their own.
        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            HashSet<KeyCode> touched = new HashSet<KeyCode>();
            List<KeyValuePair<KeyCode, bool>> later = new List<KeyValuePair<KeyCode, bool>>();
            foreach (KeyValuePair<KeyCode, bool> e in queued)
            {
                if (touched.Contains(e.Key))
                {
                    later.Add(e);
                    continue;
                }
                if (e.Value && held.Add(e.Key))
                {
                    down.Add(e.Key);
                    touched.Add(e.Key);
                }
                else if (!e.Value && held.Remove(e.Key))
                {
                    up.Add(e.Key);
                    touched.Add(e.Key);
                }
            }
            queued.Clear();
            queued.AddRange(later);
            mouseX = pendingX;
            mouseY = pendingY;
            pendingX = 0f;
            pendingY = 0f;
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            queued.Clear();
            pendingX = pendingY = mouseX = mouseY = 0f;
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        /// <summary>
        /// Internal here, so only this assembly can call it. Unity's Input.GetMouseButton is
        /// public.
        /// </summary>
        internal static bool GetMouseButton(int button)
        {
            return held.Contains(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down.Contains(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up.Contains(KeyCode.Mouse0 + button);
        }

        static KeyCode ButtonKey(string buttonName)
        {
            switch (buttonName)
            {
                // Only these four names are known, fixed in code, where Unity reads buttons from
                // the project's input settings.
                case "Fire1": return KeyCode.Mouse0;
                case "Fire2": return KeyCode.Mouse1;
                case "Fire3": return KeyCode.Mouse2;
                case "Jump": return KeyCode.Space;
            }
            // An unknown name logs an error and looks up KeyCode.None here, where Unity throws an
            // ArgumentException instead.
            Debug.LogError("Input Button " + buttonName + " is not setup.");
            return KeyCode.None;
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(ButtonKey(buttonName));
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(ButtonKey(buttonName));
        }

        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Math.Sign(Pair(KeyCode.D, KeyCode.A) + Pair(KeyCode.RightArrow, KeyCode.LeftArrow));
                case "Vertical": return Math.Sign(Pair(KeyCode.W, KeyCode.S) + Pair(KeyCode.UpArrow, KeyCode.DownArrow));
                case "Mouse X": return mouseX;
                case "Mouse Y": return mouseY;
            }
            // An unknown axis logs an error and reads 0 here, where Unity throws an
            // ArgumentException.
            Debug.LogError("Input Axis " + axisName + " is not setup.");
            return 0f;
        }

        // Key axes are not smoothed here: GetAxis reads as GetAxisRaw.
        public static float GetAxis(string axisName)
        {
            return GetAxisRaw(axisName);
        }

        static float Pair(KeyCode positive, KeyCode negative)
        {
            return (held.Contains(positive) ? 1f : 0f) - (held.Contains(negative) ? 1f : 0f);
        }
    }
}
