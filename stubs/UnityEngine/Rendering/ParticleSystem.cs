// Stand-in for Unity's UnityEngine.ParticleSystem (host engine API): play state and settings are stored, no particles are simulated. Own code.

namespace UnityEngine
{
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
            // Only the play state is kept. No particles are emitted or simulated, unlike Unity.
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
