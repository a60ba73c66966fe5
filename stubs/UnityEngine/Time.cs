// Stand-in for Unity's UnityEngine.Time: a simulated clock of fixed 1/60 s frames, so runs repeat.
namespace UnityEngine
{
    /// <summary>
    /// Time moves only when Advance is called, by a fixed 1/60 s frame times timeScale, whereas
    /// Unity measures real elapsed time.
    /// </summary>
    public static class Time
    {
        public const float FrameSeconds = 1f / 60f;
        static float scale = 1f;
        static float gameTime;
        static float realTime;
        static int frames;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        public static float deltaTime
        {
            get { return FrameSeconds * scale; }
        }

        public static float unscaledDeltaTime
        {
            get { return FrameSeconds; }
        }

        public static float time
        {
            get { return gameTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return realTime; }
        }

        public static int frameCount
        {
            get { return frames; }
        }

        internal static void Advance()
        {
            gameTime += deltaTime;
            realTime += FrameSeconds;
            frames++;
        }
    }
}
