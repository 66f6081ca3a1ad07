/*
 * Downloads one URL at a time and hands the result to a callback keyed by the caller's string.
 * GetInstance creates the shared object on first use. It also registers update with TimerMod at a
 * 0.1 second interval, so finished requests are noticed by polling, not by waiting.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using MUModule.Utils;
namespace MUGame
{
    public class WWWLoader : MonoBehaviour
    {
        private static WWWLoader wwwLoader;
        private WWW www;
        private bool isLoadIng;
        private string loadKey = string.Empty;
        private string loadUrl = string.Empty;
        private Action<string, byte[]> loadOverCallBack;
        public WWWLoader() { }
        public static WWWLoader GetInstance()
        {
            if (ReferenceEquals(wwwLoader, null))
            {
                wwwLoader = new WWWLoader();
                wwwLoader.StartUpdate();
            }
            return wwwLoader;
        }

        public void StartUpdate()
        {
            TimerMod.SetTimeInterval(update, 0.1f, true);
        }

        void update()
        {
            // When the request finishes, the callback gets the bytes on success or null on error.
            // The busy flag is then cleared and the request disposed.
            if (www != null && www.isDone == true)
            {
                if (string.IsNullOrEmpty(www.error) == true)
                {
                    if (loadOverCallBack != null)
                    {
                        loadOverCallBack(loadKey, www.bytes);
                    }
                }
                else
                {
                    if (loadOverCallBack != null)
                    {
                        loadOverCallBack(loadKey, null);
                    }
                }
                isLoadIng = false;
                www.Dispose();
                www = null;
            }
        }
        /// <summary>
        /// Returns false without queuing while a load is running, so the caller must retry later.
        /// For example, a second StartLoad before update sees the first finish returns false.
        /// </summary>
        public bool StartLoad(string key, string url, Action<string, byte[]> loadOver)
        {
            if (!isLoadIng)
            {
                loadKey = key;
                loadUrl = url;
                loadOverCallBack = loadOver;
                www = new WWW(loadUrl);
                isLoadIng = true;
                return true;
            }
            return false;
        }
    }
}
