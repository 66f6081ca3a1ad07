// Stand-in for Unity's UnityEngine.Time (host engine API): simulated time advanced by the stand-in's player loop. Own code.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_TimeScale = 1f;

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float smoothDeltaTime
        {
            // Not smoothed here; Unity averages deltaTime over recent frames.
            get { return deltaTime; }
        }

        internal static float fixedDeltaTime { get; set; } = 0.02f;

        public static float time { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float timeSinceLevelLoad
        {
            get { return time - s_LevelLoadTime; }
        }

        public static float realtimeSinceStartup
        {
            // Simulated time, unlike Unity's wall-clock value.
            get { return unscaledTime; }
        }

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        private static float s_LevelLoadTime;

        internal static void Advance(float frameTime)
        {
            unscaledDeltaTime = frameTime;
            unscaledTime += frameTime;
            deltaTime = frameTime * s_TimeScale;
            time += deltaTime;
        }

        internal static void EndFrame()
        {
            frameCount++;
        }

        internal static void LevelLoaded()
        {
            s_LevelLoadTime = time;
        }
    }
}
