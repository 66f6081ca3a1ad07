/*
 * Tests three separate pieces of panel and list state. Expand panels configured through UIBGConfig
 * share a scene blur, whose blend ShaderMod fades in over frames while a panel wants it and out
 * after the last one hides, and a UI blur drawn only by the panel that holds it. A list visibility
 * manager shows the items a layout reports as in view and refreshes, in these cases, only an item
 * that stays in view and is not released. A weather state button derives its rect from position,
 * scroll and drag, and collects its components' icons.
 */
using System.Collections.Generic;
using MUGame;
using UnityEngine;
using Weather;
using Xunit;

namespace Tests.UI
{
    public class PanelStateTests
    {
        /// <summary>
        /// A weather component whose icon can be set directly, so the button test can mix a
        /// component with an icon, a null slot and one whose icon is null.
        /// </summary>
        private class IconComp : WeatherComp
        {
            public Texture2D Icon;

            public override Texture2D GetIcon
            {
                get { return Icon; }
            }
        }

        /// <summary>
        /// A layout whose visible window is the fixed slice [First, First + Count) of the items;
        /// every other member does nothing, so only CalcShowItems decides what the manager shows.
        /// </summary>
        private class WindowLayout : IListViewLayout
        {
            public int First;
            public int Count;

            public override bool IsVert
            {
                get { return true; }
            }

            public override void DoLayout(List<ListViewLogicItem> items)
            {
            }

            public override void DoLayoutAppend(List<ListViewLogicItem> items)
            {
            }

            public override void CalcShowItems(List<ListViewLogicItem> items, ref List<ListViewLogicItem> visible_items)
            {
                // GetRange throws if the slice runs past the list, so First + Count must stay
                // within the item count; the tests keep it at most 4.
                visible_items.AddRange(items.GetRange(First, Count));
            }

            public override float GetDocSize()
            {
                return 0f;
            }

            public override float GetDocPosition()
            {
                return 0f;
            }

            public override void SetDocPosition(float pos)
            {
            }
        }

        /// <summary>
        /// Builds an inactive panel whose UIBGConfig says whether it blurs the game scene and
        /// whether it draws the UI blur; starting inactive lets each test trigger the effect by
        /// setting Visible.
        /// </summary>
        private static GameUICompoentExpand BlurPanel(string name, bool gameBlur, bool uiBlur)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            UIBGConfig config = go.AddComponent<UIBGConfig>();
            config.m_GameBlur = gameBlur;
            config.m_UIBlur = uiBlur;
            go.SetActive(false);
            return GameUIComponent.Make<GameUICompoentExpand>(go);
        }

        [Fact]
        public void ExpandPanelsShareTheSceneBlurAndOnlyTheFirstDrawsTheUIBlur()
        {
            // The test drives this ShaderMod's Update by hand each frame, and clears
            // ShaderMod.Instance at the end.
            ShaderMod shader = new ShaderMod();
            GameUICompoentExpand a = BlurPanel("UI-A", true, true);
            GameUICompoentExpand b = BlurPanel("UI-B", true, true);
            GameUICompoentExpand c = BlurPanel("UI-C", false, true);

            // Showing a and b turns the scene blend keyword on; a claims the UI blur first, so b
            // does not draw it.
            a.Visible = true;
            b.Visible = true;
            Assert.True(Shader.IsKeywordEnabled(ShaderMod.BlendKeyword));
            Assert.True(a.GetComponent<BoxBlurSprite>().IsDrawing);
            Assert.False(b.GetComponent<BoxBlurSprite>().IsDrawing);

            // Hiding a panel that does not hold the UI blur keeps it held.
            b.Visible = false;
            // c does not blur the scene, and it still cannot draw the UI blur while a holds it.
            c.Visible = true;
            Assert.False(c.GetComponent<BoxBlurSprite>().IsDrawing);
            // Ten updates let the blend reach 1 while a, which blurs the scene, is still shown.
            for (int i = 0; i < 10; i++)
            {
                EngineLoop.RunFrame();
                shader.Update();
            }
            Assert.Equal(1f, Shader.GetGlobalFloat(ShaderMod.BlendProperty));

            // The last panel blurring the scene to close fades the blend out.
            a.Visible = false;
            // Hiding and reshowing c after a is gone lets c take the UI blur that a released.
            c.Visible = false;
            c.Visible = true;
            Assert.True(c.GetComponent<BoxBlurSprite>().IsDrawing);
            for (int i = 0; i < 10; i++)
            {
                EngineLoop.RunFrame();
                shader.Update();
            }
            Assert.Equal(0f, Shader.GetGlobalFloat(ShaderMod.BlendProperty));
            Assert.False(Shader.IsKeywordEnabled(ShaderMod.BlendKeyword));

            c.Visible = false;
            ShaderMod.Instance = null;
            Object.DestroyImmediate(a.gameObject);
            Object.DestroyImmediate(b.gameObject);
            Object.DestroyImmediate(c.gameObject);
        }

        [Fact]
        public void ListItemsAreShownHiddenAndRefreshedAsTheViewMoves()
        {
            List<ListViewLogicItem> items = new List<ListViewLogicItem>();
            List<int> refreshed = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                GameObject go = new GameObject("Item" + i, typeof(RectTransform));
                go.SetActive(false);
                int id = i;
                // Copying the loop index into id gives each refresh callback its own value instead
                // of the shared loop variable.
                items.Add(new ListViewLogicItem { UI = GameUIComponent.Make<GameUIComponent>(go), OnRefresh = it => refreshed.Add(id) });
            }
            ListItemGraphicUpdateMgr mgr = new ListItemGraphicUpdateMgr();
            WindowLayout layout = new WindowLayout { First = 0, Count = 2 };

            // With the window at items 0 and 1, those two are shown and the others stay hidden.
            mgr.UpdateListItemVisible(layout, items);
            Assert.Equal(new[] { true, true, false, false }, items.ConvertAll(it => it.UI.Visible).ToArray());

            // Item 1 stays in view and is refreshed; item 2 comes into view and is not.
            mgr.CalcNeedRefreshItems(items[0]);
            layout.First = 1;
            mgr.UpdateListItemVisible(layout, items);
            Assert.Equal(new[] { false, true, true, false }, items.ConvertAll(it => it.UI.Visible).ToArray());
            Assert.Equal(new[] { 1 }, refreshed);

            // A released item is not refreshed; an item leaving the view is hidden, not refreshed.
            mgr.CalcNeedRefreshItems(null);
            // Item 2 stays in view after the window moves, yet as a released item it is not
            // refreshed.
            items[2].IsReleased = true;
            layout.First = 2;
            mgr.UpdateListItemVisible(layout, items);
            Assert.Equal(new[] { 1 }, refreshed);
            Assert.Equal(new[] { false, false, true, true }, items.ConvertAll(it => it.UI.Visible).ToArray());
            foreach (ListViewLogicItem item in items)
            {
                Object.DestroyImmediate(item.UI.gameObject);
            }
        }

        [Fact]
        public void AStateButtonFollowsScrollAndDragAndListsItsComponentIcons()
        {
            State state = ScriptableObject.CreateInstance<State>();
            state.name = "Rain";
            Texture2D icon = new Texture2D(8, 8);
            IconComp withIcon = ScriptableObject.CreateInstance<IconComp>();
            withIcon.Icon = icon;
            state.ComponentArray.Add(withIcon);
            state.ComponentArray.Add(null);
            state.ComponentArray.Add(ScriptableObject.CreateInstance<IconComp>());
            StateButton button = new StateButton(state, new Vector2(10, 20), 3);

            button.scroll = new Vector2(5, 5);
            button.delta = new Vector2(1, -1);
            // The rect adds scroll and drag to the position: x = 10 + 5 + 1 = 16 and y = 20 + 5 -
            // 1 = 24, with a 200 by 50 size.
            Assert.Equal(new Rect(16, 24, 200, 50), button.buttonRect);
            Assert.Equal(new Vector2(111, 44), button.IntputVector2);
            Assert.Equal("Rain", button.buttonName.text);
            // Only the component with a texture contributes: the null entry and the component
            // whose icon is null are both left out.
            Assert.Equal(new List<Texture2D> { icon }, button.GetCompoentIcon());
            Object.DestroyImmediate(state.ComponentArray[2]);
            Object.DestroyImmediate(withIcon);
            Object.DestroyImmediate(state);
        }
    }
}
