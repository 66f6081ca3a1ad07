/*
 * Extension methods that compare two Vector3 values axis by axis within a fixed tolerance.
 */
using UnityEngine;

namespace MUEngine
{
    static class Vector3Extension
    {
        public static bool EqualsVector3(this Vector3 vec1, ref Vector3 vec2)
        {
            // float.Epsilon is the smallest positive float, so this is effectively an exact
            // per-axis match.
            return System.Math.Abs(vec1.x - vec2.x) <= float.Epsilon &&
                System.Math.Abs(vec1.y - vec2.y) <= float.Epsilon &&
                System.Math.Abs(vec1.z - vec2.z) <= float.Epsilon;
        }

        public static bool ApproachVector3(this Vector3 vec1, ref Vector3 vec2)
        {
            // Inclusive 0.01 tolerance: (1,2,3) against (1.005,2,3) passes, while x = 1.02 fails.
            return System.Math.Abs(vec1.x - vec2.x) <= 0.01f &&
                System.Math.Abs(vec1.y - vec2.y) <= 0.01f &&
                System.Math.Abs(vec1.z - vec2.z) <= 0.01f;
        }

    }
}
