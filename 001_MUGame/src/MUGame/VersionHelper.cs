using System;
using System.IO;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Newer conf and lua bundles fetched by a version update, kept under
    /// Application.persistentDataPath. While a name is empty, the preload takes the shipped data
    /// through ResMgr instead.
    /// </summary>
    public class VersionHelper
    {
        private static VersionHelper mInstance;

        private AssetBundle mConfBundle;
        private AssetBundle mLuaBundle;

        public string ConfBundleName;
        public string LuaBundleName;

        public static VersionHelper Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new VersionHelper();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Hands over ConfData.bytes from the updated conf bundle.
        /// </summary>
        public void GetConf(Action<string, byte[]> callback)
        {
            mConfBundle = AssetBundle.LoadFromFile(Path.Combine(Application.persistentDataPath, ConfBundleName));
            TextAsset conf = mConfBundle != null ? mConfBundle.LoadAsset<TextAsset>("ConfData.bytes") : null;
            callback("ConfData.bytes", conf != null ? conf.bytes : null);
        }

        public void GetLua(Action<string, AssetBundle> callback)
        {
            mLuaBundle = AssetBundle.LoadFromFile(Path.Combine(Application.persistentDataPath, LuaBundleName));
            callback(LuaBundleName, mLuaBundle);
        }

        /// <summary>
        /// Lets go of the conf bundle once its data is read; the lua bundle stays open for Lua.
        /// </summary>
        public void Dispose()
        {
            if (mConfBundle != null)
            {
                mConfBundle.Unload(true);
                mConfBundle = null;
            }
        }
    }
}
