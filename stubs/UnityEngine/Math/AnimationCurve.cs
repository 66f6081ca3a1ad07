// Stand-in for Unity's UnityEngine.AnimationCurve, Keyframe, WrapMode and WeightedMode (host engine API): real maths, own code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8
    }

    public enum WeightedMode
    {
        /// <summary>
        /// Unity's WeightedMode also has In, Out and Both. Only None exists here, so keyframe
        /// weights never take part in evaluation.
        /// </summary>
        None = 0
    }

    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;
        private float m_InTangent;
        private float m_OutTangent;
        private float m_InWeight;
        private float m_OutWeight;
        private WeightedMode m_WeightedMode;
        private int m_TangentMode;

        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = 0f;
            m_OutTangent = 0f;
            m_InWeight = 1f / 3f;
            m_OutWeight = 1f / 3f;
            m_WeightedMode = WeightedMode.None;
            m_TangentMode = 0;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = inTangent;
            m_OutTangent = outTangent;
            m_InWeight = 1f / 3f;
            m_OutWeight = 1f / 3f;
            m_WeightedMode = WeightedMode.None;
            m_TangentMode = 0;
        }

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
        /// <summary>
        /// Unity makes inTangent and outTangent public and also exposes inWeight, outWeight and
        /// weightedMode. Here the tangents are internal and the weights have no accessor, so code
        /// outside the assembly can set tangents only through the four-argument constructor.
        /// </summary>
        internal float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
        internal float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
    }

    // Piecewise cubic Hermite curve through keyframes; each segment uses the out-tangent of its
    // left key and the in-tangent of its right key. An infinite tangent makes the segment a step.
    public class AnimationCurve : IEquatable<AnimationCurve>
    {
        /// <summary>
        /// Unity's AnimationCurve also has keys, length, an indexer, preWrapMode, postWrapMode,
        /// MoveKey and RemoveKey. This stub has none of them, so keys can only be added and both
        /// wrap modes stay ClampForever.
        /// </summary>
        private readonly List<Keyframe> m_Keys = new List<Keyframe>();
        private WrapMode m_PreWrapMode = WrapMode.ClampForever;
        private WrapMode m_PostWrapMode = WrapMode.ClampForever;

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            SetKeys(keys);
        }

        private void SetKeys(Keyframe[] keys)
        {
            m_Keys.Clear();
            if (keys != null)
            {
                m_Keys.AddRange(keys);
            }
            SortKeys();
        }

        private void SortKeys()
        {
            // Stable sort by time.
            Keyframe[] arr = m_Keys.ToArray();
            int[] order = new int[arr.Length];
            for (int i = 0; i < order.Length; i++)
            {
                order[i] = i;
            }
            Array.Sort(order, (a, b) =>
            {
                int c = arr[a].time.CompareTo(arr[b].time);
                return c != 0 ? c : a.CompareTo(b);
            });
            m_Keys.Clear();
            for (int i = 0; i < order.Length; i++)
            {
                m_Keys.Add(arr[order[i]]);
            }
        }

        private int InsertSorted(Keyframe key)
        {
            for (int i = 0; i < m_Keys.Count; i++)
            {
                if (m_Keys[i].time == key.time)
                {
                    return -1;
                }
            }
            int index = 0;
            while (index < m_Keys.Count && m_Keys[index].time < key.time)
            {
                index++;
            }
            m_Keys.Insert(index, key);
            return index;
        }

        // Adds a key with smooth tangents worked out from its neighbours; -1 if a key already sits at that time.
        public int AddKey(float time, float value)
        {
            int index = InsertSorted(new Keyframe(time, value));
            if (index >= 0)
            {
                float tangent = SmoothSlope(index);
                Keyframe k = m_Keys[index];
                k.inTangent = tangent;
                k.outTangent = tangent;
                m_Keys[index] = k;
            }
            return index;
        }

        public int AddKey(Keyframe key)
        {
            return InsertSorted(key);
        }

        // Slope between the neighbours for an inner key; flat for the first and last keys.
        private float SmoothSlope(int index)
        {
            if (index <= 0 || index >= m_Keys.Count - 1)
            {
                return 0f;
            }
            Keyframe prev = m_Keys[index - 1];
            Keyframe next = m_Keys[index + 1];
            float dt = next.time - prev.time;
            if (dt == 0f)
            {
                return 0f;
            }
            return (next.value - prev.value) / dt;
        }

        public float Evaluate(float time)
        {
            int count = m_Keys.Count;
            if (count == 0)
            {
                return 0f;
            }
            if (count == 1)
            {
                return m_Keys[0].value;
            }
            Keyframe first = m_Keys[0];
            Keyframe last = m_Keys[count - 1];
            float start = first.time;
            float end = last.time;
            float span = end - start;
            if (time < start)
            {
                time = WrapTime(time, start, span, m_PreWrapMode);
            }
            else if (time > end)
            {
                time = WrapTime(time, start, span, m_PostWrapMode);
            }
            if (time <= start)
            {
                return first.value;
            }
            if (time >= end)
            {
                return last.value;
            }
            int hi = 1;
            while (hi < count - 1 && m_Keys[hi].time < time)
            {
                hi++;
            }
            return EvaluateSegment(m_Keys[hi - 1], m_Keys[hi], time);
        }

        private static float WrapTime(float time, float start, float span, WrapMode mode)
        {
            if (span <= 0f)
            {
                return start;
            }
            switch (mode)
            {
                case WrapMode.Loop:
                    return start + Mathf.Repeat(time - start, span);
                case WrapMode.PingPong:
                    return start + Mathf.PingPong(time - start, span);
                default:
                    return Mathf.Clamp(time, start, start + span);
            }
        }

        private static float EvaluateSegment(Keyframe k0, Keyframe k1, float time)
        {
            float dt = k1.time - k0.time;
            if (dt <= 0f)
            {
                return k1.value;
            }
            float m0 = k0.outTangent;
            float m1 = k1.inTangent;
            if (float.IsInfinity(m0) || float.IsInfinity(m1) || float.IsNaN(m0) || float.IsNaN(m1))
            {
                return k0.value;
            }
            float t = (time - k0.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * k0.value + h10 * dt * m0 + h01 * k1.value + h11 * dt * m1;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(
                new Keyframe(timeStart, valueStart, 0f, tangent),
                new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public override bool Equals(object o)
        {
            return Equals(o as AnimationCurve);
        }

        public bool Equals(AnimationCurve other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (m_PreWrapMode != other.m_PreWrapMode || m_PostWrapMode != other.m_PostWrapMode || m_Keys.Count != other.m_Keys.Count)
            {
                return false;
            }
            for (int i = 0; i < m_Keys.Count; i++)
            {
                if (!m_Keys[i].Equals(other.m_Keys[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return m_Keys.Count;
        }
    }
}
