/*
 * Device features for the game: on Android each call goes to the method of the same name on the
 * current Activity, found through UnityPlayer.currentActivity. Elsewhere a call either falls back
 * to a Unity API or does nothing. The two brightness methods share mOriginalBrightness, so
 * BrightnessRecover only acts after a BrightnessSetValue call.
 */
using System;
using UnityEngine;

/// <summary>
/// 通用 SDK 接口：Android 上转给当前 Activity 的 Java 方法，其他平台用 Unity 自己的接口或不做事
/// </summary>
public class CommonUseSDK
{
    /// <summary>
    /// A negative value means no brightness is saved.
    /// </summary>
    private static float mOriginalBrightness = -1f;

    /// <summary>
    /// The Activity is looked up again on every call and is not kept.
    /// </summary>
    private static AndroidJavaObject GetActivity()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    private static bool IsAndroid
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    /// <summary>
    /// 设置屏幕亮度（0~1），第一次设置前记下原亮度供 BrightnessRecover 恢复
    /// </summary>
    public static void BrightnessSetValue(float value)
    {
        // Only the first set after a recover saves a value, so repeated sets still restore the
        // brightness from before the first one.
        if (mOriginalBrightness < 0)
        {
            mOriginalBrightness = Screen.brightness;
        }
        if (IsAndroid)
        {
            GetActivity().Call("BrightnessSetValue", value);
        }
        // This also runs on Android, after the Java call.
        Screen.brightness = value;
    }

    public static void BrightnessRecover()
    {
        if (mOriginalBrightness < 0)
        {
            return;
        }
        if (IsAndroid)
        {
            GetActivity().Call("BrightnessRecover");
        }
        Screen.brightness = mOriginalBrightness;
        // Clearing the saved value lets the next BrightnessSetValue save a fresh one.
        mOriginalBrightness = -1f;
    }

    /// <summary>
    /// 连续做两次 URL 编码
    /// </summary>
    public static string UrlEncodeTwice(string str)
    {
        // The second pass escapes the percent signs from the first, so a space becomes %20 and
        // then %2520.
        return Uri.EscapeDataString(Uri.EscapeDataString(str));
    }

    public static string GetDeviceModel()
    {
        return SystemInfo.deviceModel;
    }

    public static void UpLoadFile(string filePath, string url)
    {
        if (IsAndroid)
        {
            GetActivity().Call("UpLoadFile", filePath, url);
        }
    }

    public static void InitAliYunByData(string accessKeyId, string accessKeySecret, string endPoint, string bucketName)
    {
        if (IsAndroid)
        {
            GetActivity().Call("InitAliYunByData", accessKeyId, accessKeySecret, endPoint, bucketName);
        }
    }

    public static bool IsSimulator()
    {
        if (IsAndroid)
        {
            return GetActivity().Call<bool>("IsSimulator");
        }
        return false;
    }

    /// <summary>
    /// 申请定位权限
    /// </summary>
    public static void AskLocalPermission()
    {
        if (IsAndroid)
        {
            GetActivity().Call("AskLocalPermission");
        }
    }

    /// <summary>
    /// 申请摄像头权限（扫码前调用）
    /// </summary>
    public static void AskCameraPermission()
    {
        if (IsAndroid)
        {
            GetActivity().Call("AskCameraPermission");
            // Returning here keeps Android away from the Unity authorization path below.
            return;
        }
        // The request is made only while webcam access is not yet granted.
        if (!Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            Application.RequestUserAuthorization(UserAuthorization.WebCam);
        }
    }
}
