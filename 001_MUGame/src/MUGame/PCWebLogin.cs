/*
 * Runs a web-view login on PC and hands the resulting access token and player id to a callback.
 * GetInstance builds one persistent object holding both this component and a WWebView, then
 * subscribes to the view's navigation events. Login opens the login page. Each completed
 * navigation is then scanned for the callback address. When it is found, the two values are cut
 * out of the query text and passed to LuaCallback_LoginResult.
 */
using MUGame;
using System;
using ICODES.STUDIO.WWebView;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Net.NetworkInformation;

namespace MUGame
{
    public class PCWebLogin : MonoBehaviour  {
        private static PCWebLogin instance = null;


        //登录开始
        private const string URL_LOGIN_BEGIN = "https://passport.login.example/login?appId=YOUR_APP_ID&t=1533201780568&location=https%3A%2F%2Fpassport.login.example%2Ftwwebsdk%2Fcallback&loginType=player&gameId=YOUR_GAME_ID&encrypt=YOUR_ENCRYPT_KEY";
        //登录的回调
        private const string URL_LOGIN_CALLBACK = "https://passport.login.example/twwebsdk/callback";
        //登录浏览器
        private static WWebView webView = null;
        public UnityAction<String, String> LuaCallback_LoginResult;

        public static PCWebLogin GetInstance()
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("PCWebLogin");
                instance = obj.AddComponent<PCWebLogin>();
                webView = obj.AddComponent<WWebView>();
                DontDestroyOnLoad(obj);

                // Init must run only after webView is assigned, because it subscribes to that
                // instance's events. Calling it earlier would throw a NullReferenceException on
                // the still-null static field.
                instance.Init();
            }
            return instance;
        }

        private void Init()
        {
            webView.OnStartNavigation += this.OnStartNavigation;
            webView.OnNavigationCompleted += this.OnNavigationCompleted;
        }
    

        //开始登录
        public void Login()
        {
            // Navigation is skipped when the web view component is missing.
            if (webView)
            {
                webView.Navigate(URL_LOGIN_BEGIN);
            }
        }

        //释放
        public void Release()
        {
            // There is no null check here, so GetInstance must have run before Release.
            webView.Destroy();
        }





        //网页开始访问
        protected virtual void OnStartNavigation(WWebView webView, string url)
        {
        }

        //网页访问结束
        protected virtual void OnNavigationCompleted(WWebView webView, string data)
        {
            try
            {
                //解析字符串
                //页面正在加载自动跳转会引发OnNavigationCompleted回调发送空url请求,放置其数组越界拦截进行异常处理。
                string str = data;
                // Pages whose text does not contain the callback address are ignored.
                int pos = str.IndexOf(URL_LOGIN_CALLBACK);   //如果回调开始
                if (pos == -1)
                {

                }
                else
                {
                    pos = str.IndexOf("accessToken");
                    // pos + 12 skips the 11 characters of accessToken plus one separator. For
                    // "...accessToken=abc&playerId=42", headPos lands on the a and tailPos on the
                    // &, giving "abc". If no & follows the token, tailPos is -1, Substring throws,
                    // and the catch below logs it without calling back.
                    int headPos = pos + 12;
                    int tailPos = str.IndexOf("&", headPos);
                    String accessToken = str.Substring(headPos, tailPos - headPos);
                    pos = str.IndexOf("playerId");
                    headPos = pos + 9;
                    tailPos = str.IndexOf("&", headPos);
                    // playerId may end the string, so a missing & means read to the end. With
                    // "&playerId=42" at the end, pos + 9 skips playerId and its separator and
                    // yields "42".
                    if (tailPos == -1)
                    {
                        tailPos = str.Length;
                    }
                    String playerId = str.Substring(headPos, tailPos - headPos);

                    if (LuaCallback_LoginResult != null)
                    {
                        LuaCallback_LoginResult(accessToken, playerId);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.ToString());
            }
        }
    }
}
