// Stand-in for Unity's UnityEngine.Random (host engine API): real maths over System.Random, own code.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();
        private static int s_Seed = Environment.TickCount;
        private static readonly object s_Lock = new object();

        // Serializable generator state: here it records the seed and how many numbers were drawn.
        [Serializable]
        public struct State
        {
            internal int seed;
            internal long draws;
        }

        private static long s_Draws;

        public static void InitState(int seed)
        {
            lock (s_Lock)
            {
                s_Seed = seed;
                s_Random = new System.Random(seed);
                s_Draws = 0;
            }
        }

        public static int seed
        {
            get { return s_Seed; }
            set { InitState(value); }
        }

        public static State state
        {
            get
            {
                State st = new State();
                st.seed = s_Seed;
                st.draws = s_Draws;
                return st;
            }
            set
            {
                lock (s_Lock)
                {
                    s_Seed = value.seed;
                    s_Random = new System.Random(value.seed);
                    for (long i = 0; i < value.draws; i++)
                    {
                        s_Random.NextDouble();
                    }
                    s_Draws = value.draws;
                }
            }
        }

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

        public static float value
        {
            get { return Next01(); }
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

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 dir = onUnitSphere;
                float r = (float)Math.Pow(Next01(), 1.0 / 3.0);
                return dir * r;
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Next01() * 2f * Mathf.PI;
                float r = (float)Math.Sqrt(Next01());
                return new Vector2((float)Math.Cos(angle) * r, (float)Math.Sin(angle) * r);
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Next01() * 2f - 1f;
                float angle = Next01() * 2f * Mathf.PI;
                float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
                return new Vector3((float)Math.Cos(angle) * r, (float)Math.Sin(angle) * r, z);
            }
        }

        // Uniformly distributed rotation.
        public static Quaternion rotation
        {
            get
            {
                float u1 = Next01();
                float u2 = Next01() * 2f * Mathf.PI;
                float u3 = Next01() * 2f * Mathf.PI;
                float a = (float)Math.Sqrt(1f - u1);
                float b = (float)Math.Sqrt(u1);
                return new Quaternion(a * (float)Math.Sin(u2), a * (float)Math.Cos(u2), b * (float)Math.Sin(u3), b * (float)Math.Cos(u3));
            }
        }

        public static Quaternion rotationUniform
        {
            get { return rotation; }
        }

        public static Color ColorHSV()
        {
            return ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax)
        {
            return ColorHSV(hueMin, hueMax, 0f, 1f, 0f, 1f, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax)
        {
            return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, 0f, 1f, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, valueMin, valueMax, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax)
        {
            float h = Mathf.Lerp(hueMin, hueMax, Next01());
            float s = Mathf.Lerp(saturationMin, saturationMax, Next01());
            float v = Mathf.Lerp(valueMin, valueMax, Next01());
            Color c = Color.HSVToRGB(h, s, v, true);
            c.a = Mathf.Lerp(alphaMin, alphaMax, Next01());
            return c;
        }
    }
}
