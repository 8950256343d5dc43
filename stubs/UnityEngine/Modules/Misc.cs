// Stand-in for UnityEngine (IMGUI, Gizmos, TouchScreenKeyboard, Profiling and the small modules src names: plain, nothing is drawn): written from the callers in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyle() { }
    }

    // immediate-mode GUI: nothing is drawn and nothing is ever clicked
    public static class GUI
    {
        public static bool Button(Rect position, string text, GUIStyle style) => false;
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class TouchScreenKeyboard
    {
        public static Rect area => new Rect(0, 0, 0, 0);
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
        public static long GetTotalReservedMemoryLong() => Environment.WorkingSet;
        public static long GetTotalUnusedReservedMemoryLong() => Math.Max(0, Environment.WorkingSet - GC.GetTotalMemory(false));
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessProfile : ScriptableObject
    {
    }

    public sealed class PostProcessVolume : MonoBehaviour
    {
        PostProcessProfile m_Profile;
        public PostProcessProfile sharedProfile;

        // the first read of profile gives this volume its own copy of the shared one
        public PostProcessProfile profile
        {
            get
            {
                if (m_Profile == null && sharedProfile != null) m_Profile = Instantiate(sharedProfile);
                return m_Profile;
            }
            set => m_Profile = value;
        }
    }
}

namespace UnityEngine.Experimental.UIElements
{
    public class VisualElement { }
    public class Scroller : VisualElement
    {
    }
}
