/*
 * Checks the model preview camera: after the manager's instance is fetched, the camera renders
 * into the manager's 512-wide texture with a transparent background and stays disabled until a
 * model is counted alive. AddObject places a model at an offset from the camera. The test expects
 * one immediate render when the alive count rises from 0 to 1 and when it falls from 2 to 1, a
 * render every frame while the count is above zero, none at zero, and a count that never drops
 * below zero.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests.UI
{
    public class UIModelCameraTests
    {
        [Fact]
        public void TheModelCameraRendersWhileAModelIsAliveIntoASquareClearTexture()
        {
            GameObject camObj = new GameObject("UI_ModelCamera");
            Camera camera = camObj.AddComponent<Camera>();
            int renders = 0;
            // Counts only this camera's renders through the global post-render callback, which is
            // removed at the end so it does not outlive the test.
            Camera.CameraCallback count = c => { if (c == camera) renders++; };
            Camera.onPostRender += count;

            UIModelManager mgr = UIModelManager.GetInstance();
            UIModelCamera modelCamera = camObj.GetComponent<UIModelCamera>();
            Assert.Same(mgr.GetRenderTexture(), camera.targetTexture);
            Assert.Equal(512, camera.targetTexture.width);
            Assert.Equal(0f, camera.backgroundColor.a);
            Assert.False(camera.enabled);

            GameObject model = new GameObject("model");
            mgr.AddObject(model, new Vector3(0, -1, 3));
            Assert.Equal(camObj.transform.position + new Vector3(0, -1, 3), model.transform.position);

            // The first model renders at once and then every frame; two alive still render once a frame.
            mgr.AddAliveCount();
            // Going from 0 to 1 renders at once: renders is 1 before any frame runs.
            Assert.Equal(1, renders);
            mgr.AddAliveCount();
            EngineLoop.RunFrames(2);
            // 1 + one render per frame for 2 frames = 3; the second AddAliveCount added no render
            // of its own.
            Assert.Equal(3, renders);

            // Coming back down to one renders once more; at zero rendering stops and the count stays at zero.
            mgr.SubtractAliveCount();
            Assert.Equal(4, renders);
            mgr.SubtractAliveCount();
            mgr.SubtractAliveCount();
            // A third subtract on a count of zero leaves it at 0 rather than going negative, and
            // no more frames render.
            Assert.Equal(0, modelCamera.aliveCount);
            EngineLoop.RunFrames(2);
            Assert.Equal(4, renders);

            Camera.onPostRender -= count;
            // Clears the manager's private static instance so the next GetInstance starts fresh.
            typeof(UIModelManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Object.DestroyImmediate(model);
            Object.DestroyImmediate(camObj);
        }
    }
}
