using System;
using System.IO;
using MUEngine;
using UnityEngine;

namespace Tests.Engine
{
    /// <summary>
    /// Starts the engine on a root GameObject with a temporary streaming-assets folder of
    /// bundle folders, and tears both down.
    /// </summary>
    internal sealed class EngineTestHost : IDisposable
    {
        private readonly string mOldStreaming;
        public readonly string Root;
        public readonly GameObject Context;
        public bool Ready;

        public EngineTestHost()
        {
            Root = Path.Combine(Path.GetTempPath(), "mu_engine_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            mOldStreaming = Application.streamingAssetsPath;
            Application.streamingAssetsPath = Root;
            Context = new GameObject("engine");
            MURoot.Start(Context, () => Ready = true);
        }

        public void AddFile(string bundle, string file, string text)
        {
            string dir = Path.Combine(Root, bundle);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, file), text);
        }

        public void Dispose()
        {
            MURoot.MUAudioMgr.StopAudio(true);
            foreach (AssetBundle bundle in AssetBundle.GetAllLoadedAssetBundles())
            {
                bundle.Unload(true);
            }
            foreach (string name in new[] { "MainCamera", "AudioListenerObj3d", "terrain" })
            {
                GameObject go = GameObject.Find(name);
                while (go != null)
                {
                    UnityEngine.Object.DestroyImmediate(go);
                    go = GameObject.Find(name);
                }
            }
            UnityEngine.Object.DestroyImmediate(Context);
            Application.streamingAssetsPath = mOldStreaming;
            Directory.Delete(Root, true);
        }
    }
}
