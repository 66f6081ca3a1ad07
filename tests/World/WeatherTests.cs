/*
 * Tests the weather Machine: a helper builds one with two registered states, and the test
 * initializes it, runs one engine frame, calls Execute, then checks the clock, current state and a
 * global shader value.
 */
using UnityEngine;
using Weather;
using Xunit;

namespace Tests.World
{
    public class WeatherTests
    {
        // A day state (the initial one) and a rain state; day_cycle 0.4 runs the clock at one game
        // hour per second.
        private static Machine MakeMachine(out State day, out State rain)
        {
            SkyBoxSetting sky = ScriptableObject.CreateInstance<SkyBoxSetting>();
            sky.SkyMaterial = new Material(Shader.Find("Skybox/Weather"));
            day = ScriptableObject.CreateInstance<State>();
            day.stateID = "day";
            rain = ScriptableObject.CreateInstance<State>();
            rain.stateID = "rain";
            Machine m = ScriptableObject.CreateInstance<Machine>();
            m.skyboxSetting = sky;
            m.day_cycle = 0.4f;
            m.AddState(day);
            m.AddState(rain);
            return m;
        }

        [Fact]
        public void TheClockWrapsAnUnknownStateFallsBackAndAForcedStateStartsAtItsCurvesStart()
        {
            GameObject sun = new GameObject("sun");
            State day, rain;
            Machine m = MakeMachine(out day, out rain);
            // Starting at 23.99 hours, the clock is expected to wrap to exactly 0 while the
            // requested rain state is kept.
            m.Initialize(23.99f, "rain", 0f);
            EngineLoop.RunFrame();
            m.Execute();
            Assert.Equal(0f, m.curTime);
            Assert.Same(rain, m.currentState);

            // "snow" was never added, so the machine is expected to fall back to day.
            m.ChangeState("snow");
            m.Execute();
            Assert.Same(day, m.currentState);

            // Forced in at its very start, a state shows its curves' start values.
            rain.fogIntensity = AnimationCurve.Linear(0f, 0.2f, 1f, 0.9f);
            m.Initialize(12f, "rain", 0f);
            EngineLoop.RunFrame();
            m.Execute();
            // 0.2 is the fog curve's value at 0, compared to three decimal places.
            Assert.Equal(0.2f, Shader.GetGlobalFloat("_FogIntensity"), 3);
            // Clears the created object and global skybox so later tests start clean.
            Object.DestroyImmediate(sun);
            RenderSettings.skybox = null;
        }
    }
}
