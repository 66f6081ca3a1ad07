/*
 * Singleton component that passes share requests to native Android code and reports results back
 * through UnityAction fields assigned from outside. GetInstance attaches the component to an
 * existing scene object named "ShareSDKMgr" on first use and keeps that object across scene loads.
 * ShareResult and TakeScreenShot take plain arguments and invoke the matching callbacks.
 */
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// 微信、微博、QQ等第三方平台分享
    /// </summary>
    public class ShareSDKMgr : MonoBehaviour
    {
        /// <summary>
        /// Stays null until the first GetInstance call.
        /// </summary>
        private static ShareSDKMgr instance;

        public UnityEngine.Events.UnityAction LuaCallback_TakeScreenShot;
        public UnityEngine.Events.UnityAction LuaCallback_NotInstallApp;
        public UnityEngine.Events.UnityAction LuaCallback_ShareSuccess;
        public UnityEngine.Events.UnityAction<int> LuaCallback_ShareSuccessType;
        UnityEngine.ScreenOrientation lastOrientation = ScreenOrientation.LandscapeLeft;

        /// <summary>
        /// 获取实例
        /// </summary>
        public static ShareSDKMgr GetInstance()
        {
            if (instance == null)
            {
                // The object must already exist in the scene. Only the component is added here.
                GameObject ShareSDKMgrObj = GameObject.Find("ShareSDKMgr");
                instance = ShareSDKMgrObj.AddComponent<ShareSDKMgr>();
                instance.InitOnce();
                DontDestroyOnLoad(ShareSDKMgrObj);
            }

            return instance;
        }

        private void InitOnce()
        {
        }

        /// <summary>
        /// 分享图片
        /// </summary>
        /// <param name="shareTitle">标题</param>
        /// <param name="shareText">文字</param>
        /// <param name="imagePath">图片地址</param>
        public void ShareImage(string shareTitle, string shareText, string imagePath, int sharePlatform, string shareUrl)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaObject currentActivity;
                // The using block disposes the UnityPlayer class wrapper after reading
                // currentActivity. The activity reference is kept for the call below.
                using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                }
                // Only the image path and the platform code reach the Java ShareImage method.
                currentActivity.Call("ShareImage", imagePath, sharePlatform);

            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
        }

        /// <summary>
        /// 分享回调
        /// </summary>
        public void ShareResult(string result)
        {
            // "1" means the app is not installed. Any other string is parsed as an integer and
            // passed on as the share type, so "3" yields 3.
            if (result == "1")
            {
                LuaCallback_NotInstallApp();
            }
            else
            {
                LuaCallback_ShareSuccessType((int.Parse(result)));
            }

        }

        /// <summary>
        /// 截屏
        /// </summary>
        public void TakeScreenShot()
        {
            // Without an assigned callback, this call does nothing.
            if (LuaCallback_TakeScreenShot != null)
            {
                LuaCallback_TakeScreenShot();
            }
        }
    }

}
