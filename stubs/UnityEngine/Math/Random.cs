// Stand-in for Unity's UnityEngine.Random (host engine API): real maths over System.Random, own code.

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();
        private static readonly object s_Lock = new object();

        private static long s_Draws;

        // Uniform in [0, 1], both ends included.
        private static float Next01()
        {
            lock (s_Lock)
            {
                s_Draws++;
                // 2^24 + 1 equally likely steps so that 1 itself can come up, as in Unity.
                return s_Random.Next(0, 16777217) / 16777216f;
            }
        }

        // Float range: min and max both included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = Next01();
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        // Int range: max excluded; if max <= min the result is min (or in (max, min] reversed, as Unity).
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            lock (s_Lock)
            {
                s_Draws++;
                if (minInclusive < maxExclusive)
                {
                    return (int)(minInclusive + (long)(s_Random.NextDouble() * ((long)maxExclusive - minInclusive)));
                }
                // Reversed bounds: a number in (max, min].
                return (int)(minInclusive - (long)(s_Random.NextDouble() * ((long)minInclusive - maxExclusive)));
            }
        }
    }
}
