// Stands in for the YouMe voice SDK's YouMeVoiceAPI: no voice server and no audio. Settings are kept and read back;
// Init, joining and leaving answer at once through UnitySendMessage-style calls to the callback GameObject
// ("OnEvent" with "event,errorCode,channel,param"), as the SDK reports them.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace YouMe
{
    public class YouMeVoiceAPI
    {
        private static YouMeVoiceAPI s_Instance;

        private string m_CallbackName = string.Empty;
        private bool m_Inited;
        private readonly List<string> m_Channels = new List<string>();
        private bool m_SpeakerMute;
        private bool m_MicMute;
        private uint m_Volume = 100;
        private bool m_UseMobileNetwork = true;
        private int m_RequestId;

        public static YouMeVoiceAPI GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new YouMeVoiceAPI();
            }
            return s_Instance;
        }

        public void SetCallback(string strObjName)
        {
            m_CallbackName = strObjName;
        }

        /// <summary>Accepted at once; INIT_OK follows, or INIT_FAILED with INVALID_PARAM when the key or secret is empty.</summary>
        public YouMeErrorCode Init(string strAppKey, string strAPPSecret, YOUME_RTC_SERVER_REGION serverRegionId, string strExtServerRegionName)
        {
            if (m_Inited)
            {
                return YouMeErrorCode.YOUME_ERROR_WRONG_STATE;
            }
            if (string.IsNullOrEmpty(strAppKey) || string.IsNullOrEmpty(strAPPSecret))
            {
                Send(YouMeEvent.YOUME_EVENT_INIT_FAILED, YouMeErrorCode.YOUME_ERROR_INVALID_PARAM, string.Empty, string.Empty);
                return YouMeErrorCode.YOUME_SUCCESS;
            }
            m_Inited = true;
            Send(YouMeEvent.YOUME_EVENT_INIT_OK, YouMeErrorCode.YOUME_SUCCESS, string.Empty, string.Empty);
            return YouMeErrorCode.YOUME_SUCCESS;
        }

        public YouMeErrorCode UnInit()
        {
            m_Inited = false;
            m_Channels.Clear();
            return YouMeErrorCode.YOUME_SUCCESS;
        }

        public YouMeErrorCode JoinChannelSingleMode(string strUserID, string strChannelID, YouMeUserRole userRole, bool bCheckRoomExist)
        {
            return Join(strUserID, strChannelID);
        }

        public YouMeErrorCode JoinChannelMultiMode(string strUserID, string strChannelID, bool bCheckRoomExist)
        {
            return Join(strUserID, strChannelID);
        }

        private YouMeErrorCode Join(string strUserID, string strChannelID)
        {
            if (!m_Inited)
            {
                return YouMeErrorCode.YOUME_ERROR_NOT_INIT;
            }
            if (string.IsNullOrEmpty(strUserID) || string.IsNullOrEmpty(strChannelID))
            {
                return YouMeErrorCode.YOUME_ERROR_INVALID_PARAM;
            }
            if (!m_Channels.Contains(strChannelID))
            {
                m_Channels.Add(strChannelID);
            }
            Send(YouMeEvent.YOUME_EVENT_JOIN_OK, YouMeErrorCode.YOUME_SUCCESS, strChannelID, strUserID);
            return YouMeErrorCode.YOUME_SUCCESS;
        }

        public YouMeErrorCode SpeakToChannel(string strChannelID)
        {
            return InChannel(strChannelID);
        }

        public YouMeErrorCode LeaveChannelMultiMode(string strChannelID)
        {
            YouMeErrorCode code = InChannel(strChannelID);
            if (code == YouMeErrorCode.YOUME_SUCCESS)
            {
                m_Channels.Remove(strChannelID);
                Send(YouMeEvent.YOUME_EVENT_LEAVED_ONE, YouMeErrorCode.YOUME_SUCCESS, strChannelID, string.Empty);
            }
            return code;
        }

        public YouMeErrorCode LeaveChannelAll()
        {
            if (!m_Inited)
            {
                return YouMeErrorCode.YOUME_ERROR_NOT_INIT;
            }
            m_Channels.Clear();
            Send(YouMeEvent.YOUME_EVENT_LEAVED_ALL, YouMeErrorCode.YOUME_SUCCESS, string.Empty, string.Empty);
            return YouMeErrorCode.YOUME_SUCCESS;
        }

        public YouMeErrorCode SetWhiteUserList(string strChannelID, string strWhiteUserList)
        {
            return InChannel(strChannelID);
        }

        public YouMeErrorCode SetOutputToSpeaker(bool bOutputToSpeaker)
        {
            return Inited();
        }

        public void SetSpeakerMute(bool mute)
        {
            m_SpeakerMute = mute;
        }

        public bool GetSpeakerMute()
        {
            return m_SpeakerMute;
        }

        public void SetMicrophoneMute(bool mute)
        {
            m_MicMute = mute;
        }

        public bool GetMicrophoneMute()
        {
            return m_MicMute;
        }

        public void SetAutoSendStatus(bool bAutoSend)
        {
        }

        public void SetVolume(uint uiVolume)
        {
            m_Volume = uiVolume;
        }

        public int GetVolume()
        {
            return (int)m_Volume;
        }

        public void SetUseMobileNetworkEnabled(bool bEnabled)
        {
            m_UseMobileNetwork = bEnabled;
        }

        public bool GetUseMobileNetworkEnabled()
        {
            return m_UseMobileNetwork;
        }

        public YouMeErrorCode SetOtherMicMute(string strUserID, bool mute)
        {
            return Inited();
        }

        public YouMeErrorCode SetOtherSpeakerMute(string strUserID, bool mute)
        {
            return Inited();
        }

        public YouMeErrorCode SetListenOtherVoice(string strUserID, bool on)
        {
            return Inited();
        }

        public YouMeErrorCode PauseChannel()
        {
            return Inited();
        }

        public YouMeErrorCode ResumeChannel()
        {
            return Inited();
        }

        public YouMeErrorCode SetVadCallbackEnabled(bool enabled)
        {
            return Inited();
        }

        /// <summary>Nothing is played; a file that is not there gives BGM_FAILED.</summary>
        public YouMeErrorCode PlayBackgroundMusic(string strFilePath, bool bRepeat)
        {
            if (!m_Inited)
            {
                return YouMeErrorCode.YOUME_ERROR_NOT_INIT;
            }
            if (!File.Exists(strFilePath))
            {
                Send(YouMeEvent.YOUME_EVENT_BGM_FAILED, YouMeErrorCode.YOUME_ERROR_FILE_NOT_EXIST, string.Empty, strFilePath);
                return YouMeErrorCode.YOUME_ERROR_FILE_NOT_EXIST;
            }
            return YouMeErrorCode.YOUME_SUCCESS;
        }

        public YouMeErrorCode StopBackgroundMusic()
        {
            return Inited();
        }

        public YouMeErrorCode SetBackgroundMusicVolume(int vol)
        {
            return Inited();
        }

        public YouMeErrorCode SetHeadsetMonitorOn(bool micEnabled, bool bgmEnabled)
        {
            return Inited();
        }

        public YouMeErrorCode SetReverbEnabled(bool enabled)
        {
            return Inited();
        }

        public void SetRecordingTimeMs(uint timeMs)
        {
        }

        public void SetPlayingTimeMs(uint timeMs)
        {
        }

        public void SetServerRegion(YOUME_RTC_SERVER_REGION regionId, string strExtRegionName)
        {
        }

        public void SetServerRegion(string[] regionNames)
        {
        }

        public void SetToken(string strToken)
        {
        }

        public YouMeErrorCode GetChannelUserList(string strChannelID, int maxCount, bool notifyMemChange)
        {
            return InChannel(strChannelID);
        }

        public YouMeErrorCode KickOtherFromChannel(string strUserID, string strChannelID, int lastTime)
        {
            return InChannel(strChannelID);
        }

        /// <summary>There is no REST server: the request gets an id and no answer comes.</summary>
        public YouMeErrorCode RequestRestApi(string strCommand, string strQueryBody, ref int requestID)
        {
            if (!m_Inited)
            {
                return YouMeErrorCode.YOUME_ERROR_NOT_INIT;
            }
            requestID = ++m_RequestId;
            return YouMeErrorCode.YOUME_SUCCESS;
        }

        private YouMeErrorCode Inited()
        {
            return m_Inited ? YouMeErrorCode.YOUME_SUCCESS : YouMeErrorCode.YOUME_ERROR_NOT_INIT;
        }

        private YouMeErrorCode InChannel(string strChannelID)
        {
            if (!m_Inited)
            {
                return YouMeErrorCode.YOUME_ERROR_NOT_INIT;
            }
            return m_Channels.Contains(strChannelID) ? YouMeErrorCode.YOUME_SUCCESS : YouMeErrorCode.YOUME_ERROR_WRONG_STATE;
        }

        private void Send(YouMeEvent evt, YouMeErrorCode code, string channel, string param)
        {
            GameObject go = GameObject.Find(m_CallbackName);
            if (go != null)
            {
                // SendMessage runs OnEvent before Init, a join or a leave returns. The SDK's
                // UnitySendMessage calls are queued and handled on the main thread on a later
                // frame.
                go.SendMessage("OnEvent", string.Format("{0},{1},{2},{3}", (int)evt, (int)code, channel, param), SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
