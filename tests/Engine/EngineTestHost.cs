using System;
using System.IO;
using System.Reflection;
using MUEngine;
using UnityEngine;
using UnityEngine.SceneManagement;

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

        // The bundle's own asset (the placeholder the resource manager instantiates), so a test can
        // put on it the components an exported prefab carries.
        public static GameObject BundleAsset(string bundle, string asset)
        {
            AssetBundle opened = null;
            MURoot.ResMgr.PreloadBundle(bundle, (name, b) => opened = b, LoadPriority.URGENT, false);
            EngineLoop.RunFrame();
            return opened.LoadAsset<GameObject>(asset);
        }

        // Loads the scene "flat" on the navmesh "flat_nav" (see ActorTests.AddFiles) over a terrain object.
        public static void LoadFlatScene()
        {
            GameObject terrain = new GameObject("terrain");
            UnityEngine.Object.DontDestroyOnLoad(terrain);
            MURoot.Scene.LoadScene("flat", "flat_nav");
            EngineLoop.RunFrames(3);
        }

        public void Dispose()
        {
            StopEngine(Context);
            Application.streamingAssetsPath = mOldStreaming;
            Directory.Delete(Root, true);
        }

        /// <summary>
        /// What the engine leaves behind, which it never takes down itself: its scene's handlers of
        /// Unity's scene events (later loads would still reach it), the objects its scene made, its
        /// camera, listener, bundles and sounds, and the engine's root object.
        /// </summary>
        public static void StopEngine(GameObject context)
        {
            MURoot.MUAudioMgr.StopAudio(true);
            // The scene's own teardown of its entities; their assets go back on the next frame.
            MURoot.Scene.GetComponent<MUSceneEntityContainer>().OnDestroy();
            EngineLoop.RunFrame();
            Unsubscribe(typeof(SceneManager).GetEvent("sceneLoaded"), MURoot.Scene, "OnLoadScene");
            Unsubscribe(typeof(SceneManager).GetEvent("sceneUnloaded"), MURoot.Scene, "OnUnloadScene");
            foreach (AssetBundle bundle in AssetBundle.GetAllLoadedAssetBundles())
            {
                bundle.Unload(true);
            }
            foreach (string name in new[] { "MainCamera", "AudioListenerObj3d", "terrain" })
            {
                for (GameObject go = GameObject.Find(name); go != null; go = GameObject.Find(name))
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }
            }
            UnityEngine.Object.DestroyImmediate(context);
            // Unity's unload of the level: the entities' objects go with it.
            SceneManager.LoadScene("Empty");
        }

        private static void Unsubscribe(EventInfo evt, object target, string method)
        {
            MethodInfo handler = typeof(MUBaseScene).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            evt.RemoveEventHandler(null, Delegate.CreateDelegate(evt.EventHandlerType, target, handler));
        }
    }
}
