using UnityEngine;
using Weather;
using Xunit;

namespace Tests.World
{
    public class WeatherTests
    {
        // A day state (the initial one) and a rain state lasting 0.2 game hours with 0.1-hour
        // fades; day_cycle 0.4 runs the clock at one game hour per second.
        private static Machine MakeMachine(out State day, out State rain)
        {
            SkyBoxSetting sky = ScriptableObject.CreateInstance<SkyBoxSetting>();
            sky.SkyMaterial = new Material(Shader.Find("Skybox/Weather"));
            sky.nightTime = 20f;
            day = ScriptableObject.CreateInstance<State>();
            day.stateID = "day";
            rain = ScriptableObject.CreateInstance<State>();
            rain.stateID = "rain";
            rain.duration = 0.2f;
            rain.fadeTime = 0.1f;
            rain.fogIntensity = AnimationCurve.Linear(0f, 0.8f, 1f, 0.8f);
            Machine m = ScriptableObject.CreateInstance<Machine>();
            m.skyboxSetting = sky;
            m.day_cycle = 0.4f;
            m.AddState(day);
            m.AddState(rain);
            return m;
        }

        // WeatherSysMod's per-frame call: WeatherDynamic is not a Unity message receiver.
        private static void Frames(WeatherDynamic wd, int n)
        {
            for (int i = 0; i < n; i++)
            {
                EngineLoop.RunFrame();
                wd.OnUpdate();
            }
        }

        [Fact]
        public void TheDayCycleDrivesSkyAndFogAndARainStateFadesInAndBackToTheDay()
        {
            GameObject sun = new GameObject("sun");
            State day, rain;
            Machine m = MakeMachine(out day, out rain);
            GameObject go = new GameObject("weather");
            WeatherDynamic wd = go.AddComponent<WeatherDynamic>();
            wd.weatherMachine = m;
            wd.OnEnterStage(8f, null, 0f);
            Assert.Same(m.skyboxSetting.SkyMaterial, RenderSettings.skybox);

            Frames(wd, 30);
            Assert.Equal(9f, m.curTime, 1);
            Assert.Same(day, m.currentState);
            Assert.Equal(day.fogIntensity.Evaluate((m.curTime - day.fadeTime) / 24f), Shader.GetGlobalFloat("_FogIntensity"), 2);

            wd.ChangeWeather("rain");
            Frames(wd, 8);
            Assert.Same(rain, m.currentState);
            Assert.Equal(0.8f, Shader.GetGlobalFloat("_FogIntensity"), 3);

            Frames(wd, 10);
            Assert.Same(day, m.currentState);
            Frames(wd, 2);
            Assert.Equal(day.fogIntensity.Evaluate((m.curTime - day.fadeTime) / 24f), Shader.GetGlobalFloat("_FogIntensity"), 2);

            Object.DestroyImmediate(go);
            Object.DestroyImmediate(sun);
            RenderSettings.skybox = null;
        }

        [Fact]
        public void TheClockWrapsAtMidnightAndAnUnknownStateFallsBackToTheInitialOne()
        {
            GameObject sun = new GameObject("sun");
            State day, rain;
            Machine m = MakeMachine(out day, out rain);
            m.Initialize(23.99f, "rain", 0f);
            m.Execute();
            Assert.Equal(0f, m.curTime);
            Assert.Same(rain, m.currentState);

            m.ChangeState("snow");
            m.Execute();
            Assert.Same(day, m.currentState);
            Object.DestroyImmediate(sun);
            RenderSettings.skybox = null;
        }
    }
}
