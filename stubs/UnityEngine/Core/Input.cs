// Stand-in for UnityEngine.Input: keys that the host presses (StandIn.PressKey); no mouse, no touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Ended = 3    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly object s_Lock = new object();
        static readonly List<KeyCode> s_Pending = new List<KeyCode>();
        static readonly List<KeyCode> s_Down = new List<KeyCode>();
        static readonly List<KeyCode> s_Up = new List<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];

        public static bool anyKey
        {
            get { lock (s_Lock) return s_Down.Count > 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new UnityException("Index out of bounds.");
        }

        public static bool GetKeyDown(KeyCode key)
        {
            lock (s_Lock) return s_Down.Contains(key);
        }

        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;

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
        Escape = 27    }
}
