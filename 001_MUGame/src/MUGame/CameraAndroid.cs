/*
 * Bridges Unity to the current Android activity for taking photos and videos. A single lazily
 * created CameraAndroid object survives scene loads. Init must run first to store the two result
 * callbacks and fetch the activity. Setting Uid creates a per-user folder, and the uid is embedded
 * in every generated file name. GetPicture and GetVideo call Java methods, passing this
 * GameObject's name and the names of the receiver methods below as strings. Those receivers take
 * the outcome as a string and forward the file name to the stored callbacks.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.IO;

namespace MUGame
{
    public class CameraAndroid : MonoBehaviour
    {
        private AndroidJavaObject mAJObj;
        private UnityAction<string> OnGetPictureFromAndroid;
        private UnityAction<string> OnGetVideoFromAndroid;
        private static CameraAndroid instance = null;
        private string mUid = string.Empty;

        public string Uid
        {
            get { return mUid; }

            set
            {
                mUid = value;
                CheckLocalFolder();
            }
        }


        /// <summary>
        /// The first call creates a GameObject named CameraAndroid, keeps it across scene loads and
        /// attaches the component. Later calls return the same instance. That object name is what
        /// GetPicture and GetVideo send to Java.
        /// </summary>
        public static CameraAndroid GetInstance()
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("CameraAndroid");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<CameraAndroid>();
            }

            return instance;
        }

        private string GetPictureName()
        {
            DateTime date = System.DateTime.Now;
            // The name is the BucketName_Check prefix, the uid, an underscore, then year, month,
            // day, hour, minute and second with no zero padding. So month 1 day 12 and month 11
            // day 2 both render as 112, and two calls within the same second give the same name.
            return string.Format("{0}{1}_{2}{3}{4}{5}{6}{7}", LuaAliyun.GetInstance().BucketName_Check, mUid, date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
        }

        private string GetVideoName()
        {
            DateTime date = System.DateTime.Now;
            return string.Format("{0}{1}_{2}{3}{4}{5}{6}{7}", LuaAliyun.GetInstance().BucketName_Check, mUid, date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
        }

        public void Init(UnityAction<string> _OnGetPictureFromAndroid, UnityAction<string> _OnGetVideoFromAndroid)
        {
            OnGetPictureFromAndroid = _OnGetPictureFromAndroid;
            OnGetVideoFromAndroid = _OnGetVideoFromAndroid;

            Debug.Log("CameraAndroid Init()!!!!!!!!!!!!!!!!!!!!!!!!");

            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                mAJObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch (Exception ex)
            {
                // If the activity cannot be fetched, the error is only logged and mAJObj stays
                // null after a first Init. NotifyAlbum then does nothing, while GetPicture and
                // GetVideo hit the null and log the exception.
                Debug.Log(ex.ToString());
            }

        }

        public void NotifyAlbum(string path)
        {
            if (mAJObj != null)
            {
                mAJObj.Call("NotifyAlbum", path);
            }
        }
        private void CheckLocalFolder()
        {
            // Creates persistentDataPath/uid when it is absent. Directory.CreateDirectory also
            // makes any missing parent folders, and an IO failure here propagates out of the Uid
            // setter.
            string uidPath = Application.persistentDataPath + "/" + mUid;
            if (!Directory.Exists(uidPath))
            {
                Directory.CreateDirectory(uidPath);
            }
        }
        public void GetPicture(bool bCapture, int clipsize)
        {
            string photoName = GetPictureName();
            try
            {
                // Arguments go positionally to the Java TakePicture method, so their order and
                // types must match its signature. The three strings name the OnTakePhoto receiver,
                // this GameObject and the printtotext method below, so renaming either method or
                // the object breaks the link.
                mAJObj.Call("TakePicture", AssistManager.GetInstance().GetPath(), photoName, bCapture, clipsize, 2049536, "OnTakePhoto", gameObject.name, "printtotext");
            }
            catch (Exception ex)
            {
                Debug.Log(ex.ToString());
            }
        }

        public void GetVideo(bool bCapture)
        {
            string videoName = GetVideoName();
            try
            {
                // This follows the same positional contract as TakePicture. OnTakeVideo and
                // printtotext must keep their names because they are passed as strings, and the
                // trailing numbers are passed unchanged.
                mAJObj.Call("TakeVideo", AssistManager.GetInstance().GetPath(), videoName, bCapture, "OnTakeVideo", gameObject.name, "printtotext", 1, 104857600, 10);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.ToString());
            }
        }
        void OnTakePhoto(string filename)
        {
            // The received base name gets .jpg appended before it reaches the stored callback. If
            // Init was given no picture callback, the name is only logged.
            filename = filename + ".jpg";
            Debug.Log("OnTakePhoto filename = " + filename);
            if (OnGetPictureFromAndroid != null)
            {
                OnGetPictureFromAndroid(filename);
            }
        }

        void OnTakeVideo(string filename)
        {
            // The first character is a status flag: '0' marks failure, and then no callback runs.
            // An empty string throws IndexOutOfRangeException on this index.
            char chHead = filename[0];
            if (chHead == '0')
            {
                Debug.Log("OnTakeVideo Failed!! filename = " + filename);
            }
            else
            {
                // On success the flag character is stripped, so "1abc" becomes "abc" before the
                // callback sees it.
                filename = filename.Substring(1);
                Debug.Log("OnTakeVideo Successfull!! filename = " + filename);
                if (OnGetVideoFromAndroid != null)
                {
                    OnGetVideoFromAndroid(filename);
                }

            }

        }

        void printtotext(string str)
        {
            Debug.Log(str);
        }

    }
}
