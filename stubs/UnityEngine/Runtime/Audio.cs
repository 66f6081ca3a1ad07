// Stand-in for Unity's UnityEngine.AudioClip, AudioSource and AudioListener (host engine API): plain state, nothing is simulated. Own code.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Linear = 1
    }

    public enum AudioDataLoadState
    {
        Loaded = 2
    }

    /// <summary>
    /// Sample data in memory. A clip made with Create holds lengthSamples * channels floats that GetData and
    /// SetData read and write; a clip loaded from a bundle is a blank placeholder with no samples.
    /// </summary>
    public sealed class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);

        public delegate void PCMSetPositionCallback(int position);

        private float[] m_Data = new float[0];
        private int m_DataOwnerId;
        private PCMReaderCallback m_Reader;
        private PCMSetPositionCallback m_SetPosition;
        private bool m_Stream;

        private AudioClip()
        {
            m_DataOwnerId = GetInstanceID();
            frequency = 44100;
            channels = 1;
            loadState = AudioDataLoadState.Loaded;
        }

        public int samples { get; private set; }

        public int channels { get; private set; }

        internal int frequency { get; private set; }

        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        /// <summary>
        /// Fixed at Loaded when the clip is constructed and never changed; Unity can also report
        /// other load states as clip data loads or unloads.
        /// </summary>
        internal AudioDataLoadState loadState { get; private set; }

        /// <summary>Writes interleaved samples at offsetSamples, wrapping round the clip.</summary>
        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (m_Stream || channels <= 0 || m_Data.Length == 0)
            {
                return false;
            }
            if (offsetSamples < 0 || offsetSamples >= samples)
            {
                throw new ArgumentException("AudioClip.SetData failed; invalid offsetSamples");
            }
            OwnData();
            int total = m_Data.Length;
            int start = offsetSamples * channels;
            int count = Math.Min(data.Length, total);
            for (int i = 0; i < count; i++)
            {
                m_Data[(start + i) % total] = data[i];
            }
            return true;
        }

        // Instantiate makes a shallow copy; the copy takes its own samples on its first write.
        private void OwnData()
        {
            if (m_DataOwnerId != GetInstanceID())
            {
                m_Data = (float[])m_Data.Clone();
                m_DataOwnerId = GetInstanceID();
            }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return Create(name, lengthSamples, channels, frequency, stream, null, null);
        }

        /// <summary>
        /// Makes a clip. A clip that is not streamed holds its samples; when a reader is given it is called to
        /// fill them. A streamed clip holds the callbacks only.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback)
        {
            if (name == null)
            {
                throw new NullReferenceException();
            }
            if (channels <= 0)
            {
                throw new ArgumentException("Number of channels in created clip must be greater than 0.");
            }
            if (lengthSamples <= 0)
            {
                throw new ArgumentException("Length of created clip must be larger than 0.");
            }
            if (frequency <= 0)
            {
                throw new ArgumentException("Frequency in created clip must be greater than 0.");
            }
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            clip.m_Stream = stream;
            clip.m_Reader = pcmreadercallback;
            clip.m_SetPosition = pcmsetpositioncallback;
            if (!stream)
            {
                clip.m_Data = new float[(long)lengthSamples * channels];
                if (pcmreadercallback != null)
                {
                    if (pcmsetpositioncallback != null)
                    {
                        pcmsetpositioncallback(0);
                    }
                    int chunk = 4096 * channels;
                    for (int pos = 0; pos < clip.m_Data.Length; pos += chunk)
                    {
                        float[] buffer = new float[Math.Min(chunk, clip.m_Data.Length - pos)];
                        pcmreadercallback(buffer);
                        Array.Copy(buffer, 0, clip.m_Data, pos, buffer.Length);
                    }
                }
            }
            return clip;
        }

        [Obsolete("The _3D argument of AudioClip is deprecated. Use the spatialBlend property of AudioSource instead to morph between 2D and 3D playback.")]
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return Create(name, lengthSamples, channels, frequency, stream);
        }
    }

    public class AudioBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Plays nothing; it keeps the play state. After Play it is playing until Stop or Pause or, for a clip that
    /// does not loop, until the clip's length (over |pitch|) has passed in Time.time.
    /// </summary>
    public class AudioSource : AudioBehaviour
    {
        private float m_Volume = 1f;
        private float m_Pitch = 1f;
        private bool m_Playing;
        private bool m_Paused;
        private float m_StartTime;
        private float m_PausedAt;
        private float m_OneShotEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        /// <summary>
        /// These spatial settings are only stored, and nothing reads them to change any sound.
        /// </summary>
        public float spatialBlend { get; set; }

        public bool spatialize { get; set; }

        public float spread { get; set; }

        public float minDistance { get; set; } = 1f;

        public float maxDistance { get; set; } = 500f;

        public AudioRolloffMode rolloffMode { get; set; }

        private float Rate
        {
            get { return Math.Abs(m_Pitch) < 1e-6f ? 0f : Math.Abs(m_Pitch); }
        }

        private float ClipLength
        {
            get { return clip == null ? 0f : clip.length; }
        }

        // Seconds of the clip played since the start (not wrapped).
        private float Elapsed
        {
            get
            {
                float now = m_Paused ? m_PausedAt : Time.time;
                return Math.Max(0f, now - m_StartTime) * Rate;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_Paused && Time.time < m_OneShotEnd)
                {
                    return true;
                }
                if (!m_Playing || m_Paused)
                {
                    return false;
                }
                if (loop || clip == null)
                {
                    return m_Playing;
                }
                if (Time.time < m_StartTime)
                {
                    return true;
                }
                if (Elapsed >= ClipLength)
                {
                    m_Playing = false;
                    return false;
                }
                return true;
            }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        internal void PlayDelayed(float delay)
        {
            if (clip == null)
            {
                return;
            }
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Time.time + Math.Max(0f, delay);
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_OneShotEnd = float.NegativeInfinity;
        }

        public void Pause()
        {
            if (m_Playing && !m_Paused && isPlaying)
            {
                m_Paused = true;
                m_PausedAt = Time.time;
            }
        }

        public void UnPause()
        {
            if (m_Paused)
            {
                m_StartTime += Time.time - m_PausedAt;
                m_Paused = false;
            }
        }

        internal override void ResetClonedState()
        {
            m_Playing = false;
            m_Paused = false;
            m_OneShotEnd = float.NegativeInfinity;
        }
    }

    /// <summary>The listener: its volume and pause flag are stored.</summary>
    public class AudioListener : AudioBehaviour
    {
    }
}
