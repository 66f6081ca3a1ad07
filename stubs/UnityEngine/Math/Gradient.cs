// Stand-in for Unity's UnityEngine.Gradient, GradientColorKey, GradientAlphaKey and GradientMode (host engine API): real maths, own code.
using System;

namespace UnityEngine
{
    public enum GradientMode
    {
        Blend = 0,
        Fixed = 1
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            this.color = col;
            this.time = time;
        }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    // Colour ramp over [0, 1]: rgb from the colour keys and alpha from the alpha keys, each blended
    // linearly between neighbouring keys (or stepped in Fixed mode) and held beyond the end keys.
    public class Gradient : IEquatable<Gradient>
    {
        /// <summary>
        /// Unity exposes colorKeys, alphaKeys, mode and SetKeys, and this stub has none of them.
        /// Every instance therefore keeps the keys set in its constructor and Blend mode, and
        /// Evaluate gives opaque white for any time.
        /// </summary>
        private GradientColorKey[] m_ColorKeys;
        private GradientAlphaKey[] m_AlphaKeys;
        private GradientMode m_Mode = GradientMode.Blend;

        // A new gradient runs from opaque white to opaque white, as in Unity.
        public Gradient()
        {
            m_ColorKeys = new GradientColorKey[] { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
            m_AlphaKeys = new GradientAlphaKey[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        }

        public Color Evaluate(float time)
        {
            Color rgb = EvaluateColor(time);
            rgb.a = EvaluateAlpha(time);
            return rgb;
        }

        private Color EvaluateColor(float time)
        {
            int n = m_ColorKeys.Length;
            if (n == 0)
            {
                return Color.white;
            }
            if (time <= m_ColorKeys[0].time)
            {
                return m_ColorKeys[0].color;
            }
            for (int i = 1; i < n; i++)
            {
                GradientColorKey next = m_ColorKeys[i];
                if (time <= next.time)
                {
                    GradientColorKey prev = m_ColorKeys[i - 1];
                    if (m_Mode == GradientMode.Fixed)
                    {
                        return next.color;
                    }
                    float span = next.time - prev.time;
                    float t = span > 0f ? (time - prev.time) / span : 1f;
                    return Color.LerpUnclamped(prev.color, next.color, t);
                }
            }
            return m_ColorKeys[n - 1].color;
        }

        private float EvaluateAlpha(float time)
        {
            int n = m_AlphaKeys.Length;
            if (n == 0)
            {
                return 1f;
            }
            if (time <= m_AlphaKeys[0].time)
            {
                return m_AlphaKeys[0].alpha;
            }
            for (int i = 1; i < n; i++)
            {
                GradientAlphaKey next = m_AlphaKeys[i];
                if (time <= next.time)
                {
                    GradientAlphaKey prev = m_AlphaKeys[i - 1];
                    if (m_Mode == GradientMode.Fixed)
                    {
                        return next.alpha;
                    }
                    float span = next.time - prev.time;
                    float t = span > 0f ? (time - prev.time) / span : 1f;
                    return prev.alpha + (next.alpha - prev.alpha) * t;
                }
            }
            return m_AlphaKeys[n - 1].alpha;
        }

        public override bool Equals(object o)
        {
            return Equals(o as Gradient);
        }

        public bool Equals(Gradient other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (m_Mode != other.m_Mode || m_ColorKeys.Length != other.m_ColorKeys.Length || m_AlphaKeys.Length != other.m_AlphaKeys.Length)
            {
                return false;
            }
            for (int i = 0; i < m_ColorKeys.Length; i++)
            {
                if (!m_ColorKeys[i].Equals(other.m_ColorKeys[i]))
                {
                    return false;
                }
            }
            for (int i = 0; i < m_AlphaKeys.Length; i++)
            {
                if (!m_AlphaKeys[i].Equals(other.m_AlphaKeys[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return m_ColorKeys.Length ^ (m_AlphaKeys.Length << 8);
        }
    }
}
