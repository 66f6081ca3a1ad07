// Stand-in for Unity's UnityEngine.Input, Touch and related enums (host engine API): plain state, nothing is simulated. Own code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }

    public enum DeviceOrientation
    {
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    public struct Touch
    {
        private int m_FingerId;
        private Vector2 m_Position;
        private Vector2 m_PositionDelta;
        private TouchPhase m_Phase;
        private float m_Pressure;

        public int fingerId
        {
            get { return m_FingerId; }
            set { m_FingerId = value; }
        }

        public Vector2 position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public Vector2 deltaPosition
        {
            get { return m_PositionDelta; }
            set { m_PositionDelta = value; }
        }

        public TouchPhase phase
        {
            get { return m_Phase; }
            set { m_Phase = value; }
        }

        public float pressure
        {
            get { return m_Pressure; }
            set { m_Pressure = value; }
        }
    }

    public enum LocationServiceStatus
    {
        Stopped = 0,
        Running = 2,
        Failed = 3
    }

    public struct LocationInfo
    {
        public float latitude { get; set; }
        public float longitude { get; set; }
        public float altitude { get; set; }
        public float horizontalAccuracy { get; set; }
    }

    /// <summary>No GPS: Start makes the service Running with lastData as set by the host or a test.</summary>
    public class LocationService
    {
        internal bool isEnabledByUser { get; set; } = true;

        public LocationServiceStatus status { get; private set; }

        public LocationInfo lastData { get; set; }

        public void Start()
        {
            status = isEnabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
        }

        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            Start();
        }
    }

    /// <summary>
    /// Input state set by the host or a test: SetKey, SetMouse/SetMousePosition, SetTouches, SetAxis, SetButton,
    /// SetMouseScrollDelta, SetInputString and the settable properties. "Down" and "Up" edges, the mouse axes,
    /// the scroll delta and inputString hold for the frame (Time.frameCount) they were set in; held keys,
    /// touches and other axes stay until changed.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static readonly Dictionary<string, float> s_FrameAxes = new Dictionary<string, float>();
        private static readonly HashSet<string> s_ButtonsHeld = new HashSet<string>();
        private static readonly HashSet<string> s_ButtonsDown = new HashSet<string>();
        private static readonly HashSet<string> s_ButtonsUp = new HashSet<string>();
        private static readonly string[] s_DefaultAxes = { "Horizontal", "Vertical", "Fire1", "Fire2", "Fire3", "Jump", "Mouse X", "Mouse Y", "Mouse ScrollWheel", "Submit", "Cancel" };
        private static Touch[] s_Touches = new Touch[0];
        private static Vector2 s_ScrollDelta;
        private static string s_InputString = string.Empty;
        private static int s_Frame = -1;

        public static Vector3 mousePosition { get; set; }

        public static LocationService location { get; } = new LocationService();

        public static bool touchPressureSupported { get; set; }

        public static DeviceOrientation deviceOrientation { get; set; }

        // Edges and per-frame values belong to the frame they were set in.
        private static void Sync()
        {
            int frame = Time.frameCount;
            if (frame == s_Frame)
            {
                return;
            }
            s_Frame = frame;
            s_Down.Clear();
            s_Up.Clear();
            s_ButtonsDown.Clear();
            s_ButtonsUp.Clear();
            s_FrameAxes.Clear();
            s_ScrollDelta = Vector2.zero;
            s_InputString = string.Empty;
        }

        // ---- feeding ----

        /// <summary>Presses (down = true) or releases a key; a change makes a Down or Up edge for this frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            Sync();
            if (down)
            {
                if (s_Held.Add(key))
                {
                    s_Down.Add(key);
                }
            }
            else if (s_Held.Remove(key))
            {
                s_Up.Add(key);
            }
        }

        /// <summary>Moves the mouse to pos and presses or releases the button (0 left, 1 right, 2 middle).</summary>
        public static void SetMouse(Vector3 pos, int button, bool down)
        {
            mousePosition = pos;
            SetKey(MouseKey(button), down);
        }

        /// <summary>The touches of this frame (touchCount is their number); they stay until set again.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }

        /// <summary>Sets an axis value. "Mouse X", "Mouse Y" and "Mouse ScrollWheel" hold for this frame only.</summary>
        public static void SetAxis(string axisName, float value)
        {
            Sync();
            if (axisName == "Mouse X" || axisName == "Mouse Y" || axisName == "Mouse ScrollWheel")
            {
                s_FrameAxes[axisName] = value;
            }
            else
            {
                s_Axes[axisName] = value;
            }
        }

        /// <summary>Releases everything and clears touches, axes and edges.</summary>
        public static void ResetInputAxes()
        {
            Sync();
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_ButtonsHeld.Clear();
            s_ButtonsDown.Clear();
            s_ButtonsUp.Clear();
            s_Axes.Clear();
            s_FrameAxes.Clear();
            s_Touches = new Touch[0];
            s_ScrollDelta = Vector2.zero;
            s_InputString = string.Empty;
        }

        // ---- touches ----

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])s_Touches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return s_Touches[index];
        }

        // ---- keys ----

        public static bool GetKey(KeyCode key)
        {
            Sync();
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            Sync();
            return s_Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            Sync();
            return s_Up.Contains(key);
        }

        // ---- mouse ----

        private static KeyCode MouseKey(int button)
        {
            if (button < 0 || button > 6)
            {
                throw new ArgumentException("Mouse buttons are numbered 0 to 6.");
            }
            return KeyCode.Mouse0 + button;
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(MouseKey(button));
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(MouseKey(button));
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(MouseKey(button));
        }

        // ---- axes and buttons ----

        private static bool IsDefaultAxis(string name)
        {
            return Array.IndexOf(s_DefaultAxes, name) >= 0;
        }

        private static float KeyAxis(KeyCode plus, KeyCode altPlus, KeyCode minus, KeyCode altMinus)
        {
            float v = 0f;
            if (s_Held.Contains(plus) || s_Held.Contains(altPlus))
            {
                v += 1f;
            }
            if (s_Held.Contains(minus) || s_Held.Contains(altMinus))
            {
                v -= 1f;
            }
            return v;
        }

        /// <summary>
        /// A value set with SetAxis, else for the default axes: Horizontal/Vertical from the arrow and WASD keys,
        /// Mouse ScrollWheel from the scroll delta, the buttons from their keys, the others 0.
        /// An axis that is neither set nor a default one throws, as in Unity.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return GetAxisRaw(axisName);
        }

        internal static float GetAxisRaw(string axisName)
        {
            Sync();
            float v;
            if (s_FrameAxes.TryGetValue(axisName, out v) || s_Axes.TryGetValue(axisName, out v))
            {
                return v;
            }
            switch (axisName)
            {
                case "Horizontal":
                    return KeyAxis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
                case "Vertical":
                    return KeyAxis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
                case "Mouse ScrollWheel":
                    return s_ScrollDelta.y * 0.1f;
            }
            if (IsDefaultAxis(axisName))
            {
                return GetButton(axisName) ? 1f : 0f;
            }
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        private static bool ButtonKeys(string buttonName, HashSet<KeyCode> keys)
        {
            switch (buttonName)
            {
                case "Fire1":
                    return keys.Contains(KeyCode.Mouse0) || keys.Contains(KeyCode.LeftControl);
                case "Fire2":
                    return keys.Contains(KeyCode.Mouse1) || keys.Contains(KeyCode.LeftAlt);
                case "Fire3":
                    return keys.Contains(KeyCode.Mouse2) || keys.Contains(KeyCode.LeftShift);
                case "Jump":
                    return keys.Contains(KeyCode.Space);
                case "Submit":
                    return keys.Contains(KeyCode.Return) || keys.Contains(KeyCode.KeypadEnter) || keys.Contains(KeyCode.Space);
                case "Cancel":
                    return keys.Contains(KeyCode.Escape);
                default:
                    return false;
            }
        }

        private static void CheckButton(string buttonName)
        {
            if (!IsDefaultAxis(buttonName) && !s_ButtonsHeld.Contains(buttonName) && !s_ButtonsDown.Contains(buttonName) && !s_ButtonsUp.Contains(buttonName) && !s_Axes.ContainsKey(buttonName))
            {
                throw new ArgumentException("Input Button " + buttonName + " is not setup.");
            }
        }

        internal static bool GetButton(string buttonName)
        {
            Sync();
            CheckButton(buttonName);
            return s_ButtonsHeld.Contains(buttonName) || ButtonKeys(buttonName, s_Held);
        }

        // ---- key names ----
    }
}
