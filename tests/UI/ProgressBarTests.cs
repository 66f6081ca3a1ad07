/*
 * Checks that a progress bar built over a Slider with a child text animates toward a target at a
 * set speed, reaches it, updates the slider, calls its value-change handler and fires onTweenDone
 * once, keeps the text it was given, and also takes an immediate value through the property
 * interface, where NaN ends up as zero.
 */
using MUGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.UI
{
    public class ProgressBarTests
    {
        [Fact]
        public void ProgressBarTweensToAValueAndFiresOnTweenDone()
        {
            GameObject go = new GameObject("Slider-Exp", typeof(RectTransform));
            Slider slider = go.AddComponent<Slider>();
            UISliderController controller = go.AddComponent<UISliderController>();
            GameObject num = new GameObject("num", typeof(RectTransform));
            num.transform.SetParent(go.transform, false);
            num.AddComponent<Text>();

            GameProgressBar bar = GameUIComponent.Make<GameProgressBar>(go);
            int done = 0;
            bar.onTweenDone = () => done++;
            float changed = -1f;
            bar.AddValueChangeHandler(v => changed = v);
            // At 1 per second the climb from 0 to 0.6 should be partway after 5 frames and
            // finished before 45.
            bar.SliderSpeedPerSecond = 1f;
            bar.ValueStr = "60/100";
            bar.SetValueTween(0.6f);

            EngineLoop.RunFrames(5);
            Assert.InRange(bar.Value, 0.01f, 0.59f);
            Assert.Equal(0, done);
            EngineLoop.RunFrames(40);
            Assert.Equal(0.6f, bar.Value, 3);
            Assert.Equal(0.6f, slider.value, 3);
            Assert.Equal(0.6f, changed, 3);
            Assert.Equal(1, done);
            // The text set through ValueStr is still there once the tween ends.
            Assert.Equal("60/100", bar.ValueStr);

            // ProgVal from Lua sets the value at once; NaN becomes 0.
            bar.SetProperty((int)UIProperty.ProgVal, 0.25);
            Assert.Equal(0.25f, (float)bar.GetProperty((int)UIProperty.ProgVal), 3);
            bar.Value = float.NaN;
            Assert.Equal(0f, slider.value);
            Object.DestroyImmediate(go);
        }
    }
}
