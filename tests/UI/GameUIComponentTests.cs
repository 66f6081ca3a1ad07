/*
 * Exercises GameUIComponent wrappers on hierarchies built with UINodes.Node. Make looks up
 * children by id path, and numbered properties move, size and name them. Clicks and presses are
 * driven by PointerSimulator through an EventSystem. Tests reset the simulator and destroy the
 * objects they created.
 */
using System.Collections.Generic;
using GOGUI;
using LuaInterface;
using MUGame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Tests.UI.UINodes;

namespace Tests.UI
{
    public class GameUIComponentTests
    {
        [Fact]
        public void MakeFindsAChildByIdPathAndPropertiesMoveAndSizeIt()
        {
            GameObject root = Node("UI-Bag", null);
            root.AddComponent<Canvas>();
            GameObject btn = Node("Button-OK", Node("Content", root.transform).transform);
            Node("Text", btn.transform).AddComponent<Text>();

            GamePanel panel = GameUIComponent.Make<GamePanel>(root);
            // A colon-separated path and a slash-separated path both resolve to the nested
            // children.
            GameButton button = panel.Make<GameButton>("Content:Button-OK");
            GameLabel label = panel.Make<GameLabel>("Content/Button-OK/Text");
            Assert.Same(btn, button.gameObject);
            // Asking the object for its wrapper returns the same instance Make returned.
            Assert.Same(button, btn.ToGameUIComponent());
            // A path that matches no child yields null, not an exception.
            Assert.Null(panel.Make<GameButton>("Content:Button-No"));

            // X takes a double and Y an int. The asserts read both back as the float fields of
            // anchoredPosition.
            button.SetProperty((int)UIProperty.X, 12.5);
            button.SetProperty((int)UIProperty.Y, -4);
            button.SetProperty((int)UIProperty.Width, 80);
            button.SetProperty((int)UIProperty.Height, 30);
            // The button's text ends up in its child Text, which the label wrapper reads.
            button.Text = "OK";
            Assert.Equal(new Vector2(12.5f, -4f), ((RectTransform)btn.transform).anchoredPosition);
            Assert.Equal(80f, (float)button.GetProperty((int)UIProperty.Width));
            Assert.Equal(30f, (float)button.GetProperty((int)UIProperty.Height));
            Assert.Equal("Button-OK", button.GetProperty((int)UIProperty.Name));
            Assert.Equal("OK", label.Text);
            // ProgVal is not accepted on a button, and the call throws LuaException.
            Assert.Throws<LuaException>(() => button.SetProperty((int)UIProperty.ProgVal, 1));
            Object.DestroyImmediate(root);
        }

        [Fact]
        public void AClickReachesTheCSharpHandlerAndTheLuaHandler()
        {
            // Pointer events are dispatched through the EventSystem, so one must exist before
            // PointerSimulator is used.
            GameObject es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            GameObject root = Node("UI-Main", null);
            GameObject btn = Node("Button-Go", root.transform);
            GameButton button = GameUIComponent.Make<GameUIComponent>(root).Make<GameButton>("Button-Go");
            List<GameObject> clicked = new List<GameObject>();
            button.AddClickCallBack(go => clicked.Add(go));
            // The same handler added twice runs twice, which is why one click yields two entries.
            button.AddClickCallBack(go => clicked.Add(go));

            using (LuaState lua = new LuaState())
            {
                lua.DoString("clicks = 0 function onClick(ui) if ui ~= nil then clicks = clicks + 1 end end");
                // The Lua handler counts a click only when its argument is not nil.
                button.SetEventListener(UILuaEventListener.EVENT_CLICK, lua.GetFunction("onClick"));

                Assert.Same(btn, PointerSimulator.Click(btn));
                Assert.Equal(2, clicked.Count);
                Assert.Same(btn, clicked[0]);
                Assert.Equal(1, System.Convert.ToInt32(lua["clicks"]));
                // The event listener's parameter is the wrapper, which the Lua handler receives.
                Assert.Same(button, EventTriggerListener.Get(btn).parameter);

                // After Dispose the Lua handler is gone; the C# handlers stay on the object.
                button.Dispose();
                PointerSimulator.Click(btn);
                Assert.Equal(1, System.Convert.ToInt32(lua["clicks"]));
                // The second click raises the count to 4, two per click, while the Lua count stays
                // at 1.
                Assert.Equal(4, clicked.Count);
            }
            // The simulator keeps pointer state between calls, so it is reset before the next
            // test.
            PointerSimulator.Reset();
            Object.DestroyImmediate(root);
            Object.DestroyImmediate(es);
        }

        [Fact]
        public void ALongPressFiresOnceAndCanSwallowTheClickThatEndsIt()
        {
            GameObject es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            GameObject btn = Node("Button-Hold", null);
            GameUIComponent ui = GameUIComponent.Make<GameUIComponent>(btn);
            int clicks = 0;
            int longPresses = 0;
            ui.AddClickCallBack(go => clicks++);
            ui.AddLongPressCallBack(go => longPresses++);

            PointerSimulator.Click(btn);
            Assert.Equal(1, clicks);

            // After this call the release that ends a long press does not count as a click.
            ui.ForbidLongPressOnClick();
            PointerSimulator.Down(btn);
            // Holding for 30 frames is enough for the long press to fire, and it fires only once.
            EngineLoop.RunFrames(30);
            PointerSimulator.Up(btn);
            Assert.Equal(1, longPresses);
            Assert.Equal(1, clicks);

            // An ordinary click after the long press still counts.
            PointerSimulator.Click(btn);
            Assert.Equal(2, clicks);
            PointerSimulator.Reset();
            Object.DestroyImmediate(btn);
            Object.DestroyImmediate(es);
        }
    }
}
