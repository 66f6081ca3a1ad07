/*
 * Singleton bridge to the channel SDK. On Android each call is forwarded by method name to the
 * current Unity activity; on other platforms the calls only log or do nothing. SDK readiness is
 * the IsSDKLegal flag, which nothing in this class sets.
 */
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// 渠道 SDK 的 C# 入口：Android 上转给当前 Activity，其他平台只记录状态
    /// </summary>
    public class OneSDK
    {
        private static OneSDK instance;

        /// <summary>
        /// SDK 初始化回调给出的结果，只有 "success" 才算合法
        /// </summary>
        public bool IsSDKLegal { get; set; }

        public static OneSDK GetInstance()
        {
            if (instance == null)
            {
                instance = new OneSDK();
            }
            return instance;
        }

        private static bool IsAndroid
        {
            get { return Application.platform == RuntimePlatform.Android; }
        }

        private AndroidJavaObject GetActivity()
        {
            // The activity is looked up again on every call, not cached.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            return jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        /// <summary>
        /// 通知 SDK Unity 已启动，SDK 初始化后回调 OnSDKInit
        /// </summary>
        public void UnityInitFinished()
        {
            if (IsAndroid)
            {
                // Other platforms send nothing, so no SDK init result comes back on them.
                GetActivity().Call("UnityInitFinished");
            }
        }

        public bool IsSDKInit()
        {
            // Same as reading IsSDKLegal, which is false until something sets it.
            return IsSDKLegal;
        }

        /// <summary>
        /// 只带事件名的打点
        /// </summary>
        public void LogEventOnlyName(string eventName, int count)
        {
            if (IsAndroid)
            {
                GetActivity().Call("LogEventOnlyName", eventName, count);
            }
            else
            {
                Debug.Log("LogEvent " + eventName + " " + count);
            }
        }

        public string GetPacketName()
        {
            // The application identifier from the build settings, the same on every platform.
            return Application.identifier;
        }
    }
}
