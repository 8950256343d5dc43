// Stand-in for UnityEngine.Time: frame time advanced by the frame loop (StandIn.RunFrame).
namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_DeltaTime, s_UnscaledDeltaTime;
        internal static bool s_InFixedStep;
        internal static float s_FixedTime;

        public static float time => s_InFixedStep ? s_FixedTime : s_Time;
        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;
        public static float fixedTime => s_FixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;

        /// <summary>
        /// The frame length is the dt that the frame loop is given, with a negative value taken as
        /// zero. Unity measures real elapsed time instead.
        /// </summary>
        internal static void BeginFrame(float dt)
        {
            if (dt < 0f) dt = 0f;
            s_UnscaledDeltaTime = dt;
            s_DeltaTime = System.Math.Min(dt, maximumDeltaTime) * timeScale;
        }

        internal static void EndFrame()
        {
            s_Time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_InFixedStep = false;
            s_FixedTime = 0f;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 0.3333333f;
            timeScale = 1f;
        }
    }
}
