// Stand-in for Unity's UnityEngine.Input, Touch and related enums (host engine API): plain state, nothing is simulated. Own code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum TouchType
    {
        Direct = 0,
        Indirect = 1,
        Stylus = 2
    }

    public enum DeviceOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        FaceUp = 5,
        FaceDown = 6
    }

    public struct Touch
    {
        private int m_FingerId;
        private Vector2 m_Position;
        private Vector2 m_RawPosition;
        private Vector2 m_PositionDelta;
        private float m_TimeDelta;
        private int m_TapCount;
        private TouchPhase m_Phase;
        private TouchType m_Type;
        private float m_Pressure;
        private float m_MaximumPossiblePressure;
        private float m_Radius;
        private float m_RadiusVariance;
        private float m_AltitudeAngle;
        private float m_AzimuthAngle;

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

        public Vector2 rawPosition
        {
            get { return m_RawPosition; }
            set { m_RawPosition = value; }
        }

        public Vector2 deltaPosition
        {
            get { return m_PositionDelta; }
            set { m_PositionDelta = value; }
        }

        public float deltaTime
        {
            get { return m_TimeDelta; }
            set { m_TimeDelta = value; }
        }

        public int tapCount
        {
            get { return m_TapCount; }
            set { m_TapCount = value; }
        }

        public TouchPhase phase
        {
            get { return m_Phase; }
            set { m_Phase = value; }
        }

        public TouchType type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public float pressure
        {
            get { return m_Pressure; }
            set { m_Pressure = value; }
        }

        public float maximumPossiblePressure
        {
            get { return m_MaximumPossiblePressure; }
            set { m_MaximumPossiblePressure = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public float radiusVariance
        {
            get { return m_RadiusVariance; }
            set { m_RadiusVariance = value; }
        }

        public float altitudeAngle
        {
            get { return m_AltitudeAngle; }
            set { m_AltitudeAngle = value; }
        }

        public float azimuthAngle
        {
            get { return m_AzimuthAngle; }
            set { m_AzimuthAngle = value; }
        }
    }

    public enum LocationServiceStatus
    {
        Stopped = 0,
        Initializing = 1,
        Running = 2,
        Failed = 3
    }

    public struct LocationInfo
    {
        public float latitude { get; set; }
        public float longitude { get; set; }
        public float altitude { get; set; }
        public float horizontalAccuracy { get; set; }
        public float verticalAccuracy { get; set; }
        public double timestamp { get; set; }
    }

    /// <summary>No GPS: Start makes the service Running with lastData as set by the host or a test.</summary>
    public class LocationService
    {
        public bool isEnabledByUser { get; set; } = true;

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

        public void Stop()
        {
            status = LocationServiceStatus.Stopped;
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
        private static readonly Dictionary<string, KeyCode> s_KeyNames = MakeKeyNames();
        private static readonly string[] s_DefaultAxes = { "Horizontal", "Vertical", "Fire1", "Fire2", "Fire3", "Jump", "Mouse X", "Mouse Y", "Mouse ScrollWheel", "Submit", "Cancel" };
        private static Touch[] s_Touches = new Touch[0];
        private static Vector2 s_ScrollDelta;
        private static string s_InputString = string.Empty;
        private static int s_Frame = -1;

        public static Vector3 mousePosition { get; set; }

        public static LocationService location { get; } = new LocationService();

        public static bool mousePresent { get; set; } = true;

        public static bool touchSupported { get; set; }

        public static bool touchPressureSupported { get; set; }

        public static bool multiTouchEnabled { get; set; } = true;

        public static bool simulateMouseWithTouches { get; set; } = true;

        public static Vector3 acceleration { get; set; }

        public static DeviceOrientation deviceOrientation { get; set; }

        public static bool imeIsSelected { get; set; }

        public static string compositionString { get; set; } = string.Empty;

        public static Vector2 compositionCursorPos { get; set; }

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

        public static void SetKey(string name, bool down)
        {
            SetKey(KeyFromName(name), down);
        }

        /// <summary>Moves the mouse to pos and presses or releases the button (0 left, 1 right, 2 middle).</summary>
        public static void SetMouse(Vector3 pos, int button, bool down)
        {
            mousePosition = pos;
            SetKey(MouseKey(button), down);
        }

        public static void SetMousePosition(Vector3 pos)
        {
            mousePosition = pos;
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

        /// <summary>Presses or releases a virtual button by name; a change makes a Down or Up edge for this frame.</summary>
        public static void SetButton(string buttonName, bool down)
        {
            Sync();
            if (down)
            {
                if (s_ButtonsHeld.Add(buttonName))
                {
                    s_ButtonsDown.Add(buttonName);
                }
            }
            else if (s_ButtonsHeld.Remove(buttonName))
            {
                s_ButtonsUp.Add(buttonName);
            }
        }

        public static void SetMouseScrollDelta(Vector2 delta)
        {
            Sync();
            s_ScrollDelta = delta;
        }

        public static void SetInputString(string text)
        {
            Sync();
            s_InputString = text ?? string.Empty;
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

        public static bool GetKey(string name)
        {
            return GetKey(KeyFromName(name));
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(KeyFromName(name));
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(KeyFromName(name));
        }

        public static bool anyKey
        {
            get
            {
                Sync();
                return s_Held.Count > 0 || s_ButtonsHeld.Count > 0;
            }
        }

        public static bool anyKeyDown
        {
            get
            {
                Sync();
                return s_Down.Count > 0 || s_ButtonsDown.Count > 0;
            }
        }

        public static string inputString
        {
            get
            {
                Sync();
                return s_InputString;
            }
        }

        // ---- mouse ----

        private static KeyCode MouseKey(int button)
        {
            if (button < 0 || button > 6)
            {
                throw new ArgumentException("Invalid mouse button index.");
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

        public static Vector2 mouseScrollDelta
        {
            get
            {
                Sync();
                return s_ScrollDelta;
            }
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

        public static float GetAxisRaw(string axisName)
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

        public static bool GetButton(string buttonName)
        {
            Sync();
            CheckButton(buttonName);
            return s_ButtonsHeld.Contains(buttonName) || ButtonKeys(buttonName, s_Held);
        }

        public static bool GetButtonDown(string buttonName)
        {
            Sync();
            CheckButton(buttonName);
            return s_ButtonsDown.Contains(buttonName) || ButtonKeys(buttonName, s_Down);
        }

        public static bool GetButtonUp(string buttonName)
        {
            Sync();
            CheckButton(buttonName);
            return s_ButtonsUp.Contains(buttonName) || ButtonKeys(buttonName, s_Up);
        }

        // ---- key names ----

        private static Dictionary<string, KeyCode> MakeKeyNames()
        {
            Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>();
            for (char c = 'a'; c <= 'z'; c++)
            {
                names[c.ToString()] = KeyCode.A + (c - 'a');
            }
            for (int i = 0; i <= 9; i++)
            {
                names[i.ToString()] = KeyCode.Alpha0 + i;
                names["[" + i + "]"] = KeyCode.Keypad0 + i;
            }
            for (int i = 1; i <= 15; i++)
            {
                names["f" + i] = KeyCode.F1 + (i - 1);
            }
            for (int i = 0; i <= 6; i++)
            {
                names["mouse " + i] = KeyCode.Mouse0 + i;
            }
            names["up"] = KeyCode.UpArrow;
            names["down"] = KeyCode.DownArrow;
            names["left"] = KeyCode.LeftArrow;
            names["right"] = KeyCode.RightArrow;
            names["space"] = KeyCode.Space;
            names["return"] = KeyCode.Return;
            names["enter"] = KeyCode.KeypadEnter;
            names["escape"] = KeyCode.Escape;
            names["tab"] = KeyCode.Tab;
            names["backspace"] = KeyCode.Backspace;
            names["delete"] = KeyCode.Delete;
            names["insert"] = KeyCode.Insert;
            names["home"] = KeyCode.Home;
            names["end"] = KeyCode.End;
            names["page up"] = KeyCode.PageUp;
            names["page down"] = KeyCode.PageDown;
            names["left shift"] = KeyCode.LeftShift;
            names["right shift"] = KeyCode.RightShift;
            names["left ctrl"] = KeyCode.LeftControl;
            names["right ctrl"] = KeyCode.RightControl;
            names["left alt"] = KeyCode.LeftAlt;
            names["right alt"] = KeyCode.RightAlt;
            names["left cmd"] = KeyCode.LeftCommand;
            names["right cmd"] = KeyCode.RightCommand;
            names["caps lock"] = KeyCode.CapsLock;
            names["numlock"] = KeyCode.Numlock;
            names["scroll lock"] = KeyCode.ScrollLock;
            names["pause"] = KeyCode.Pause;
            names["clear"] = KeyCode.Clear;
            names["help"] = KeyCode.Help;
            names["print screen"] = KeyCode.Print;
            names["menu"] = KeyCode.Menu;
            names["[.]"] = KeyCode.KeypadPeriod;
            names["[/]"] = KeyCode.KeypadDivide;
            names["[*]"] = KeyCode.KeypadMultiply;
            names["[-]"] = KeyCode.KeypadMinus;
            names["[+]"] = KeyCode.KeypadPlus;
            names["equals"] = KeyCode.KeypadEquals;
            names["-"] = KeyCode.Minus;
            names["="] = KeyCode.Equals;
            names["["] = KeyCode.LeftBracket;
            names["]"] = KeyCode.RightBracket;
            names["\\"] = KeyCode.Backslash;
            names[";"] = KeyCode.Semicolon;
            names["'"] = KeyCode.Quote;
            names[","] = KeyCode.Comma;
            names["."] = KeyCode.Period;
            names["/"] = KeyCode.Slash;
            names["`"] = KeyCode.BackQuote;
            return names;
        }

        private static KeyCode KeyFromName(string name)
        {
            KeyCode key;
            if (name != null && s_KeyNames.TryGetValue(name, out key))
            {
                return key;
            }
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
