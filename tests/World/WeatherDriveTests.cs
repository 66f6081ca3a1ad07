/*
 * Drives a two-state weather Machine through WeatherDynamic, from Lua scene calls and from GM
 * commands. MakeMachine builds the day and rain states, and Frames advances the engine and then
 * WeatherSysMod once per frame. Each test resets the static IsAutoUpdate flag and
 * RenderSettings.skybox in finally, because both outlive the objects it destroys.
 */
using LuaInterface;
using MUEngine;
using MUGame;
using Tests.Engine;
using UnityEngine;
using Weather;
using Xunit;

namespace Tests.World
{
    public class WeatherDriveTests
    {
        // A day state (the initial one) and a rain state with a RainComp; day_cycle 0.4 runs the
        // clock at one game hour per second (30 frames).
        private static Machine MakeMachine()
        {
            SkyBoxSetting sky = ScriptableObject.CreateInstance<SkyBoxSetting>();
            sky.SkyMaterial = new Material(Shader.Find("Skybox/Weather"));
            State day = ScriptableObject.CreateInstance<State>();
            day.stateID = "day";
            State rain = ScriptableObject.CreateInstance<State>();
            rain.stateID = "rain";
            rain.ComponentArray.Add(ScriptableObject.CreateInstance<RainComp>());
            Machine m = ScriptableObject.CreateInstance<Machine>();
            m.skyboxSetting = sky;
            m.day_cycle = 0.4f;
            // day is added first, so it is states[0] and the starting state; rain is states[1],
            // the state given a fog curve in the first test and chosen by Egn_Weather1.
            m.AddState(day);
            m.AddState(rain);
            return m;
        }

        // The player loop with the module that drives the weather.
        private static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                EngineLoop.RunFrame();
                WeatherSysMod.Instance.Update();
            }
        }

        [Fact]
        public void TheScenesWeatherEntriesFromLuaStartTheDriveAfterAHoldAndRainFadesInAndBackToTheDay()
        {
            using (EngineTestHost host = new EngineTestHost())
            using (LuaState lua = new LuaState())
            {
                host.AddFile("rain.bundle", "PPRain.prefab", "");
                Material rainMat = new Material(Shader.Find("PPRain"));
                // The rain prefab asset carries a renderer with rainMat, so the test can read
                // _Density from the material the drops use.
                EngineTestHost.BundleAsset("rain.bundle", "PPRain.prefab").AddComponent<MeshRenderer>().sharedMaterial = rainMat;
                GameObject sun = new GameObject("sun");
                Machine m = MakeMachine();
                // A flat fog curve at 0.8 makes the expected _FogIntensity 0.8 wherever the fade
                // stands.
                m.states[1].fogIntensity = AnimationCurve.Linear(0f, 0.8f, 1f, 0.8f);
                GameObject go = new GameObject("weather");
                go.AddComponent<WeatherDynamic>().weatherMachine = m;
                // A story holds the weather.
                WeatherManager hold = go.AddComponent<WeatherManager>();
                hold.isStay = true;
                LuaBinder.Bind(lua);
                lua["scene"] = MURoot.Scene;
                try
                {
                    lua.DoString("scene:UpdateSkyBoxColor(8, 0)");
                    Frames(30);
                    // While isStay is set the clock stays at 8 through the 30 frames; once it is
                    // cleared, 30 frames move it one game hour to 9.
                    Assert.Equal(8f, m.curTime, 2);
                    Assert.Same(m.skyboxSetting.SkyMaterial, RenderSettings.skybox);
                    hold.isStay = false;
                    Frames(30);
                    Assert.Equal(9f, m.curTime, 1);

                    lua.DoString("scene:OpenRain(0.5, 0.1)");
                    Frames(12);
                    Assert.Equal("rain", m.currentState.stateID);
                    Assert.Equal(0.8f, Shader.GetGlobalFloat("_FogIntensity"), 3);
                    // OpenRain places the drops as a child of the main camera; after 12 frames the
                    // state is rain and the density is above 0.5.
                    Transform drops = Camera.main.transform.Find("PPRain(Clone)");
                    Assert.NotNull(drops);
                    Assert.True(rainMat.GetFloat("_Density") > 0.5f);

                    // Within 2 frames CloseRain returns to day, zeroes the drops' density, sets
                    // _RainSmoothAdd to 1 and destroys the drops.
                    lua.DoString("scene:CloseRain()");
                    Frames(2);
                    Assert.Equal("day", m.currentState.stateID);
                    Assert.Equal(0f, rainMat.GetFloat("_Density"));
                    Assert.Equal(1f, Shader.GetGlobalFloat("_RainSmoothAdd"));
                    // Unity's overloaded == makes a destroyed Transform compare equal to null,
                    // which Assert.Null would not see.
                    Assert.True(drops == null);
                }
                finally
                {
                    WeatherDynamic.IsAutoUpdate = false;
                    Object.DestroyImmediate(go);
                    Object.DestroyImmediate(sun);
                    RenderSettings.skybox = null;
                }
            }
        }

        [Fact]
        public void GmWeatherOnLoadsTheWeatherPrefabAndWeather1SwitchesToItsSecondState()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                host.AddFile("weather.bundle", "LYC_WeatherObj.prefab", "");
                host.AddFile("rain.bundle", "PPRain.prefab", "");
                GameObject sun = new GameObject("sun");
                Machine m = MakeMachine();
                GameObject prefab = EngineTestHost.BundleAsset("weather.bundle", "LYC_WeatherObj.prefab");
                prefab.AddComponent<WeatherDynamic>().weatherMachine = m;
                prefab.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Skybox/Weather"));
                try
                {
                    MMUTool.OnGameCmd("Egn_WeatherOn");
                    Frames(2);
                    Assert.Same(m.skyboxSetting.SkyMaterial, RenderSettings.skybox);
                    Assert.True(WeatherDynamic.IsAutoUpdate);
                    // 2 frames move the clock at most 2/30 of an hour past 8, which stays within
                    // the 8 to 8.1 range.
                    Assert.InRange(m.curTime, 8f, 8.1f);
                    Assert.Equal("day", m.currentState.stateID);

                    MMUTool.OnGameCmd("Egn_Weather1");
                    // Egn_Weather1 switches at once, before any frame runs, and the clock keeps
                    // running to about 9 after 30 more frames.
                    Assert.Equal("rain", m.currentState.stateID);
                    Frames(30);
                    Assert.InRange(m.curTime, 9f, 9.2f);
                }
                finally
                {
                    WeatherDynamic.IsAutoUpdate = false;
                    // The scene instance is found by type, because the test holds only the prefab
                    // asset.
                    Object.DestroyImmediate(Object.FindObjectOfType<WeatherDynamic>().gameObject);
                    Object.DestroyImmediate(sun);
                    RenderSettings.skybox = null;
                }
            }
        }
    }
}
