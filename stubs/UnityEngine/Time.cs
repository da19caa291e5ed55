// Stand-in for UnityEngine's Time (engine not available here): the player loop advances it by a fixed step per frame.
namespace UnityEngine
{
    public static class Time
    {
        static float m_TimeScale = 1f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
        internal static float fixedTime;

        public static float timeScale
        {
            get { return m_TimeScale; }
            set { m_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            realtimeSinceStartup = 0f;
            fixedTime = 0f;
            fixedDeltaTime = 0.02f;
            m_TimeScale = 1f;
        }
    }
}
