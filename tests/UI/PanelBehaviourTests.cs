/*
 * Checks two small panel behaviours by driving the frame loop: an auto-close panel that hides
 * itself and calls onAutoClose when a mouse press lands outside its rect but stays open for
 * presses inside it, and a toggle helper that paints its target Text with one colour when on and
 * another when off. Raw mouse input is set through Input.SetMouse and takes effect when a frame
 * runs.
 */
using MUGame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests.UI
{
    public class PanelBehaviourTests
    {
        [Fact]
        public void AutoClosePanelClosesOnAPressOutsideItselfOnly()
        {
            GameObject es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            // An overlay canvas with a GraphicRaycaster, plus the panel's Image, make the panel
            // hit-testable at its screen position.
            GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.AddComponent<GraphicRaycaster>();
            GameObject panel = new GameObject("Panel-Menu", typeof(RectTransform));
            panel.transform.SetParent(canvas.transform, false);
            ((RectTransform)panel.transform).sizeDelta = new Vector2(100f, 100f);
            panel.AddComponent<Image>();
            AutoClosePanel auto = panel.AddComponent<AutoClosePanel>();
            int closed = 0;
            auto.onAutoClose = () => closed++;
            // One frame lets the components start before any input arrives.
            EngineLoop.RunFrame();

            Vector2 inside = PointerSimulator.ScreenPointOf(panel);
            Input.SetMouse(inside, 0, true);
            EngineLoop.RunFrame();
            Input.SetMouse(inside, 0, false);
            EngineLoop.RunFrame();
            Assert.True(panel.activeSelf);

            // A press 200 pixels up and right of the centre falls outside the 100-square panel;
            // the panel closes during this frame, before the release is processed.
            Input.SetMouse(inside + new Vector2(200f, 200f), 0, true);
            EngineLoop.RunFrame();
            Input.SetMouse(inside, 0, false);
            Assert.False(panel.activeSelf);
            Assert.Equal(1, closed);
            Object.DestroyImmediate(canvas);
            Object.DestroyImmediate(es);
        }

        [Fact]
        public void ToggleColoursItsTextByState()
        {
            GameObject go = new GameObject("Toggle-Tab", typeof(RectTransform));
            Toggle toggle = go.AddComponent<Toggle>();
            toggle.isOn = false;
            ToggleChangeTextColor colour = go.AddComponent<ToggleChangeTextColor>();
            colour.m_TargetText = go.AddComponent<Text>();
            colour.m_SelectColor = Color.yellow;
            colour.m_UnSelectColor = Color.gray;
            // The first frame applies the colour for the initial off state.
            EngineLoop.RunFrame();
            Assert.Equal(Color.gray, colour.m_TargetText.color);

            // Setting isOn updates the colour at once, without running a frame.
            toggle.isOn = true;
            Assert.Equal(Color.yellow, colour.m_TargetText.color);
            Object.DestroyImmediate(go);
        }
    }
}
