/*
 * Exercises the effect-camera module through the module manager. Adding an effect puts its filter
 * component on the camera object, enables it and turns the camera on. SetEffectParameter fades the
 * filter's value over frame time and closes the effect when the fade ends. Repeated adds of one
 * type are counted, so the camera turns off only after the same number of closes. Each test
 * registers the module with ModuleMgr and, in finally, disposes the manager and destroys the
 * camera object.
 */
using UnityEngine;
using Utils;
using Xunit;

namespace Tests.Effects
{
    public class EffectCameraModTests
    {
        [Fact]
        public void AddEffect_then_SetEffectParameter_fades_the_filter_and_closes_it_at_the_end()
        {
            GameObject camGo = new GameObject("EffectCamera");
            Camera cam = camGo.AddComponent<Camera>();
            EffectCameraMod mod = new EffectCameraMod();
            ModuleMgr.Instance.AddModule(mod);
            try
            {
                // Once the module is registered, the camera starts off while no effect is open.
                Assert.False(cam.enabled);

                mod.AddEffect(EffectCameraMod.EffectType.EffectType_RGBChange);
                CameraFilterPack_Color_RGB rgb = camGo.GetComponent<CameraFilterPack_Color_RGB>();
                Assert.True(rgb.enabled);
                Assert.True(cam.enabled);

                mod.SetEffectParameter(EffectCameraMod.EffectType.EffectType_RGBChange, 1f, 0.2f, 1f, true);
                float t = 0f;
                for (int i = 0; i < 15; i++)
                {
                    EngineLoop.RunFrame();
                    // The test calls the manager's Update itself after each engine frame, since
                    // nothing else drives modules here.
                    ModuleMgr.Instance.Update();
                    t += Time.deltaTime;
                }
                // The value rises from 0.2 toward 1 at 0.8 per second of summed frame time. If t
                // were 0.5 s, it would read 0.6.
                Assert.Equal(0.2f + 0.8f * t, rgb.value, 3);
                Assert.True(rgb.enabled);

                // The 30 further frames run past the fade's end. The value is expected to settle
                // at 1, the filter, camera and module to switch off, and the fade to close the
                // effect.
                for (int i = 0; i < 30; i++)
                {
                    EngineLoop.RunFrame();
                    ModuleMgr.Instance.Update();
                }
                Assert.Equal(1f, rgb.value, 5);
                Assert.False(rgb.enabled);
                Assert.False(cam.enabled);
                Assert.False(mod.Enable);
            }
            finally
            {
                ModuleMgr.Instance.Dispose();
                Object.DestroyImmediate(camGo);
            }
        }

        [Fact]
        public void A_second_AddEffect_of_the_same_type_needs_two_closes_before_the_camera_turns_off()
        {
            GameObject camGo = new GameObject("EffectCamera");
            Camera cam = camGo.AddComponent<Camera>();
            EffectCameraMod mod = new EffectCameraMod();
            ModuleMgr.Instance.AddModule(mod);
            try
            {
                mod.AddEffect(EffectCameraMod.EffectType.EffectType_Blood, 0.4f, 0.1f);
                mod.AddEffect(EffectCameraMod.EffectType.EffectType_Blood, 0.5f, 0.2f);
                // The second add's hole size of 0.5 replaces the first one's 0.4.
                Assert.Equal(0.5f, camGo.GetComponent<CameraFilterPack_Vision_Blood>().HoleSize);

                mod.CloseEffect(EffectCameraMod.EffectType.EffectType_Blood);
                Assert.True(cam.enabled);
                mod.CloseEffect(EffectCameraMod.EffectType.EffectType_Blood);
                Assert.False(cam.enabled);
                // A close beyond the adds is expected to leave nothing owed. One add then turns
                // the camera on again.
                mod.CloseEffect(EffectCameraMod.EffectType.EffectType_Blood);
                mod.AddEffect(EffectCameraMod.EffectType.EffectType_Blood, 0.5f, 0.2f);
                Assert.True(cam.enabled);
            }
            finally
            {
                ModuleMgr.Instance.Dispose();
                Object.DestroyImmediate(camGo);
            }
        }
    }
}
