// Part of the Unity engine stand-in: Time, advanced by EngineLoop. timeScale 0 stops scaled time (the pause);
// unscaled and real time keep running. Inside FixedUpdate, deltaTime is the fixed step.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_time;
        internal static float s_deltaTime;
        internal static float s_fixedTime;
        internal static bool s_inFixedStep;
        static float s_unscaledTime;
        static float s_unscaledDeltaTime;
        static float s_timeScale = 1f;
        static int s_frameCount;

        public static float deltaTime { get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
        public static float time { get { return s_inFixedStep ? s_fixedTime : s_time; } }
        public static float unscaledTime { get { return s_unscaledTime; } }
        /// <summary>
        /// Advances only with frames and always equals unscaledTime here; Unity reads a real clock
        /// that moves within a frame too.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_unscaledTime; } }
        /// <summary>
        /// Fixed and read-only here; in Unity fixedDeltaTime defaults to 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static int frameCount { get { return s_frameCount; } }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            s_frameCount++;
            s_unscaledDeltaTime = dt;
            s_unscaledTime += dt;
            s_deltaTime = dt * s_timeScale;
            s_time += s_deltaTime;
        }

        internal static void Reset()
        {
            s_time = s_deltaTime = s_fixedTime = s_unscaledTime = s_unscaledDeltaTime = 0f;
            s_inFixedStep = false;
            s_timeScale = 1f;
            s_frameCount = 0;
        }
    }
}
