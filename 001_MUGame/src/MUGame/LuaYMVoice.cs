using UnityEngine;
using UnityEngine.SceneManagement;
using LuaInterface;

using YouMe;

namespace MUGame
{
    public class LuaYMVoice
    {
        private static LuaYMVoice luaYMVoice;

        public static LuaYMVoice GetInstance()
        {
            if (luaYMVoice == null)
            {
                luaYMVoice = new LuaYMVoice();
                luaYMVoice.SetCallBack();
            }
            return luaYMVoice;
        }

        private YouMeVoiceAPI YMVoiceAPI { get { return YouMeVoiceAPI.GetInstance(); } }

        private GameObject YMVoiceListener;

        private void SetCallBack()
        {
            YMVoiceListener = new GameObject("YMVoiceListener");
            YMVoiceListener.AddComponent<YMVoiceCallBack>();

            
            GameObject.DontDestroyOnLoad(YMVoiceListener);
            YMVoiceAPI.SetCallback("YMVoiceListener");
        }

        public void AddLuaTable(LuaTable luatable)
        {
            YMVoiceCallBack yc1 = YMVoiceListener.GetComponent<YMVoiceCallBack>();
            if (yc1 != null)
            {
                yc1.AddLuaTable(luatable);
            }
            else
            {
                Debug.LogError("请先初始化YMVoice");
            }
        }

        public int Init(string strAppKey, string strAPPSecret, int serverRegionId, string strExtServerRegionName)
        {
            return (int)YMVoiceAPI.Init(strAppKey, strAPPSecret, (YOUME_RTC_SERVER_REGION)serverRegionId, strExtServerRegionName);
        }

        public int JoinChannelSingleMode(string strUserID, string strChannelID, int userRole, bool bCheckRoomExist)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.JoinChannelSingleMode(strUserID, strChannelID, (YouMeUserRole)userRole, bCheckRoomExist);
#endif
        }


        public int JoinChannelMultiMode(string strUserID, string strChannelID, bool bCheckRoomExist)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.JoinChannelMultiMode(strUserID, strChannelID, bCheckRoomExist);
#endif
        }


        public int SpeakToChannel(string strChannelID)
        {
            return (int)YMVoiceAPI.SpeakToChannel(strChannelID);
        }

        public int LeaveChannelMultiMode(string strChannelID)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.LeaveChannelMultiMode(strChannelID);
#endif
        }

        public int LeaveChannelAll()
        {
            return (int)YMVoiceAPI.LeaveChannelAll();
        }

        public int SetWhiteUserList(string strChannelID, string strWhiteUserList)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.SetWhiteUserList(strChannelID, strWhiteUserList);
#endif
        }

        public int SetOutputToSpeaker(bool bOutputToSpeaker)
        {
            return (int)YMVoiceAPI.SetOutputToSpeaker(bOutputToSpeaker);
        }

        public void SetSpeakerMute(bool mute)
        {
            YMVoiceAPI.SetSpeakerMute(mute);
        }

        public bool GetSpeakerMute()
        {
            return YMVoiceAPI.GetSpeakerMute();
        }

        public void SetMicrophoneMute(bool mute)
        {
            YMVoiceAPI.SetMicrophoneMute(mute);
        }

        public bool GetMicrophoneMute()
        {
            return YMVoiceAPI.GetMicrophoneMute();
        }

        public void SetAutoSendStatus(bool bAutoSend)
        {
            YMVoiceAPI.SetAutoSendStatus(bAutoSend);
        }

        public void SetVolume(uint uiVolume)
        {
            YMVoiceAPI.SetVolume(uiVolume);
        }

        public int GetVolume()
        {
            return YMVoiceAPI.GetVolume();
        }

        public void SetUseMobileNetworkEnabled(bool bEnabled)
        {
            YMVoiceAPI.SetUseMobileNetworkEnabled(bEnabled);
        }

        public bool GetUseMobileNetworkEnabled()
        {
            return YMVoiceAPI.GetUseMobileNetworkEnabled();
        }

        public int SetOtherMicMute(string userID, bool mute)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.SetOtherMicMute(userID, mute);
#endif
        }

        public int SetOtherSpeakerMute(string userID, bool mute)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.SetOtherSpeakerMute(userID, mute);
#endif
        }

        public int SetListenOtherVoice(string userID, bool isOn)
        {
            return (int)YMVoiceAPI.SetListenOtherVoice(userID, isOn);
        }

        public int PauseChannel()
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.PauseChannel();
#endif
        }

        public int ResumeChannel()
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.ResumeChannel();
#endif
        }

        public int SetVadCallbackEnabled(bool enabled)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.SetVadCallbackEnabled(enabled);
#endif
        }

        public int PlayBackgroundMusic(string pFilePath, bool bRepeat)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.PlayBackgroundMusic(pFilePath, bRepeat);
#endif
        }

        public void StopBackgroundMusic()
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
#else
            YMVoiceAPI.StopBackgroundMusic();
#endif
        }

        public int SetBackgroundMusicVolume(int vol)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.SetBackgroundMusicVolume(vol);
#endif
        }

        public int SetHeadsetMonitorOn(bool micEnabled, bool bgmEnabled = true)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.SetHeadsetMonitorOn(micEnabled, bgmEnabled);
#endif
        }

        public int SetReverbEnabled(bool enabled)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.SetReverbEnabled(enabled);
#endif
        }

        public void SetRecordingTimeMs(uint timeMs)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
#else
            YMVoiceAPI.SetRecordingTimeMs(timeMs);
#endif
        }

        public void SetPlayingTimeMs(uint timeMs)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
#else
            YMVoiceAPI.SetPlayingTimeMs(timeMs);
#endif
        }

        public void SetServerRegion(int regionId, string strExtRegionName)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
#else
            YMVoiceAPI.SetServerRegion((YOUME_RTC_SERVER_REGION)regionId, strExtRegionName);
#endif
        }


        public void SetServerRegion(string[] regionNames)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
#else
            YMVoiceAPI.SetServerRegion(regionNames);
#endif
        }


        public void SetToken(string strToken)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
#else
            YMVoiceAPI.SetToken(strToken);
#endif
        }

        public int GetChannelUserList(string channelID, int maxCount, bool notifyMemChange)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.GetChannelUserList(channelID, maxCount, notifyMemChange);
#endif
        }

        public int KickOtherFromChannel(string userID, string channelID, int lastTime)
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.KickOtherFromChannel(userID, channelID, lastTime);
#endif
        }

        public int RequestRestApi(string command, string queryBody)
        {
            int requestID = 0;
            int returnValue = (int)YouMeVoiceAPI.GetInstance().RequestRestApi(command, queryBody, ref requestID);
            return returnValue;
        }

        public int UnInit()
        {
#if UNITY_WEBGL
            UnityEngine.Debug.Log("webgl");
            return 0;
#else
            return (int)YMVoiceAPI.UnInit();
#endif
        }

    }
}
