/*
 * Declares the resource calls the engine makes: each request names an asset, string, bundle or
 * scene and is answered through a callback. The GetAsset overloads first add a LoadPriority and
 * then an ECacheType.
 */
using System;
using UnityEngine;

namespace MUEngine
{
    /// <summary>
    /// The engine's resource manager: assets, strings and bundles by name.
    /// Callbacks are delivered on a later frame (as Unity's asynchronous loads are).
    /// </summary>
    public interface IProjectResource
    {
        void GetAsset(string name, Action<string, UnityEngine.Object> callback);
        void GetAsset(string name, Action<string, UnityEngine.Object> callback, LoadPriority priority);
        void GetAsset(string name, Action<string, UnityEngine.Object> callback, LoadPriority priority, ECacheType cacheType);
        void GetString(string name, Action<string, string> callback);
        string GetStringByKey(string key);
        void AddLanguageResource(string content);
        void PreloadBundle(string bundleName, Action<string, AssetBundle> callback, LoadPriority priority, bool unloadAfterLoad);
        void PreloadScene(string sceneName);
        void GetScene(string sceneName, Action onBundleLoaded);
        void SetAssetBundlePersistent(string bundleName);
        void ReleaseAsset(string name, UnityEngine.Object obj);
        /// <summary>
        /// ReleaseAssetCallback takes a delegate of the same type as GetAsset's callbacks, whereas
        /// ReleaseAsset takes the asset name together with an object.
        /// </summary>
        void ReleaseAssetCallback(string name, Action<string, UnityEngine.Object> callback);
        void SetReadAllAsset(string bundleName);
        string GetBundleName(string assetName);
        void ForceGCCache();
        /// <summary>
        /// The three handlers take an int and a float, a string and a float, and a string alone.
        /// </summary>
        void InitProgress(Action<int, float> progressHandler, Action<string, float> assetHandler, Action<string> errorHandler);
        void SetProgress(string[] bundles, string[] bytes, int type);
        void RemoveProgress();
    }
}
