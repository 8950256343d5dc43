// Stand-in for UnityEngine.Input: keys that the host presses (StandIn.PressKey) and one finger that it drags (StandIn.Drag), with the mouse the phone simulates from it.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Stationary (2) and Canceled (4) phases are absent, so a touch here never rests or
    /// gets canceled.
    /// </summary>
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3
    }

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
        // the finger's frames to come, and this frame's touch (none when no finger is down)
        static readonly Queue<Touch> s_Steps = new Queue<Touch>();
        static Touch[] s_Touches = new Touch[0];
        static Vector3 s_Mouse;

        /// <summary>
        /// Stored but never read in this stub, which only ever reports one finger; in Unity,
        /// turning it off limits input to a single touch.
        /// </summary>
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition
        {
            get { lock (s_Lock) return s_Mouse; }
        }
        public static int touchCount
        {
            get { lock (s_Lock) return s_Touches.Length; }
        }
        public static Touch[] touches
        {
            get { lock (s_Lock) return (Touch[])s_Touches.Clone(); }
        }

        public static bool anyKey
        {
            get { lock (s_Lock) return s_Down.Count > 0; }
        }

        public static Touch GetTouch(int index)
        {
            lock (s_Lock)
            {
                if (index < 0 || index >= s_Touches.Length) throw new UnityException("Index out of bounds.");
                return s_Touches[index];
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            lock (s_Lock) return s_Down.Contains(key);
        }

        // the phone's first finger is mouse button 0: down on its first frame, held while it moves, up on its last
        public static bool GetMouseButton(int button) => button == 0 && (Phase() ?? TouchPhase.Ended) != TouchPhase.Ended;
        public static bool GetMouseButtonDown(int button) => button == 0 && Phase() == TouchPhase.Began;
        public static bool GetMouseButtonUp(int button) => button == 0 && Phase() == TouchPhase.Ended;

        static TouchPhase? Phase()
        {
            lock (s_Lock) return s_Touches.Length > 0 ? s_Touches[0].phase : (TouchPhase?)null;
        }

        /// <summary>A finger down at from, moved to to over the next frames, lifted there.</summary>
        internal static void Drag(Vector2 from, Vector2 to, int frames)
        {
            lock (s_Lock)
            {
                s_Steps.Enqueue(new Touch { position = from, phase = TouchPhase.Began });
                for (int i = 1; i <= frames; i++)
                    s_Steps.Enqueue(new Touch { position = Vector3.Lerp(from, to, (float)i / frames), phase = TouchPhase.Moved });
                s_Steps.Enqueue(new Touch { position = to, phase = TouchPhase.Ended });
            }
        }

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
                s_Touches = s_Steps.Count > 0 ? new[] { s_Steps.Dequeue() } : new Touch[0];
                if (s_Touches.Length > 0) s_Mouse = s_Touches[0].position;
            }
        }

        internal static void Reset()
        {
            lock (s_Lock)
            {
                s_Pending.Clear();
                s_Down.Clear();
                s_Up.Clear();
                s_Steps.Clear();
                s_Touches = new Touch[0];
                s_Mouse = Vector3.zero;
            }
            multiTouchEnabled = true;
        }
    }

    public enum KeyCode
    {
        Escape = 27    }
}
