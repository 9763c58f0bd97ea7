// Stand-in for Unity's Time (not the engine): the clock the host's frames advance.
namespace UnityEngine
{
    /// <summary>
    /// Frame times; deltaTime is the host's step times timeScale.
    /// </summary>
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float smoothDeltaTime => unscaledDeltaTime;
        public static float fixedDeltaTime => 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = unscaledDeltaTime = unscaledTime = 0;
            frameCount = 0;
        }
    }
}
