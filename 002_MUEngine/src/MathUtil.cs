/*
 * Thin wrappers over UnityEngine.Bounds tests, plus a hex colour parser; none of them keeps any
 * state.
 */
using System.Globalization;
using UnityEngine;

namespace MUEngine
{
    /// <summary>
    /// Bound tests and colour parsing used by the entity components.
    /// </summary>
    public static class MathUtil
    {
        public static bool RaycastBound(Ray ray, Bounds bound)
        {
            return bound.IntersectRay(ray);
        }

        public static bool RaycastBound(Ray ray, Bounds bound, out float distance)
        {
            return bound.IntersectRay(ray, out distance);
        }

        public static bool BoundIntersect(Bounds b0, Bounds b1)
        {
            return b0.Intersects(b1);
        }

        public static bool BoundContainsPoint(Bounds bound, Vector3 point)
        {
            return bound.Contains(point);
        }

        public static bool Bound0ContainsBound1(Bounds outer, Bounds inner)
        {
            // Bounds are axis-aligned boxes, so containing both the min and the max corner of
            // inner means containing all of it.
            return outer.Contains(inner.min) && outer.Contains(inner.max);
        }

        /// <summary>"RRGGBB" or "RRGGBBAA", with or without a leading '#'; white when unreadable.</summary>
        public static Color HexToColor(string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return Color.white;
            }
            hex = hex.Trim().TrimStart('#');
            uint value;
            // Any length other than 6 or 8, or any non-hex digit, falls back to white.
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return Color.white;
            }
            if (hex.Length == 6)
            {
                // A 6-digit value gets an opaque alpha appended: "FF8000" becomes 0xFF8000FF.
                value = (value << 8) | 0xFF;
            }
            // Bytes are read from high to low as R, G, B and A, so 0xFF8000FF gives (255, 128, 0,
            // 255).
            return new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }
    }
}
