/*
 * Provides the iOS counterpart of CameraAndroid and offers each of its public methods, plus
 * SaveFileToPhone. A single lazily created CameraIOS object survives scene loads. Init stores the
 * picture and video callbacks, and setting Uid creates a per-user folder under the persistent data
 * path. OnTakePhoto and OnTakeVideo turn a received base name into a file name and pass it to
 * those callbacks.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.IO;

namespace MUGame
{
    public class CameraIOS : MonoBehaviour
    {
        private UnityAction<string> OnGetPictureFromAndroid;
        private UnityAction<string> OnGetVideoFromAndroid;
        private static CameraIOS instance = null;
        private  string mUid = string.Empty;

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
        /// Lazily creates one GameObject named CameraIOS, kept across scene loads, and returns the
        /// same component on every later call.
        /// </summary>
        public static CameraIOS GetInstance()
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("CameraIOS");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<CameraIOS>();
            }

            return instance;
        }

        private string GetPictureName()
        {
            DateTime date = System.DateTime.Now;
            // Uses the same layout as CameraAndroid: prefix, uid, underscore, then unpadded date
            // and time fields. Names are therefore unique only to the second.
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

            Debug.Log("CameraIOS Init()!!!!!!!!!!!!!!!!!!!!!!!!");

        }

        public void NotifyAlbum(string path)
        {
        }

        private void CheckLocalFolder()
        {
            // Builds the folder path from persistentDataPath and the current uid. Creation is
            // skipped when the folder exists, and IO errors surface from the Uid setter.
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
            }
            catch (Exception ex)
            {
                Debug.Log(ex.ToString());
            }
        }
        public void SaveFileToPhone(string imagePath)
        {

        }
        void OnTakePhoto(string filename)
        {
            // Photos here get .png rather than the .jpg used on Android, so consumers must not
            // assume one extension.
            filename = filename + ".png";
            Debug.Log("OnTakePhoto filename = " + filename);
            if (OnGetPictureFromAndroid != null)
            {
                OnGetPictureFromAndroid(filename);
            }
        }

        void OnTakeVideo(string filename)
        {
            char chHead = filename[0];

            // Unlike the Android handler, no status character is checked or removed. The whole
            // string plus .mp4 is passed on, so a base name "abc" becomes "abc.mp4".
            filename = filename + ".mp4";
            Debug.Log("OnTakeVideo Successfull!! filename = " + filename);
            if (OnGetVideoFromAndroid != null)
            {
                OnGetVideoFromAndroid(filename);
            }

        }

        void printtotext(string str)
        {
            Debug.Log(str);
        }

    }
}
