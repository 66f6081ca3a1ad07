// Stand-in for Unity's legacy UnityEngine.Animation and AnimationState (host engine API): plain state, nothing is simulated. Own code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    /// <summary>
    /// AnimationBlendMode has no members in this stub, while Unity's enum defines Blend and
    /// Additive.
    /// </summary>
    public enum AnimationBlendMode
    {
    }

    /// <summary>
    /// AnimationCullingType has no members in this stub, while Unity's enum defines AlwaysAnimate
    /// and BasedOnRenderers among others.
    /// </summary>
    public enum AnimationCullingType
    {
    }

    /// <summary>A reference to an engine-side record; it is false once the record is gone.</summary>
    public class TrackedReference
    {
        internal virtual bool IsAlive
        {
            get { return true; }
        }

        private static bool IsNull(TrackedReference r)
        {
            return ReferenceEquals(r, null) || !r.IsAlive;
        }

        public static bool operator ==(TrackedReference x, TrackedReference y)
        {
            bool xn = IsNull(x);
            bool yn = IsNull(y);
            if (xn || yn)
            {
                return xn && yn;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(TrackedReference x, TrackedReference y)
        {
            return !(x == y);
        }

        public override bool Equals(object o)
        {
            return o is TrackedReference && this == (TrackedReference)o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static implicit operator bool(TrackedReference exists)
        {
            return !IsNull(exists);
        }
    }

    /// <summary>
    /// One clip of an Animation component. While enabled its time runs with Time.time times speed; a clip
    /// that does not loop stops (and rewinds) once its length has passed.
    /// </summary>
    public sealed class AnimationState : TrackedReference
    {
        internal Animation m_Owner;
        internal bool m_Removed;
        private bool m_Enabled;
        private float m_Time;
        private float m_Stamp;
        private float m_Speed = 1f;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_Owner = owner;
            this.clip = clip;
            this.name = name;
            wrapMode = clip == null ? WrapMode.Default : clip.wrapMode;
        }

        internal override bool IsAlive
        {
            get { return !m_Removed && m_Owner; }
        }

        public AnimationClip clip { get; private set; }

        public string name { get; set; }

        public WrapMode wrapMode { get; set; }

        public float weight { get; set; }

        public int layer { get; set; }

        internal AnimationBlendMode blendMode { get; set; }

        public float length
        {
            get { return clip == null ? 0f : clip.length; }
        }

        internal WrapMode EffectiveWrap
        {
            get
            {
                if (wrapMode != WrapMode.Default)
                {
                    return wrapMode;
                }
                if (clip != null && clip.wrapMode != WrapMode.Default)
                {
                    return clip.wrapMode;
                }
                return m_Owner == null || m_Owner.wrapMode == WrapMode.Default ? WrapMode.Once : m_Owner.wrapMode;
            }
        }

        private bool Finished
        {
            get
            {
                WrapMode w = EffectiveWrap;
                if (!m_Enabled || w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever)
                {
                    return false;
                }
                // Nothing ticks the state each frame here. Time is worked out on read from
                // Time.time since the last stamp: m_Time 0.5 and speed 2, read 0.25 s later, gives
                // 1.0. A finished state that does not loop is switched off and rewound only when
                // enabled is read.
                float t = m_Time + (Time.time - m_Stamp) * m_Speed;
                return m_Speed >= 0f ? t >= length : t <= 0f;
            }
        }

        public bool enabled
        {
            get
            {
                if (m_Enabled && Finished)
                {
                    m_Enabled = false;
                    m_Time = 0f;
                    m_Stamp = Time.time;
                }
                return m_Enabled;
            }
            set
            {
                float t = time;
                m_Enabled = value;
                m_Time = t;
                m_Stamp = Time.time;
            }
        }

        public float time
        {
            get
            {
                if (!enabled)
                {
                    return m_Time;
                }
                return m_Time + (Time.time - m_Stamp) * m_Speed;
            }
            set
            {
                m_Time = value;
                m_Stamp = Time.time;
            }
        }

        public float speed
        {
            get { return m_Speed; }
            set
            {
                float t = time;
                m_Speed = value;
                m_Time = t;
                m_Stamp = Time.time;
            }
        }
    }

    /// <summary>The legacy animation component: a list of named states, played and stopped by name.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> m_States = new List<AnimationState>();
        private WrapMode m_WrapMode;

        public AnimationCullingType cullingType { get; set; }

        /// <summary>The default wrap mode; setting it sets every state's wrap mode too.</summary>
        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set
            {
                m_WrapMode = value;
                foreach (AnimationState s in m_States)
                {
                    s.wrapMode = value;
                }
            }
        }

        public AnimationState this[string name]
        {
            get { return Find(name); }
        }

        private AnimationState Find(string name)
        {
            foreach (AnimationState s in m_States)
            {
                if (s.name == name)
                {
                    return s;
                }
            }
            return null;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                throw new NullReferenceException("The clip is null.");
            }
            AnimationState old = Find(newName);
            if (old != null)
            {
                old.m_Removed = true;
                m_States.Remove(old);
            }
            AnimationState s = new AnimationState(this, clip, newName);
            if (m_WrapMode != WrapMode.Default)
            {
                s.wrapMode = m_WrapMode;
            }
            m_States.Add(s);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = Find(animation);
            return s != null && Start(s, mode);
        }

        private bool Start(AnimationState s, PlayMode mode)
        {
            foreach (AnimationState other in m_States)
            {
                if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer))
                {
                    other.enabled = false;
                    other.time = 0f;
                }
            }
            if (!s.enabled)
            {
                s.time = 0f;
                s.enabled = true;
            }
            s.weight = 1f;
            return true;
        }

        /// <summary>
        /// fadeLength is ignored. The state starts at once with weight 1, whereas Unity fades it in
        /// over fadeLength seconds and fades the other states out.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            CrossFade(animation, fadeLength, PlayMode.StopSameLayer);
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            AnimationState s = Find(animation);
            if (s != null)
            {
                Start(s, mode);
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = Find(name);
            return s != null && s.enabled;
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.ToArray().GetEnumerator();
        }

        internal override void ResetClonedState()
        {
            List<AnimationState> states = new List<AnimationState>();
            foreach (AnimationState s in m_States)
            {
                AnimationState copy = new AnimationState(this, s.clip, s.name);
                copy.wrapMode = s.wrapMode;
                copy.layer = s.layer;
                copy.blendMode = s.blendMode;
                copy.speed = s.speed;
                states.Add(copy);
            }
            m_States = states;
        }
    }
}
