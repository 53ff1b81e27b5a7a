// Stand-in for Unity's Input: keys, buttons, axes, mouse, touches and acceleration that the driver sets; Down/Up are edges against the previous frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeysBefore = new HashSet<KeyCode>();
        static readonly HashSet<string> s_Buttons = new HashSet<string>();
        static readonly HashSet<string> s_ButtonsBefore = new HashSet<string>();
        static readonly HashSet<int> s_Mouse = new HashSet<int>();
        static readonly HashSet<int> s_MouseBefore = new HashSet<int>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Touch[] s_Touches = new Touch[0];
        static Vector3 s_MousePosition;
        // A device held still, upright in landscape: it reads 1 g of gravity along -x.
        static readonly Vector3 HeldStill = new Vector3(-1f, 0f, 0f);
        static Vector3 s_Acceleration = HeldStill;

        // ---- driver (stand-in only): the state holds until set again.

        public static void SetKey(KeyCode key, bool down) { if (down) s_Keys.Add(key); else s_Keys.Remove(key); }

        public static void SetButton(string buttonName, bool down) { if (down) s_Buttons.Add(buttonName); else s_Buttons.Remove(buttonName); }

        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        public static void SetMouseButton(int button, bool down) { if (down) s_Mouse.Add(button); else s_Mouse.Remove(button); }

        public static void SetMousePosition(Vector3 position) { s_MousePosition = position; }

        public static void SetAcceleration(Vector3 acceleration) { s_Acceleration = acceleration; }

        public static void SetTouches(params Touch[] touches) { s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

        internal static void EndFrame()
        {
            Copy(s_Keys, s_KeysBefore);
            Copy(s_Buttons, s_ButtonsBefore);
            Copy(s_Mouse, s_MouseBefore);
        }

        static void Copy<T>(HashSet<T> from, HashSet<T> to)
        {
            to.Clear();
            to.UnionWith(from);
        }

        internal static void ResetState()
        {
            s_Keys.Clear(); s_KeysBefore.Clear();
            s_Buttons.Clear(); s_ButtonsBefore.Clear();
            s_Mouse.Clear(); s_MouseBefore.Clear();
            s_Axes.Clear();
            s_Touches = new Touch[0];
            s_MousePosition = Vector3.zero;
            s_Acceleration = HeldStill;
        }

        // ---- engine API

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_KeysBefore.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !s_Keys.Contains(key) && s_KeysBefore.Contains(key); }

        /// <summary>
        /// A button name that was never set gives false in this stub, whereas Unity throws an
        /// ArgumentException for a button that is not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) { return s_Buttons.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return s_Buttons.Contains(buttonName) && !s_ButtonsBefore.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return !s_Buttons.Contains(buttonName) && s_ButtonsBefore.Contains(buttonName); }

        public static float GetAxis(string axisName)
        {
            float v;
            // The value comes back exactly as the driver set it, and an axis that was never set
            // gives 0, whereas Unity smooths keyboard axes over time and throws an
            // ArgumentException for an axis that is not set up in the Input Manager.
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static bool GetMouseButton(int button) { return s_Mouse.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return s_Mouse.Contains(button) && !s_MouseBefore.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return !s_Mouse.Contains(button) && s_MouseBefore.Contains(button); }

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        // Gravity of a device held still, unless the driver sets it.
        public static Vector3 acceleration { get { return s_Acceleration; } }

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

        public static int touchCount { get { return s_Touches.Length; } }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }
}
