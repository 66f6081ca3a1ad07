// Stands in for RenderHeads AVPro Video's MediaPlayer component (RenderHeads.Media.AVProVideo): nothing is decoded
// or shown. Opening a file that exists raises MetaDataReady, ReadyToPlay and FirstFrameReady; with auto-play it
// raises Started, and FinishedPlaying on the next frame (a zero-length video). A missing file raises Error.
using System.IO;
using UnityEngine;
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo
{
    public enum ErrorCode
    {
        None = 0,
        LoadFailed = 100,
    }

    public class MediaPlayerEvent : UnityEvent<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode>
    {
        public enum EventType
        {
            MetaDataReady,
            ReadyToPlay,
            Started,
            FirstFrameReady,
            FinishedPlaying,
            Closing,
            Error,
        }
    }

    public class MediaPlayer : MonoBehaviour
    {
        public enum FileLocation
        {
            RelativeToStreamingAssetsFolder,
            RelativeToDataFolder,
            RelativeToPeristentDataFolder,
        }

        private readonly MediaPlayerEvent m_Events = new MediaPlayerEvent();
        private bool m_Playing;
        private bool m_Finish;

        public MediaPlayerEvent Events
        {
            get { return m_Events; }
        }

        internal string VideoPath { get; private set; }

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            string full = path;
            if (location == FileLocation.RelativeToStreamingAssetsFolder)
            {
                full = Path.Combine(Application.streamingAssetsPath, path);
            }
            else if (location == FileLocation.RelativeToDataFolder)
            {
                full = Path.Combine(Application.dataPath, path);
            }
            else if (location == FileLocation.RelativeToPeristentDataFolder)
            {
                full = Path.Combine(Application.persistentDataPath, path);
            }
            VideoPath = full;
            if (!File.Exists(full))
            {
                m_Events.Invoke(this, MediaPlayerEvent.EventType.Error, ErrorCode.LoadFailed);
                return false;
            }
            // Every event here is raised inside this call, before it returns, so listeners run
            // while the caller is still opening; AVPro Video raises them later from its per-frame
            // update as the media loads.
            m_Events.Invoke(this, MediaPlayerEvent.EventType.MetaDataReady, ErrorCode.None);
            m_Events.Invoke(this, MediaPlayerEvent.EventType.ReadyToPlay, ErrorCode.None);
            m_Events.Invoke(this, MediaPlayerEvent.EventType.FirstFrameReady, ErrorCode.None);
            if (autoPlay)
            {
                Play();
            }
            return true;
        }

        public void Play()
        {
            if (VideoPath != null && !m_Playing)
            {
                m_Playing = true;
                m_Finish = true;
                m_Events.Invoke(this, MediaPlayerEvent.EventType.Started, ErrorCode.None);
            }
        }

        public void CloseVideo()
        {
            if (VideoPath != null)
            {
                m_Events.Invoke(this, MediaPlayerEvent.EventType.Closing, ErrorCode.None);
            }
            VideoPath = null;
            m_Playing = false;
            m_Finish = false;
        }

        private void Update()
        {
            if (m_Finish)
            {
                m_Finish = false;
                m_Playing = false;
                m_Events.Invoke(this, MediaPlayerEvent.EventType.FinishedPlaying, ErrorCode.None);
            }
        }
    }
}
