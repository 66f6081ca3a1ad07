// Stand-in for Unity's UnityEngine.ParticleSystem (host engine API): play state and settings are stored, no particles are simulated. Own code.
using System;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode
    {
        Constant = 0,
        Curve = 1,
        TwoConstants = 3
    }

    public enum ParticleSystemGradientMode
    {
        Color = 0,
        Gradient = 1,
        TwoColors = 2
    }

    public class ParticleSystem : Component
    {
        private enum PlayState
        {
            Unset,
            Playing,
            Paused,
            Stopped
        }

        private PlayState m_State = PlayState.Unset;
        private float m_Time;
        private float m_PlayedAt;

        public ParticleSystem()
        {
        }

        public struct MinMaxCurve
        {
            private ParticleSystemCurveMode m_Mode;
            private float m_ConstantMin;
            private float m_ConstantMax;
            private float m_Multiplier;
            private AnimationCurve m_CurveMin;
            private AnimationCurve m_CurveMax;

            public MinMaxCurve(float constant)
            {
                m_Mode = ParticleSystemCurveMode.Constant;
                m_ConstantMin = 0f;
                m_ConstantMax = constant;
                m_Multiplier = 1f;
                m_CurveMin = null;
                m_CurveMax = null;
            }

            public MinMaxCurve(float min, float max)
            {
                m_Mode = ParticleSystemCurveMode.TwoConstants;
                m_ConstantMin = min;
                m_ConstantMax = max;
                m_Multiplier = 1f;
                m_CurveMin = null;
                m_CurveMax = null;
            }

            public MinMaxCurve(float multiplier, AnimationCurve curve)
            {
                m_Mode = ParticleSystemCurveMode.Curve;
                m_ConstantMin = 0f;
                m_ConstantMax = 0f;
                m_Multiplier = multiplier;
                m_CurveMin = null;
                m_CurveMax = curve;
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }

        public struct MinMaxGradient
        {
            private ParticleSystemGradientMode m_Mode;
            private Color m_ColorMin;
            private Color m_ColorMax;
            private Gradient m_GradientMin;
            private Gradient m_GradientMax;

            public MinMaxGradient(Color color)
            {
                m_Mode = ParticleSystemGradientMode.Color;
                m_ColorMin = Color.black;
                m_ColorMax = color;
                m_GradientMin = null;
                m_GradientMax = null;
            }

            public MinMaxGradient(Color min, Color max)
            {
                m_Mode = ParticleSystemGradientMode.TwoColors;
                m_ColorMin = min;
                m_ColorMax = max;
                m_GradientMin = null;
                m_GradientMax = null;
            }

            public MinMaxGradient(Gradient gradient)
            {
                m_Mode = ParticleSystemGradientMode.Gradient;
                m_ColorMin = Color.black;
                m_ColorMax = Color.black;
                m_GradientMin = null;
                m_GradientMax = gradient;
            }

            public Color color
            {
                get { return m_ColorMax; }
                set { m_ColorMax = value; }
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }

        public bool playOnAwake { get; set; } = true;

        public float playbackSpeed { get; set; } = 1f;

        // Until played or stopped, a system plays if it plays on awake and its object is active.
        public bool isPlaying
        {
            get
            {
                if (m_State == PlayState.Unset)
                {
                    return playOnAwake && gameObject != null && gameObject.activeInHierarchy;
                }
                return m_State == PlayState.Playing;
            }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.PlaySelf();
            }
        }

        private void PlaySelf()
        {
            if (m_State == PlayState.Playing)
            {
                return;
            }
            if (m_State != PlayState.Paused)
            {
                m_Time = 0f;
            }
            m_PlayedAt = Time.time;
            m_State = PlayState.Playing;
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_Time = 0f;
                ps.m_State = PlayState.Stopped;
            }
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.isPlaying)
                {
                    ps.m_Time = ps.RawTime();
                    ps.m_State = PlayState.Paused;
                }
            }
        }

        private float RawTime()
        {
            float t = m_Time;
            if (m_State == PlayState.Playing)
            {
                t += (Time.time - m_PlayedAt) * playbackSpeed;
            }
            return t;
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            if (!withChildren || gameObject == null)
            {
                return new ParticleSystem[] { this };
            }
            return gameObject.GetComponentsInChildren<ParticleSystem>(true);
        }
    }
}
