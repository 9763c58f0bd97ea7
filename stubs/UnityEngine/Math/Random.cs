// Stand-in for Unity's Random (not the engine): one System.Random, reseeded by InitState.
namespace UnityEngine
{
    /// <summary>
    /// Random numbers with Unity's ranges: Range(int, int) excludes max, Range(float, float) includes it.
    /// </summary>
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static float value => generator.Next(0x1000001) / (float)0x1000000;

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }
    }
}
