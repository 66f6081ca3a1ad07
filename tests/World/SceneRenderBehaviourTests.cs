/*
 * Tests two render helpers. OpenDepthTexture keys combine depth modes on the main camera, gated by
 * EngineFeatureMgr's quality, and MUControlViewRoot calls each registered view every frame until
 * it reports invalid. View is a stub that counts LateUpdate and OnDestroy calls and reports its
 * Valid field as IsValid.
 */
using TerrainX;
using UnityEngine;
using Xunit;

namespace Tests.World
{
    public class SceneRenderBehaviourTests
    {
        private class View : MonoBehaviour, IMUControlView
        {
            public bool Valid = true;
            public int Updates;
            public int Destroys;
            public bool IsValid { get { return Valid; } }
            void IMUControlView.LateUpdate() { Updates++; }
            void IMUControlView.OnDestroy() { Destroys++; }
        }

        [Fact]
        public void DepthTextureIsOnWhileAnyOpenDepthTextureIsEnabled()
        {
            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            Camera c = cam.AddComponent<Camera>();
            // Quality is High before either component is enabled; a later Low followed by Set
            // clears the camera's depth mode even while soft is still enabled.
            EngineFeatureMgr.quality = TerrainXQualityLevel.High;
            // Made inactive so that each asks under its own key only (an enable asks at once).
            GameObject a = new GameObject("water");
            a.SetActive(false);
            OpenDepthTexture da = a.AddComponent<OpenDepthTexture>();
            da.key = "water";
            da.type = DepthTextureMode.Depth;
            a.SetActive(true);
            GameObject b = new GameObject("soft");
            b.SetActive(false);
            OpenDepthTexture db = b.AddComponent<OpenDepthTexture>();
            db.key = "soft";
            db.type = DepthTextureMode.DepthNormals;
            b.SetActive(true);
            // Each key's mode is ORed in, and turning off water removes only Depth.
            Assert.Equal(DepthTextureMode.Depth | DepthTextureMode.DepthNormals, c.depthTextureMode);

            da.enabled = false;
            Assert.Equal(DepthTextureMode.DepthNormals, c.depthTextureMode);
            EngineFeatureMgr.quality = TerrainXQualityLevel.Low;
            EngineFeatureMgr.Set();
            Assert.Equal(DepthTextureMode.None, c.depthTextureMode);

            db.enabled = false;
            Object.DestroyImmediate(a);
            Object.DestroyImmediate(b);
            Object.DestroyImmediate(cam);
        }

        [Fact]
        public void ControlViewsAreDrivenEachFrameAndDroppedOnceInvalid()
        {
            GameObject go = new GameObject("view");
            View v = go.AddComponent<View>();
            MUControlViewRoot root = MUControlViewRoot.Instance;
            root.RegisterControlView(v);
            // Registering reparents the view under the root's own transform.
            Assert.Same(root.transform, go.transform.parent);

            EngineLoop.RunFrames(2);
            Assert.Equal(2, v.Updates);
            v.Valid = false;
            EngineLoop.RunFrames(2);
            // Once Valid is false the root stops calling LateUpdate and calls OnDestroy exactly
            // once over the two frames.
            Assert.Equal(2, v.Updates);
            Assert.Equal(1, v.Destroys);
            // Destroying the root's object also removes the view, which is now its child.
            Object.DestroyImmediate(root.gameObject);
        }
    }
}
