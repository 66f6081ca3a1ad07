/*
 * Exercises the camera's LightFaceEffect and the lighting components around it. Most tests build a
 * main camera through MakeCamera and run a frame so the components start. They then switch the
 * static quality tier and check the far clip plane, post effects, mirrors, shadows and the light.
 * Other tests cover image effects and the one-shot screenshot, a reflection texture shared between
 * mirrors, fog blended by distance to a fog area, and light-area colour on materials. The last one
 * reaches the effect through the engine's scene and camera from Lua. Reset sets the tier back to
 * Low because it is static and outlives each test.
 */
using FastShadowReceiver;
using LuaInterface;
using MUEngine;
using Tests.Engine;
using TerrainX;
using UnityEngine;
using Xunit;

namespace Tests.World
{
    public class LightingTests
    {
        /// <summary>
        /// Tags the camera MainCamera and sets the tier to Low before adding GRLightCamera and the
        /// effect. All three default flags are turned on, and the High assertions expect light,
        /// glow and depth of field enabled together.
        /// </summary>
        private static LightFaceEffect MakeCamera(out GameObject cam)
        {
            cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            LightFaceEffect.SetQuality(TerrainXQualityLevel.Low);
            cam.AddComponent<GRLightCamera>();
            LightFaceEffect lfe = cam.AddComponent<LightFaceEffect>();
            lfe.defaultLightdaceEnable = true;
            lfe.defaultGlowEnable = true;
            lfe.defaultDOFEnable = true;
            return lfe;
        }

        /// <summary>
        /// Sets the quality back to Low first, then destroys each given object immediately.
        /// </summary>
        private static void Reset(params GameObject[] gos)
        {
            LightFaceEffect.SetQuality(TerrainXQualityLevel.Low);
            foreach (GameObject go in gos)
            {
                Object.DestroyImmediate(go);
            }
        }

        [Fact]
        public void SetQualitySwitchesTheCameraTiers()
        {
            GameObject cam;
            LightFaceEffect lfe = MakeCamera(out cam);
            GameObject mirror = new GameObject("mirror");
            MirrorReflect mr = mirror.AddComponent<MirrorReflect>();
            // One frame lets the new components start before the Low tier is checked.
            EngineLoop.RunFrame();
            Camera c = cam.GetComponent<Camera>();
            // Far clip per tier as asserted here: Low 150, Middle 250, High 360.
            Assert.Equal(150f, c.farClipPlane);
            Assert.False(lfe.LightEffectEnable);

            LightFaceEffect.SetQuality(TerrainXQualityLevel.High);
            Assert.Equal(TerrainXQualityLevel.High, LightFaceEffect.GetQuality());
            Assert.Equal(360f, c.farClipPlane);
            // High enables light, glow and depth of field, the GRLightCamera and the mirror.
            Assert.True(lfe.LightEffectEnable && lfe.GlowEnable && lfe.DOFEnable);
            Assert.True(cam.GetComponent<GRLightCamera>().enabled);
            Assert.True(mr.enabled);

            LightFaceEffect.SetQuality(TerrainXQualityLevel.Middle);
            Assert.Equal(250f, c.farClipPlane);
            Assert.True(lfe.LightEffectEnable);
            // Middle keeps only the light effect; GRLightCamera and mirrors are switched off.
            Assert.False(lfe.GlowEnable || lfe.DOFEnable);
            Assert.False(cam.GetComponent<GRLightCamera>().enabled);
            Assert.False(mr.enabled);
            Reset(mirror, cam);
        }

        [Fact]
        public void FastShadowReceiverStaysUpToHighAndTheProjectorFollowsTheTarget()
        {
            GameObject cam;
            LightFaceEffect lfe = MakeCamera(out cam);
            GameObject shadow = new GameObject("shadow");
            // The receiver and the projector sit on one object, so its activeSelf covers both.
            lfe.FastShadow = shadow.AddComponent<MeshShadowReceiver>();
            lfe.LightProjector = shadow.AddComponent<LightProjector>();
            GameObject sun = new GameObject("sun");
            Light light = sun.AddComponent<Light>();
            GameObject hero = new GameObject("hero");
            EngineLoop.RunFrame();
            lfe.LookAtTarget = hero.transform;
            // After the frame, the effect has picked up the scene's only Light as MainLight.
            Assert.Same(light, lfe.MainLight);

            LightFaceEffect.SetQuality(TerrainXQualityLevel.High);
            Assert.True(shadow.activeSelf);
            Assert.Same(hero.transform, lfe.LightProjector.m_target);
            // Extents of 8 on each axis give the projector a 16-unit box around the hero.
            Assert.Equal(Vector3.one * 8, lfe.LightProjector.m_targetBounds.extents);
            Assert.Equal(LightShadows.Hard, light.shadows);

            // The receiver's object stays active at High but not at Wonderful; Low then sets the
            // light's shadows back to None.
            LightFaceEffect.SetQuality(TerrainXQualityLevel.Wonderful);
            Assert.False(shadow.activeSelf);
            LightFaceEffect.SetQuality(TerrainXQualityLevel.Low);
            Assert.Equal(LightShadows.None, light.shadows);
            Reset(shadow, sun, hero, cam);
        }

        [Fact]
        public void ImageEffectsRunWhenTheCameraRendersAndAScreenShotIsTakenOnce()
        {
            GameObject cam;
            LightFaceEffect lfe = MakeCamera(out cam);
            EngineLoop.RunFrame();
            int runs = 0;
            // Counts each run and copies source to destination so the frame still reaches the
            // screen.
            EffectImage effect = (src, dst) => { runs++; Graphics.Blit(src, dst); };
            lfe.AddImageEffect(effect);
            // Asking for the screenshot adds a one-shot effect that copies the next frame.
            _ = lfe.ScreenShot;

            EngineLoop.RunFrame();
            // After one rendered frame the added effect has run once, and the screenshot effect
            // has left the list so only the added one remains.
            Assert.Equal(1, runs);
            Assert.Single(lfe.mConst.ImageEffects);

            lfe.RemoveImageEffect(effect);
            EngineLoop.RunFrame();
            // Once removed, the effect is not called on the next frame.
            Assert.Equal(1, runs);
            Reset(cam);
        }

        [Fact]
        public void OnlyTheNearestMirrorRendersAndTheOthersShareItsTexture()
        {
            GameObject cam;
            LightFaceEffect lfe = MakeCamera(out cam);
            GameObject near = new GameObject("near");
            // The camera sits at the origin, so this mirror is 5 units away and the other 50.
            near.transform.position = new Vector3(0f, 0f, 5f);
            Material nearMat = new Material(Shader.Find("Water"));
            near.AddComponent<MeshRenderer>().sharedMaterial = nearMat;
            near.AddComponent<MirrorReflect>();
            GameObject far = new GameObject("far");
            far.transform.position = new Vector3(0f, 0f, 50f);
            Material farMat = new Material(Shader.Find("Water"));
            far.AddComponent<MeshRenderer>().sharedMaterial = farMat;
            far.AddComponent<MirrorReflect>();
            EngineLoop.RunFrame();
            // Low, the starting tier, switches mirrors off; they register again when High enables them.
            LightFaceEffect.SetQuality(TerrainXQualityLevel.High);

            EngineLoop.RunFrame();
            Texture tex = nearMat.GetTexture("_ReflectionTex");
            Assert.NotNull(tex);
            // Both water materials hold the very same texture object under _ReflectionTex.
            Assert.Same(tex, farMat.GetTexture("_ReflectionTex"));
            Reset(near, far, cam);
            // a destroyed mirror takes its reflection camera away at the end of the frame
            EngineLoop.RunFrame();
        }

        [Fact]
        public void FogAreaBlendsTheFogAsItsTargetWalksInAndRestoresItWhenDestroyed()
        {
            GameObject cam;
            LightFaceEffect lfe = MakeCamera(out cam);
            GameObject hero = new GameObject("hero");
            // The hero starts at x = 100, outside the area of radius 50 at the origin, with fog
            // intensity 0 and fog end 100.
            hero.transform.position = new Vector3(100f, 0f, 0f);
            lfe.LookAtTarget = hero.transform;
            lfe.FogIntensity = 0f;
            lfe.FogEnd = 100f;
            GameObject zone = new GameObject("fog");
            FogArea fog = zone.AddComponent<FogArea>();
            fog.lfe = lfe;
            fog.radius = 50f;
            fog.smoothLength = 20f;
            fog.target.fogIntensity = 1f;
            fog.target.fogEnd = 50f;
            fog.target.fogColor = Color.red;
            EngineLoop.RunFrame();
            Assert.Equal(0f, Shader.GetGlobalFloat("_FogIntensity"));

            hero.transform.position = new Vector3(40f, 0f, 0f);
            EngineLoop.RunFrame();
            // At x = 40 both values sit halfway to the target: intensity 0.5 of 0 to 1, and end 75
            // between 100 and 50.
            Assert.Equal(0.5f, Shader.GetGlobalFloat("_FogIntensity"), 4);
            Assert.Equal(75f, lfe.FogEnd, 3);

            // The distance here is about 11.2 (x 10, y 5), deep inside, so the target values are
            // reached in full.
            hero.transform.position = new Vector3(10f, 5f, 0f);
            EngineLoop.RunFrame();
            Assert.Equal(1f, lfe.FogIntensity, 4);
            Assert.Equal(Color.red, Shader.GetGlobalColor("_FogColor"));

            Object.DestroyImmediate(zone);
            // Destroying the area restores intensity 0 and end 100 at once, without running a
            // frame.
            Assert.Equal(0f, Shader.GetGlobalFloat("_FogIntensity"));
            Assert.Equal(100f, lfe.FogEnd);
            Reset(hero, cam);
        }

        [Fact]
        public void ALightAreaObjectTakesTheAreaColourInsideAndGetsItsOwnBackOutside()
        {
            // The area sits at the origin with radius 10, so x = 30 is outside and x = 5 is
            // inside.
            GameObject area = new GameObject("area");
            LightArea la = area.AddComponent<LightArea>();
            la.mLightColor = Color.green;
            la.mRadius = 10f;
            GameObject prop = new GameObject("prop");
            prop.transform.position = new Vector3(30f, 0f, 0f);
            Material mat = new Material(Shader.Find("GOE/Scene"));
            mat.SetColor("_LColor", Color.blue);
            MeshRenderer r = prop.AddComponent<MeshRenderer>();
            r.sharedMaterial = mat;
            prop.AddComponent<LightAreaObject>();
            // Another object on the same material stays inside the area.
            GameObject stays = new GameObject("stays");
            MeshRenderer rStays = stays.AddComponent<MeshRenderer>();
            rStays.sharedMaterial = mat;
            stays.AddComponent<LightAreaObject>();
            // Two frames run before the first check; outside the area the material keeps its own
            // blue.
            EngineLoop.RunFrames(2);
            Assert.Equal(Color.blue, r.sharedMaterial.GetColor("_LColor"));

            prop.transform.position = new Vector3(5f, 0f, 0f);
            EngineLoop.RunFrame();
            Assert.Equal(Color.green, r.sharedMaterial.GetColor("_LColor"));

            prop.transform.position = new Vector3(30f, 0f, 0f);
            EngineLoop.RunFrames(20);
            // Both renderers began on one material, yet they now report different colours, so they
            // no longer share a single material object; the return to blue is checked after 20
            // frames.
            Assert.Equal(Color.blue, r.sharedMaterial.GetColor("_LColor"));
            Assert.Equal(Color.green, rStays.sharedMaterial.GetColor("_LColor"));
            Object.DestroyImmediate(prop);
            Object.DestroyImmediate(stays);
            Object.DestroyImmediate(area);
        }

        [Fact]
        public void TheMainCameraCarriesItsLightFaceEffectWhoseFogAreaFollowsTheCameraTarget()
        {
            using (EngineTestHost host = new EngineTestHost())
            using (LuaState lua = new LuaState())
            {
                host.AddFile("x.bundle", "x.prefab", "");
                LuaBinder.Bind(lua);
                // Exposes the engine's scene and camera to Lua as globals.
                lua["scene"] = MURoot.Scene;
                lua["camera"] = MURoot.MUCamera;
                lua.DoString("near = scene:AddEntity()\n" +
                    "near.Position = { x = 200, y = 0, z = 0 }\n" +
                    "camera:LookAt(near)\n" +
                    "lfe = scene.LightFaceEffect");
                LightFaceEffect lfe = (LightFaceEffect)lua["lfe"];
                // LookAt on an entity with no prefab sets the effect's target to that entity's
                // transform at once.
                Assert.Same(((Entity)lua["near"]).GameObject.transform, lfe.LookAtTarget);
                GameObject zone = new GameObject("fog");
                FogArea fog = zone.AddComponent<FogArea>();
                fog.lfe = lfe;
                fog.radius = 50f;
                fog.target.fogIntensity = 0.25f;
                EngineLoop.RunFrame();
                // The near entity at x = 200 is outside radius 50, so the intensity stays 1 rather
                // than the target's 0.25.
                Assert.Equal(1f, lfe.FogIntensity);

                // A target that loads after LookAt is handed on once it has loaded.
                lua.DoString("far = scene:AddEntity('x.prefab')\n" +
                    "far.Position = { x = 10, y = 0, z = 0 }\n" +
                    "camera:LookAt(far)");
                // Three frames let the prefab entity load and hand itself on. At x = 10 it is
                // inside the area, so the fog takes the target's 0.25.
                EngineLoop.RunFrames(3);
                Assert.Same(((Entity)lua["far"]).GameObject.transform, lfe.LookAtTarget);
                Assert.Equal(0.25f, lfe.FogIntensity);
                Object.DestroyImmediate(zone);
            }
        }
    }
}
