/*
 * Runs GameMod's two camera effects on a live engine. The depth-of-field effect is added to the
 * camera only when there is a look target and quality is Normal or above; it follows that target
 * and moves transparent materials to the geometry queue while it is on. The colour-lookup texture
 * is loaded over frames by SetLutify and applied unless a scene change comes first. Quality levels
 * and the game-mod slot are static, so they are saved first and restored in the finally block.
 */
using MUEngine;
using MUGame;
using Tests.Engine;
using TerrainX;
using UnityEngine;
using UnityEngine.Rendering;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Tests.Effects
{
    public class GameModTests
    {
        [Fact]
        public void DepthOfFieldFollowsTheLookTargetAndSwapsQueues_and_SetLutifyAppliesTheLoadedTexture()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                // Bundle folders for the effects: the lookup texture, and an empty prefab for an
                // entity whose load is still pending when the camera first looks at it.
                host.AddFile("lut.bundle", "warm.png", "lut");
                host.AddFile("hero.bundle", "hero.prefab", "");
                // MURoot is static and outlives this test, so the slot set here is cleared in the
                // finally block.
                MURoot.GameMod = GameMod.Instance;
                GameMod mod = GameMod.Instance;
                GameObject camGo = MURoot.MUCamera.Camera.gameObject;
                TerrainXQualityLevel oldQuality = LightFaceEffect.GetQuality();
                TerrainXQualityLevel oldFeature = EngineFeatureMgr.quality;
                LightFaceEffect light = camGo.GetComponent<LightFaceEffect>();
                light.TerrainXQulity = TerrainXQualityLevel.High;
                // A transparent material on a scene object; its render queue shows whether turning
                // the effect on and off swaps queues.
                GameObject glass = new GameObject("glass");
                Material mat = new Material(Shader.Find("GOE/AlphaBlend(unlit)"));
                mat.renderQueue = (int)RenderQueue.Transparent;
                glass.AddComponent<MeshRenderer>().sharedMaterial = mat;
                Entity hero = MURoot.Scene.AddEntity();
                Entity other = MURoot.Scene.AddEntity();
                EngineLoop.RunFrame();
                try
                {
                    // Without a look target there is nothing to focus on.
                    mod.EnableDof(true);
                    Assert.Null(camGo.GetComponent<DepthOfField>());

                    // A target still loading gets the effect with all its settings, focus aside.
                    MURoot.MUCamera.LookAt(MURoot.Scene.AddEntity("hero.prefab"));
                    mod.EnableDof(true);
                    Assert.True(camGo.GetComponent<DepthOfField>().IsUiDOF);
                    mod.EnableDof(false);
                    EngineLoop.RunFrame();

                    MURoot.MUCamera.LookAt(hero);
                    mod.EnableDof(true);
                    DepthOfField dof = camGo.GetComponent<DepthOfField>();
                    Assert.True(dof.enabled);
                    Assert.Same(hero.GameObject.transform, dof.FocalTransform);
                    // While the effect is on, the transparent material sits in the geometry queue.
                    Assert.Equal((int)RenderQueue.Geometry, mat.renderQueue);

                    // The camera's new target becomes the focus.
                    MURoot.MUCamera.LookAt(other);
                    Assert.Same(other.GameObject.transform, dof.FocalTransform);

                    // Turned off after the camera dropped its target, the queues still go back.
                    MURoot.MUCamera.LookAtPos(Vector3.zero);
                    mod.EnableDof(false);
                    // The effect is gone only after a frame has run, which is why the frame comes
                    // before the check.
                    EngineLoop.RunFrame();
                    // Compared with == so that Unity's equality, which treats a destroyed object
                    // as null, decides the check.
                    Assert.True(camGo.GetComponent<DepthOfField>() == null);
                    Assert.Equal((int)RenderQueue.Transparent, mat.renderQueue);

                    // Below Normal quality the effect is not added.
                    light.TerrainXQulity = TerrainXQualityLevel.Low;
                    mod.EnableDof(true);
                    Assert.True(camGo.GetComponent<DepthOfField>() == null);

                    mod.SetLutify("warm.png");
                    // The texture loads over frames, and three frames are enough for this load to
                    // finish.
                    EngineLoop.RunFrames(3);
                    Assert.True(light.LutifyEnable);
                    // The texture is named after the file without its extension, and the blend is
                    // full.
                    Assert.Equal("warm", light.LutifyTexture.name);
                    Assert.Equal(1f, light.LutifyBlend);

                    // A load that ends after the scene changed is dropped.
                    light.LutifyEnable = false;
                    mod.SetLutify("warm.png");
                    // OnEnterScene is called between the request and the end of its load.
                    mod.OnEnterScene();
                    EngineLoop.RunFrames(3);
                    Assert.False(light.LutifyEnable);
                }
                finally
                {
                    // Turning the effect off here puts the material's queue back even when an
                    // assertion above failed.
                    mod.EnableDof(false);
                    MURoot.GameMod = null;
                    light.TerrainXQulity = oldQuality;
                    EngineFeatureMgr.quality = oldFeature;
                    Object.DestroyImmediate(glass);
                }
            }
        }
    }
}
