/*
 * Checks the resource manager's asynchronous loading. Requests made in one frame complete together
 * on the next, highest priority first, and a missing asset answers with null. The manager also
 * looks up each asset's bundle and reads a language file into keyed strings, and releasing an
 * instance destroys it a frame later. A second test shows that removing a callback before its load
 * completes keeps it from ever being called.
 */
using System.Collections.Generic;
using MUEngine;
using UnityEngine;
using Xunit;

namespace Tests.Engine
{
    public class ResourceTests
    {
        [Fact]
        public void AssetsComeOnTheNextFrameHighestPriorityFirstAndReleaseDestroysInstances()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                host.AddFile("act.bundle", "ConfData.bytes", "conf");
                host.AddFile("fx.bundle", "fire.prefab", "");
                host.AddFile("lang.bundle", "language.txt", "hello=Hi {0}\nbye\tBye");
                List<string> order = new List<string>();
                Object fire = null;
                MURoot.ResMgr.GetAsset("fire.prefab", (n, o) => { order.Add(n); fire = o; }, LoadPriority.MIN);
                MURoot.ResMgr.GetAsset("ConfData.bytes", (n, o) => order.Add(n + ":" + ((TextAsset)o).text), LoadPriority.MAX, ECacheType.CACHE_BOTH);
                MURoot.ResMgr.GetAsset("missing.prefab", (n, o) => order.Add(n + ":" + (o == null)));
                MURoot.ResMgr.GetString("language.txt", (n, text) => MURoot.ResMgr.AddLanguageResource(text));
                // No callback runs inside the call, not even for the missing asset.
                Assert.Empty(order);

                EngineLoop.RunFrame();

                // ConfData at MAX comes before fire at MIN; the missing request at default
                // priority falls between them.
                Assert.Equal(new[] { "ConfData.bytes:conf", "missing.prefab:True", "fire.prefab" }, order);
                Assert.Equal("fx.bundle", MURoot.ResMgr.GetBundleName("fire.prefab"));
                Assert.Equal(string.Empty, MURoot.ResMgr.GetBundleName("missing.prefab"));
                // The language text splits at the tab, so the key "bye" maps to "Bye".
                Assert.Equal("Bye", MURoot.ResMgr.GetStringByKey("bye"));
                GameObject go = (GameObject)fire;
                Assert.True(go.activeInHierarchy);
                MURoot.ResMgr.ReleaseAsset("fire.prefab", go);
                EngineLoop.RunFrame();
                // Unity's == reports the destroyed instance as null one frame after the release.
                Assert.True(go == null);
            }
        }

        [Fact]
        public void ReleaseAssetCallbackCancelsAPendingLoad()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                host.AddFile("fx.bundle", "fire.prefab", "");
                bool called = false;
                MURoot.ResMgr.GetAsset("fire.prefab", (n, o) => called = true);
                // Passing null as the callback drops the pending one for that asset name.
                MURoot.ResMgr.ReleaseAssetCallback("fire.prefab", null);
                EngineLoop.RunFrames(2);
                Assert.False(called);
            }
        }
    }
}
