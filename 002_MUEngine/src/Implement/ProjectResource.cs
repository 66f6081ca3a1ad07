/*
 * Serves bundle, scene, asset and text requests through a queue that Update drains once a frame,
 * highest priority first and in arrival order within a priority. Asset names are mapped to bundle
 * directories by scanning the streaming assets folder, and bundles are opened on first use. Loaded
 * assets sit in a name-keyed cache whose reference count and cache type decide when ReleaseAsset,
 * ForceGCCache or ClearSceneCache drop them. A progress run counts named bundles and assets off as
 * they first load, errors go to the Resource log and an optional handler, and language strings
 * live in their own key-value table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MUEngine.Implement
{
    /// <summary>
    /// The resource manager over the bundles under Application.streamingAssetsPath: each bundle
    /// "name.bundle" holds assets by file name ("x.prefab", "ConfData.bytes"); GetBundleName finds
    /// the bundle of an asset. Requests are served on the next frame, highest priority first.
    /// A GameObject asset is handed out as a new instance, which ReleaseAsset destroys.
    /// </summary>
    internal class ProjectResource : IProjectResource
    {
        /// <summary>
        /// Cache record per requested name; RefCount counts the GetAsset results still out, and
        /// CacheType decides which cleanup pass may drop the entry.
        /// </summary>
        private class AssetEntry
        {
            public string Name;
            public string Bundle;
            public UnityEngine.Object Asset;
            public int RefCount;
            public ECacheType CacheType;
        }

        /// <summary>
        /// A queued unit of work; Name, IsAsset and Callback let ReleaseAssetCallback find and drop
        /// pending asset requests.
        /// </summary>
        private class Request
        {
            public string Name;
            public LoadPriority Priority;
            public long Order;
            public Action Run;
            public bool IsAsset;
            public Action<string, UnityEngine.Object> Callback;
        }

        /// <summary>
        /// Bare asset file name to bundle path relative to the root, case-insensitive; when two
        /// bundles hold the same file name, the one indexed first keeps it.
        /// </summary>
        private readonly Dictionary<string, string> mBundleOfAsset = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Root the index was built for; IndexBundles rebuilds only when
        /// Application.streamingAssetsPath differs from it.
        /// </summary>
        private string mIndexedRoot;
        private readonly Dictionary<string, AssetBundle> mBundles = new Dictionary<string, AssetBundle>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Bundles that UnloadBundle leaves open; only Clear unloads them.
        /// </summary>
        private readonly HashSet<string> mPersistent = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Bundles whose every asset is cached as soon as the bundle opens.
        /// </summary>
        private readonly HashSet<string> mReadAll = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Keyed by the name as requested, so "ui/x.prefab" and "x.prefab" are separate entries
        /// even though both resolve to the same bundle through the file name.
        /// </summary>
        private readonly Dictionary<string, AssetEntry> mAssets = new Dictionary<string, AssetEntry>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> mLanguage = new Dictionary<string, string>();
        private List<Request> mRequests = new List<Request>();
        /// <summary>
        /// Running sequence number that keeps requests of equal priority in enqueue order.
        /// </summary>
        private long mOrder = 0;

        private Action<int, float> mProgressHandler;
        private Action<string, float> mAssetProgressHandler;
        private Action<string> mErrorHandler;
        /// <summary>
        /// Names still to load in the current progress run; null when no run is active.
        /// </summary>
        private HashSet<string> mProgressItems;
        private int mProgressTotal;
        private int mProgressType;

        #region bundles
        /// <summary>
        /// Each directory ending in ".bundle", at any depth, becomes a bundle named by its relative
        /// path with forward slashes, and every file beneath it is indexed by its bare file name.
        /// </summary>
        private void IndexBundles()
        {
            string root = Application.streamingAssetsPath;
            if (mIndexedRoot == root)
            {
                return;
            }
            mIndexedRoot = root;
            mBundleOfAsset.Clear();
            // A missing root still records mIndexedRoot, so lookups return empty without
            // rescanning each time.
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
            {
                return;
            }
            foreach (string dir in Directory.GetDirectories(root, "*.bundle", SearchOption.AllDirectories))
            {
                string bundle = Path.GetRelativePath(root, dir).Replace('\\', '/');
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    string asset = Path.GetFileName(file);
                    if (!mBundleOfAsset.ContainsKey(asset))
                    {
                        mBundleOfAsset.Add(asset, bundle);
                    }
                }
            }
        }

        /// <summary>
        /// Only the file name part of assetName is looked up, so "ui/icon.png" and "icon.png" give
        /// the same bundle; an empty string means no bundle holds it.
        /// </summary>
        public string GetBundleName(string assetName)
        {
            IndexBundles();
            string bundle;
            if (!string.IsNullOrEmpty(assetName) && mBundleOfAsset.TryGetValue(Path.GetFileName(assetName), out bundle))
            {
                return bundle;
            }
            return string.Empty;
        }

        /// <summary>
        /// Opens a bundle once and caches it; a cached entry whose bundle has been destroyed is
        /// reopened. Returns null when the bundle path does not exist or cannot be opened.
        /// </summary>
        private AssetBundle LoadBundle(string bundleName)
        {
            AssetBundle bundle;
            if (mBundles.TryGetValue(bundleName, out bundle) && bundle != null)
            {
                return bundle;
            }
            string path = Application.streamingAssetsPath + "/" + bundleName;
            if (!Directory.Exists(path))
            {
                return null;
            }
            bundle = AssetBundle.LoadFromFile(path);
            if (bundle == null)
            {
                return null;
            }
            // Stored before the read-all pass so the LoadAssetEntry calls below find this bundle
            // cached instead of opening it again.
            mBundles[bundleName] = bundle;
            if (mReadAll.Contains(bundleName))
            {
                // Read-all bundles cache each asset at CACHE_TYPE_MID right after opening.
                foreach (string asset in bundle.GetAllAssetNames())
                {
                    LoadAssetEntry(Path.GetFileName(asset), ECacheType.CACHE_TYPE_MID);
                }
            }
            // Counts toward progress only on a real open; cached hits return earlier.
            OnProgressItem(bundleName);
            return bundle;
        }

        /// <summary>
        /// Persistent or unknown bundles are left alone; Unload(false) keeps assets already loaded
        /// from the bundle alive.
        /// </summary>
        private void UnloadBundle(string bundleName)
        {
            AssetBundle bundle;
            if (mPersistent.Contains(bundleName) || !mBundles.TryGetValue(bundleName, out bundle))
            {
                return;
            }
            mBundles.Remove(bundleName);
            if (bundle != null)
            {
                bundle.Unload(false);
            }
        }

        /// <summary>
        /// The callback receives null when the bundle cannot be opened. With unloadAfterLoad the
        /// bundle is closed again unless a cached asset still comes from it or it is persistent.
        /// </summary>
        public void PreloadBundle(string bundleName, Action<string, AssetBundle> callback, LoadPriority priority, bool unloadAfterLoad)
        {
            Enqueue(bundleName, priority, () =>
            {
                AssetBundle bundle = LoadBundle(bundleName);
                if (bundle == null)
                {
                    Error("bundle not found : " + bundleName);
                }
                else
                {
                    Debug.Log("Preloaded bundle " + bundleName);
                }
                if (callback != null)
                {
                    callback(bundleName, bundle);
                }
                if (unloadAfterLoad && bundle != null && !BundleInUse(bundleName))
                {
                    UnloadBundle(bundleName);
                }
            });
        }

        public void SetAssetBundlePersistent(string bundleName)
        {
            mPersistent.Add(bundleName);
        }

        public void SetReadAllAsset(string bundleName)
        {
            mReadAll.Add(bundleName);
        }

        /// <summary>
        /// A bundle is in use while any cache entry came from it, whatever that entry's reference
        /// count.
        /// </summary>
        private bool BundleInUse(string bundleName)
        {
            foreach (AssetEntry entry in mAssets.Values)
            {
                if (string.Equals(entry.Bundle, bundleName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region scenes
        /// <summary>
        /// Looks up "&lt;scene&gt;.unity" in the index and otherwise falls back to the lowercase
        /// name plus ".bundle"; for example "Town" gives "town.bundle".
        /// </summary>
        private string SceneBundleName(string sceneName)
        {
            string bundle = GetBundleName(sceneName + ".unity");
            if (string.IsNullOrEmpty(bundle))
            {
                bundle = sceneName.ToLowerInvariant() + ".bundle";
            }
            return bundle;
        }

        public void PreloadScene(string sceneName)
        {
            Enqueue(sceneName, LoadPriority.Low, () => LoadBundle(SceneBundleName(sceneName)));
        }

        /// <summary>
        /// Runs at Map priority; onBundleLoaded runs and the scene loads in Single mode even if the
        /// bundle failed to open.
        /// </summary>
        public void GetScene(string sceneName, Action onBundleLoaded)
        {
            Enqueue(sceneName, LoadPriority.Map, () =>
            {
                LoadBundle(SceneBundleName(sceneName));
                if (onBundleLoaded != null)
                {
                    onBundleLoaded();
                }
                SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
            });
        }
        #endregion

        #region assets
        /// <summary>
        /// Picks the type passed to LoadAsset from the extension, case-insensitively; "Hero.PREFAB"
        /// gives GameObject, and unknown extensions ask for any UnityEngine.Object.
        /// </summary>
        private static Type AssetType(string name)
        {
            switch (Path.GetExtension(name).ToLowerInvariant())
            {
                case ".bytes":
                case ".txt":
                case ".json":
                case ".lua":
                case ".xml":
                case ".csv":
                    return typeof(TextAsset);
                case ".prefab":
                    return typeof(GameObject);
                case ".mat":
                    return typeof(Material);
                case ".png":
                case ".jpg":
                case ".tga":
                case ".psd":
                    return typeof(Texture2D);
                case ".ogg":
                case ".wav":
                case ".mp3":
                    return typeof(AudioClip);
                case ".anim":
                    return typeof(AnimationClip);
                case ".controller":
                    return typeof(RuntimeAnimatorController);
                case ".ttf":
                case ".otf":
                    return typeof(Font);
                case ".shader":
                    return typeof(Shader);
                default:
                    return typeof(UnityEngine.Object);
            }
        }

        /// <summary>
        /// Returns null when the name has no bundle, the bundle cannot open, or the asset is not in
        /// it.
        /// </summary>
        private AssetEntry LoadAssetEntry(string name, ECacheType cacheType)
        {
            AssetEntry entry;
            // An entry whose asset has been destroyed falls through and is loaded again and
            // replaced.
            if (mAssets.TryGetValue(name, out entry) && entry.Asset != null)
            {
                // A cache hit only raises the cache type to a larger enum value, never lowers it.
                if (cacheType > entry.CacheType)
                {
                    entry.CacheType = cacheType;
                }
                return entry;
            }
            string bundleName = GetBundleName(name);
            if (string.IsNullOrEmpty(bundleName))
            {
                return null;
            }
            AssetBundle bundle = LoadBundle(bundleName);
            if (bundle == null)
            {
                return null;
            }
            // Loaded by bare file name with the type chosen from the extension.
            UnityEngine.Object asset = bundle.LoadAsset(Path.GetFileName(name), AssetType(name));
            if (asset == null)
            {
                return null;
            }
            entry = new AssetEntry { Name = name, Bundle = bundleName, Asset = asset, RefCount = 0, CacheType = cacheType };
            // A new entry starts with no references; GetAsset adds them.
            mAssets[name] = entry;
            OnProgressItem(name);
            return entry;
        }

        public void GetAsset(string name, Action<string, UnityEngine.Object> callback)
        {
            GetAsset(name, callback, LoadPriority.EMiddle, ECacheType.Tmp);
        }

        public void GetAsset(string name, Action<string, UnityEngine.Object> callback, LoadPriority priority)
        {
            GetAsset(name, callback, priority, ECacheType.Tmp);
        }

        /// <summary>
        /// Run is set after Enqueue returns, and it executes only in a later Update. Each
        /// successful serve adds one reference. A GameObject asset is handed out as a new instance,
        /// any other asset as the cached object itself, and the callback gets null on failure.
        /// </summary>
        public void GetAsset(string name, Action<string, UnityEngine.Object> callback, LoadPriority priority, ECacheType cacheType)
        {
            Request request = Enqueue(name, priority, null);
            request.Run = () =>
            {
                AssetEntry entry = LoadAssetEntry(name, cacheType);
                UnityEngine.Object result = null;
                if (entry == null)
                {
                    Error("asset not found : " + name);
                }
                else
                {
                    entry.RefCount++;
                    result = entry.Asset is GameObject ? UnityEngine.Object.Instantiate(entry.Asset) : entry.Asset;
                }
                if (callback != null)
                {
                    callback(name, result);
                }
            };
            // IsAsset and Callback mark the request for ReleaseAssetCallback.
            request.IsAsset = true;
            request.Callback = callback;
        }

        /// <summary>
        /// For an unknown name, a passed GameObject is only destroyed. Otherwise the instance is
        /// destroyed (never the cached prefab), the count drops with a floor of 0, and an
        /// unreferenced Tmp entry leaves the cache; other cache types wait for ForceGCCache or
        /// ClearSceneCache.
        /// </summary>
        public void ReleaseAsset(string name, UnityEngine.Object obj)
        {
            AssetEntry entry;
            if (name == null || !mAssets.TryGetValue(name, out entry))
            {
                if (obj is GameObject)
                {
                    UnityEngine.Object.Destroy(obj);
                }
                return;
            }
            if (obj is GameObject && !ReferenceEquals(obj, entry.Asset))
            {
                UnityEngine.Object.Destroy(obj);
            }
            entry.RefCount--;
            if (entry.RefCount <= 0)
            {
                entry.RefCount = 0;
                if (entry.CacheType == ECacheType.Tmp)
                {
                    mAssets.Remove(name);
                }
            }
        }

        /// <summary>
        /// Only requests still in mRequests are dropped; those already taken by a running Update
        /// pass stay. Callbacks are matched by delegate equality.
        /// </summary>
        public void ReleaseAssetCallback(string name, Action<string, UnityEngine.Object> callback)
        {
            // drops the pending requests of this asset (all of them when callback is null)
            mRequests.RemoveAll(r => r.IsAsset && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)
                && (callback == null || r.Callback == callback));
        }

        /// <summary>
        /// Drops every unreferenced entry except CACHE_TYPE_LONG and CACHE_BOTH, then unloads each
        /// bundle that no remaining entry came from; persistent bundles stay open.
        /// </summary>
        public void ForceGCCache()
        {
            // Names are collected first because a Dictionary cannot change while it is enumerated.
            List<string> drop = new List<string>();
            foreach (AssetEntry entry in mAssets.Values)
            {
                if (entry.RefCount <= 0 && entry.CacheType != ECacheType.CACHE_TYPE_LONG && entry.CacheType != ECacheType.CACHE_BOTH)
                {
                    drop.Add(entry.Name);
                }
            }
            foreach (string name in drop)
            {
                mAssets.Remove(name);
            }
            // The keys are copied because UnloadBundle removes from mBundles.
            foreach (string bundle in new List<string>(mBundles.Keys))
            {
                if (!BundleInUse(bundle))
                {
                    UnloadBundle(bundle);
                }
            }
        }

        /// <summary>Leaving a scene drops the unused assets that are kept only for a while.</summary>
        internal void ClearSceneCache()
        {
            // Unlike ForceGCCache, this leaves every bundle open and keeps long-lived entries.
            List<string> drop = new List<string>();
            foreach (AssetEntry entry in mAssets.Values)
            {
                if (entry.RefCount <= 0 && (entry.CacheType == ECacheType.Tmp || entry.CacheType == ECacheType.CACHE_TYPE_MID))
                {
                    drop.Add(entry.Name);
                }
            }
            foreach (string name in drop)
            {
                mAssets.Remove(name);
            }
        }
        #endregion

        #region strings
        public void GetString(string name, Action<string, string> callback)
        {
            Enqueue(name, LoadPriority.High, () =>
            {
                // Loaded as Tmp and removed right after, so text never stays cached, though its
                // bundle stays open.
                AssetEntry entry = LoadAssetEntry(name, ECacheType.Tmp);
                TextAsset text = entry != null ? entry.Asset as TextAsset : null;
                if (text == null)
                {
                    Error("text not found : " + name);
                }
                else
                {
                    // the text is copied out, the asset is not kept
                    mAssets.Remove(name);
                }
                if (callback != null)
                {
                    callback(name, text != null ? text.text : null);
                }
            });
        }

        /// <summary>Language text: one "key=value" (or "key TAB value") a line.</summary>
        public void AddLanguageResource(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            foreach (string raw in content.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                // A tab takes precedence over "="; "title=Hello\nWorld" stores key "title" with a
                // real newline in the value. Only the key is trimmed, and a later duplicate key
                // overwrites the earlier one.
                int split = line.IndexOf('\t');
                if (split < 0)
                {
                    split = line.IndexOf('=');
                }
                // Skips lines with no separator and lines whose key would be empty, since the
                // separator sits at index 0.
                if (split <= 0)
                {
                    continue;
                }
                mLanguage[line.Substring(0, split).Trim()] = line.Substring(split + 1).Replace("\\n", "\n");
            }
        }

        /// <summary>
        /// Null for a null or unknown key; keys are case-sensitive, unlike the asset tables.
        /// </summary>
        public string GetStringByKey(string key)
        {
            string value;
            if (key != null && mLanguage.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        #endregion

        #region progress
        public void InitProgress(Action<int, float> progressHandler, Action<string, float> assetHandler, Action<string> errorHandler)
        {
            mProgressHandler = progressHandler;
            mAssetProgressHandler = assetHandler;
            mErrorHandler = errorHandler;
        }

        /// <summary>
        /// Starts a progress run over distinct bundle and file names, compared case-insensitively.
        /// Names already in mBundles or mAssets are counted off during this call, so the handlers
        /// may fire before it returns.
        /// </summary>
        public void SetProgress(string[] bundles, string[] bytes, int type)
        {
            mProgressItems = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (bundles != null)
            {
                mProgressItems.UnionWith(bundles);
            }
            if (bytes != null)
            {
                mProgressItems.UnionWith(bytes);
            }
            mProgressTotal = mProgressItems.Count;
            mProgressType = type;
            // items already loaded count at once
            foreach (string item in new List<string>(mProgressItems))
            {
                if (mBundles.ContainsKey(item) || mAssets.ContainsKey(item))
                {
                    OnProgressItem(item);
                }
            }
        }

        /// <summary>
        /// Ends the run and detaches all three handlers, so later errors are only logged.
        /// </summary>
        public void RemoveProgress()
        {
            mProgressHandler = null;
            mAssetProgressHandler = null;
            mErrorHandler = null;
            mProgressItems = null;
        }

        internal void ReportDone(int type)
        {
            if (mProgressHandler != null)
            {
                mProgressHandler(type, 1f);
            }
        }

        /// <summary>
        /// Names outside the run, or already counted, are ignored because Remove returns false. The
        /// value is the loaded fraction: with 4 items and 1 left, (4 - 1) / 4 = 0.75.
        /// </summary>
        private void OnProgressItem(string name)
        {
            if (mProgressItems == null || !mProgressItems.Remove(name))
            {
                return;
            }
            float value = mProgressTotal > 0 ? (float)(mProgressTotal - mProgressItems.Count) / mProgressTotal : 1f;
            if (mAssetProgressHandler != null)
            {
                mAssetProgressHandler(name, value);
            }
            if (mProgressHandler != null)
            {
                mProgressHandler(mProgressType, value);
            }
        }

        private void Error(string msg)
        {
            Logger.GetFile(LogFile.Resource).LogError(msg);
            if (mErrorHandler != null)
            {
                mErrorHandler(msg);
            }
        }
        #endregion

        #region frame
        /// <summary>
        /// Order comes from the running counter, so equal priorities keep arrival order.
        /// </summary>
        private Request Enqueue(string name, LoadPriority priority, Action run)
        {
            Request request = new Request { Name = name, Priority = priority, Order = mOrder++, Run = run };
            mRequests.Add(request);
            return request;
        }

        /// <summary>Serves the requests made before this frame, highest priority first.</summary>
        internal void Update()
        {
            if (mRequests.Count == 0)
            {
                return;
            }
            // The queue is swapped out before serving, so requests enqueued by callbacks during
            // this pass wait for the next Update.
            List<Request> serving = mRequests;
            mRequests = new List<Request>();
            // Descending by priority value, then ascending by Order; a Low (1) request made first
            // and a High (4) made second run High, then Low.
            serving.Sort((a, b) => a.Priority != b.Priority ? ((int)b.Priority).CompareTo((int)a.Priority) : a.Order.CompareTo(b.Order));
            for (int i = 0; i < serving.Count; i++)
            {
                // An exception in one request is logged and the remaining requests still run.
                try
                {
                    serving[i].Run();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>
        /// Drops pending requests, unloads every open bundle including persistent ones, and empties
        /// the asset cache; the bundle index, flags, language table and progress state stay.
        /// </summary>
        internal void Clear()
        {
            mRequests.Clear();
            foreach (AssetBundle bundle in mBundles.Values)
            {
                if (bundle != null)
                {
                    bundle.Unload(false);
                }
            }
            mBundles.Clear();
            mAssets.Clear();
        }
        #endregion
    }
}
