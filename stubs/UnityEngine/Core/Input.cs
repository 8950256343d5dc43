// Stand-in for UnityEngine.Input: keys that the host presses (StandIn.PressKey); no mouse, no touches.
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

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float maximumPossiblePressure { get; set; }
        public float radius { get; set; }
    }

    public static class Input
    {
        static readonly object s_Lock = new object();
        static readonly List<KeyCode> s_Pending = new List<KeyCode>();
        static readonly List<KeyCode> s_Down = new List<KeyCode>();
        static readonly List<KeyCode> s_Up = new List<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool imeIsSelected => false;
        public static string compositionString => "";
        public static bool touchSupported => false;
        public static bool mousePresent => false;
        public static Vector3 mousePosition => Vector3.zero;
        public static Vector2 mouseScrollDelta => Vector2.zero;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static Vector3 acceleration => new Vector3(0f, -1f, 0f);
        public static string inputString => "";

        public static bool anyKey
        {
            get { lock (s_Lock) return s_Down.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get { lock (s_Lock) return s_Down.Count > 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new UnityException("Index out of bounds.");
        }

        public static bool GetKey(KeyCode key)
        {
            lock (s_Lock) return s_Down.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            lock (s_Lock) return s_Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            lock (s_Lock) return s_Up.Contains(key);
        }

        public static bool GetKey(string name) => GetKey(KeyFromName(name));
        public static bool GetKeyDown(string name) => GetKeyDown(KeyFromName(name));
        public static bool GetKeyUp(string name) => GetKeyUp(KeyFromName(name));

        static KeyCode KeyFromName(string name)
        {
            if (name == "escape") return KeyCode.Escape;
            if (name == "return" || name == "enter") return KeyCode.Return;
            if (name == "space") return KeyCode.Space;
            return System.Enum.TryParse<KeyCode>(name, true, out var k) ? k : KeyCode.None;
        }

        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;

        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;
        public static bool GetButton(string buttonName) => false;
        public static bool GetButtonDown(string buttonName) => false;
        public static bool GetButtonUp(string buttonName) => false;

        public static void ResetInputAxes() { }

        internal static void Press(KeyCode key)
        {
            lock (s_Lock) s_Pending.Add(key);
        }

        internal static void BeginFrame()
        {
            lock (s_Lock)
            {
                s_Up.Clear();
                s_Up.AddRange(s_Down);
                s_Down.Clear();
                s_Down.AddRange(s_Pending);
                s_Pending.Clear();
            }
        }

        internal static void Reset()
        {
            lock (s_Lock)
            {
                s_Pending.Clear();
                s_Down.Clear();
                s_Up.Clear();
            }
            multiTouchEnabled = true;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Exclaim = 33,
        DoubleQuote = 34,
        Hash = 35,
        Dollar = 36,
        Ampersand = 38,
        Quote = 39,
        LeftParen = 40,
        RightParen = 41,
        Asterisk = 42,
        Plus = 43,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Colon = 58,
        Semicolon = 59,
        Less = 60,
        Greater = 62,
        Question = 63,
        At = 64,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        Caret = 94,
        Underscore = 95,
        BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260,
        Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        KeypadEquals = 272,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        Numlock = 300,
        CapsLock = 301,
        ScrollLock = 302,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
    }
}
