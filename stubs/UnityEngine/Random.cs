// Stand-in for Unity's UnityEngine.Random (engine not available here): only the members the game calls.
namespace UnityEngine
{
    public static class Random
    {
        // One generator for the whole game, seeded with the same value at each start so that runs
        // repeat, like the engine's simulated clock.
        static readonly System.Random generator = new System.Random(1);

        // max is excluded; equal bounds give min, and swapped bounds give a value in (max, min].
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return generator.Next(min, max);
            }
            if (min == max)
            {
                return min;
            }
            return generator.Next(max + 1, min + 1);
        }

        // Both bounds are included.
        public static float Range(float min, float max)
        {
            float t = generator.Next(0x1000001) / 16777216f;
            return min + (max - min) * t;
        }
    }
}
