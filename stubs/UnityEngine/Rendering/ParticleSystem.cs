// Stand-in for Unity's UnityEngine.ParticleSystem (host engine API): play state and settings are stored, no particles are simulated. Own code.
using System;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode
    {
        Constant = 0,
        Curve = 1,
        TwoCurves = 2,
        TwoConstants = 3
    }

    public enum ParticleSystemGradientMode
    {
        Color = 0,
        Gradient = 1,
        TwoColors = 2,
        TwoGradients = 3,
        RandomColor = 4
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

            public ParticleSystemCurveMode mode
            {
                get { return m_Mode; }
                set { m_Mode = value; }
            }

            public float constant
            {
                get { return m_ConstantMax; }
                set { m_ConstantMax = value; }
            }

            public float constantMin
            {
                get { return m_ConstantMin; }
                set { m_ConstantMin = value; }
            }

            public float constantMax
            {
                get { return m_ConstantMax; }
                set { m_ConstantMax = value; }
            }

            public float curveMultiplier
            {
                get { return m_Multiplier; }
                set { m_Multiplier = value; }
            }

            public AnimationCurve curve
            {
                get { return m_CurveMax; }
                set { m_CurveMax = value; }
            }

            public AnimationCurve curveMin
            {
                get { return m_CurveMin; }
                set { m_CurveMin = value; }
            }

            public AnimationCurve curveMax
            {
                get { return m_CurveMax; }
                set { m_CurveMax = value; }
            }

            public float Evaluate(float time)
            {
                return Evaluate(time, 1f);
            }

            public float Evaluate(float time, float lerpFactor)
            {
                switch (m_Mode)
                {
                    case ParticleSystemCurveMode.TwoConstants:
                        return Mathf.Lerp(m_ConstantMin, m_ConstantMax, lerpFactor);
                    case ParticleSystemCurveMode.Curve:
                        return m_CurveMax == null ? 0f : m_CurveMax.Evaluate(time) * m_Multiplier;
                    case ParticleSystemCurveMode.TwoCurves:
                        float a = m_CurveMin == null ? 0f : m_CurveMin.Evaluate(time);
                        float b = m_CurveMax == null ? 0f : m_CurveMax.Evaluate(time);
                        return Mathf.Lerp(a, b, lerpFactor) * m_Multiplier;
                    default:
                        return m_ConstantMax;
                }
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

            public ParticleSystemGradientMode mode
            {
                get { return m_Mode; }
                set { m_Mode = value; }
            }

            public Color color
            {
                get { return m_ColorMax; }
                set { m_ColorMax = value; }
            }

            public Color colorMin
            {
                get { return m_ColorMin; }
                set { m_ColorMin = value; }
            }

            public Color colorMax
            {
                get { return m_ColorMax; }
                set { m_ColorMax = value; }
            }

            public Gradient gradient
            {
                get { return m_GradientMax; }
                set { m_GradientMax = value; }
            }

            public Gradient gradientMin
            {
                get { return m_GradientMin; }
                set { m_GradientMin = value; }
            }

            public Gradient gradientMax
            {
                get { return m_GradientMax; }
                set { m_GradientMax = value; }
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }

        // A view of the system's main settings, as in Unity: setting a member writes through to the system.
        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public float duration
            {
                get { return m_System.m_Duration; }
                set { m_System.m_Duration = value; }
            }

            public bool loop
            {
                get { return m_System.loop; }
                set { m_System.loop = value; }
            }

            public bool playOnAwake
            {
                get { return m_System.playOnAwake; }
                set { m_System.playOnAwake = value; }
            }

            public MinMaxCurve startDelay
            {
                get { return m_System.m_StartDelay; }
                set { m_System.m_StartDelay = value; }
            }

            public float simulationSpeed
            {
                get { return m_System.playbackSpeed; }
                set { m_System.playbackSpeed = value; }
            }

            public MinMaxCurve startLifetime
            {
                get { return m_System.m_StartLifetime; }
                set { m_System.m_StartLifetime = value; }
            }

            public MinMaxCurve startSpeed
            {
                get { return m_System.m_StartSpeed; }
                set { m_System.m_StartSpeed = value; }
            }

            public MinMaxCurve startSize
            {
                get { return m_System.m_StartSize; }
                set { m_System.m_StartSize = value; }
            }

            public MinMaxCurve startRotation
            {
                get { return m_System.m_StartRotation; }
                set { m_System.m_StartRotation = value; }
            }

            public MinMaxGradient startColor
            {
                get { return m_System.m_StartColor; }
                set { m_System.m_StartColor = value; }
            }

            public ParticleSystemSimulationSpace simulationSpace
            {
                get { return m_System.simulationSpace; }
                set { m_System.simulationSpace = value; }
            }

            public ParticleSystemScalingMode scalingMode
            {
                get { return m_System.scalingMode; }
                set { m_System.scalingMode = value; }
            }

            public int maxParticles
            {
                get { return m_System.maxParticles; }
                set { m_System.maxParticles = value; }
            }
        }

        private float m_Duration = 5f;
        private MinMaxCurve m_StartDelay = new MinMaxCurve(0f);
        private MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);
        private MinMaxCurve m_StartSpeed = new MinMaxCurve(5f);
        private MinMaxCurve m_StartSize = new MinMaxCurve(1f);
        private MinMaxCurve m_StartRotation = new MinMaxCurve(0f);
        private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public float duration
        {
            get { return m_Duration; }
        }

        public bool loop { get; set; } = true;

        public bool playOnAwake { get; set; } = true;

        public float playbackSpeed { get; set; } = 1f;

        public float startDelay
        {
            get { return m_StartDelay.constant; }
            set { m_StartDelay = value; }
        }

        public float startLifetime
        {
            get { return m_StartLifetime.constant; }
            set { m_StartLifetime = value; }
        }

        public float startSpeed
        {
            get { return m_StartSpeed.constant; }
            set { m_StartSpeed = value; }
        }

        public float startSize
        {
            get { return m_StartSize.constant; }
            set { m_StartSize = value; }
        }

        public Color startColor
        {
            get { return m_StartColor.color; }
            set { m_StartColor = value; }
        }

        public ParticleSystemSimulationSpace simulationSpace { get; set; } = ParticleSystemSimulationSpace.Local;

        public ParticleSystemScalingMode scalingMode { get; set; } = ParticleSystemScalingMode.Local;

        public int maxParticles { get; set; } = 1000;

        // No particles are simulated.
        public int particleCount
        {
            get { return 0; }
        }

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

        public bool isPaused
        {
            get { return m_State == PlayState.Paused; }
        }

        public bool isStopped
        {
            get { return !isPlaying && !isPaused; }
        }

        public bool isEmitting
        {
            get { return isPlaying; }
        }

        // Seconds into the cycle: the playing time scaled by the playback speed, wrapped when looping.
        public float time
        {
            get
            {
                float t = m_Time;
                if (m_State == PlayState.Playing)
                {
                    t += (Time.time - m_PlayedAt) * playbackSpeed;
                }
                if (m_Duration <= 0f)
                {
                    return 0f;
                }
                return loop ? t % m_Duration : Math.Min(t, m_Duration);
            }
            set
            {
                m_Time = Math.Max(0f, value);
                m_PlayedAt = Time.time;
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

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
        }

        public void Simulate(float t)
        {
            Simulate(t, true, true);
        }

        public void Simulate(float t, bool withChildren)
        {
            Simulate(t, withChildren, true);
        }

        // Advances the clock by t seconds (from the start when restart is true) and leaves the system paused.
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                float baseTime = restart ? 0f : ps.RawTime();
                ps.m_Time = baseTime + Math.Max(0f, t);
                ps.m_State = PlayState.Paused;
            }
        }

        public bool IsAlive()
        {
            return IsAlive(true);
        }

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.isPlaying || ps.isPaused)
                {
                    return true;
                }
            }
            return false;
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
