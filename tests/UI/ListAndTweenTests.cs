/*
 * Exercises four pieces of the list and animation UI through the frame loop: a grid that clones a
 * hidden template and recycles removed children, a horizontal focus list driven by simulated
 * pointer drags, a row layout that places item data and sizes its content, and position and alpha
 * tweens with delays and one-shot finish callbacks. Each test builds its own objects with the Node
 * helper, advances time with EngineLoop and destroys what it created, so objects do not carry over
 * between tests.
 */
using System.Collections.Generic;
using System.Linq;
using GOGUI;
using MUGame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Tests.UI.UINodes;

namespace Tests.UI
{
    public class ListAndTweenTests
    {
        [Fact]
        public void GameGridMakesChildrenFromItsTemplateAndReusesARemovedOne()
        {
            GameObject gridObj = Node("Grid-Items", null);
            gridObj.AddComponent<GridLayoutGroup>();
            // The grid needs one child to copy; the test expects this template to end up inactive
            // while the copies of it become the grid's children.
            Node("Template", gridObj.transform).AddComponent<Text>();

            GameGrid grid = GameUIComponent.Make<GameGrid>(gridObj);
            // EnsureSize with 3 on an empty grid should leave exactly three GameLabel children,
            // each wrapping the Text copied from the template.
            grid.EnsureSize<GameLabel>(3);
            Assert.Equal(3, grid.ChildCount);
            Assert.NotNull(grid.GetChild<GameLabel>(2).label);
            Assert.False(gridObj.transform.Find("Template").gameObject.activeSelf);

            // Removing index 1 of 3 leaves 2; the removed label is only deactivated, not
            // destroyed, which is what lets the next AddChild hand back the same instance.
            GameLabel removed = grid.RemoveChild<GameLabel>(1);
            Assert.Equal(2, grid.ChildCount);
            Assert.False(removed.gameObject.activeInHierarchy);

            // AddChild reuses the removed label, makes it visible again and appends it at the end
            // (index 2), not at its old index 1.
            GameLabel again = grid.AddChild<GameLabel>();
            Assert.Same(removed, again);
            Assert.True(again.Visible);
            Assert.Equal(3, grid.ChildCount);
            Assert.Same(again, grid.GetChild<GameLabel>(2));

            grid.Clear();
            Assert.Equal(0, grid.ChildCount);
            Object.DestroyImmediate(gridObj);
        }

        [Fact]
        public void FocusListFocusesTheNearestItemAfterADragAndSnapsToIt()
        {
            // PointerSimulator reads EventSystem.current for raycasts, selection and the drag
            // threshold, so a current EventSystem must exist before any pointer call.
            GameObject es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            GameObject listObj = Node("List-Heroes", null);
            ((RectTransform)listObj.transform).sizeDelta = new Vector2(300f, 100f);
            ScrollRect scroll = listObj.AddComponent<ScrollRect>();
            GameObject content = Node("Content", listObj.transform);
            RectTransform contentRt = (RectTransform)content.transform;
            contentRt.anchorMin = contentRt.anchorMax = contentRt.pivot = new Vector2(0f, 1f);
            // Ten items of 100 make 1000 of content against a 300-wide viewport, leaving 700 to
            // scroll through.
            contentRt.sizeDelta = new Vector2(1000f, 100f);
            for (int i = 0; i < 10; i++)
            {
                RectTransform item = (RectTransform)Node("Item" + i, content.transform).transform;
                item.sizeDelta = new Vector2(100f, 100f);
            }
            scroll.content = contentRt;
            scroll.viewport = (RectTransform)listObj.transform;
            scroll.horizontal = true;
            scroll.vertical = false;
            // The list's orientation and item size come from this component; horizontal with
            // 100-wide items matches the content built above.
            UIListComponent config = listObj.AddComponent<UIListComponent>();
            config.IsVert = false;
            config.ItemSize = new Vector2(100f, 100f);

            UISampleFocusList list = GameUIComponent.Make<UISampleFocusList>(listObj);
            int focused = -1;
            // Focusing index 0 first registers the callback through which the snap at the end
            // reports the newly focused index.
            list.SetFocusItemIndex(0, i => focused = i, null);
            EngineLoop.RunFrame();

            // A slow drag of 230 to the left, one step a frame, then release.
            Vector2 start = PointerSimulator.ScreenPointOf(listObj);
            // Press at the list's centre, then 23 moves of 10 pixels; each move goes through
            // Enter, so the drag begins once the pointer is past the EventSystem's
            // pixelDragThreshold and every later frame sees a drag step.
            PointerSimulator.Down(listObj);
            for (int i = 1; i <= 23; i++)
            {
                PointerSimulator.Enter(start + new Vector2(-10f * i, 0f));
                EngineLoop.RunFrame();
            }
            PointerSimulator.Up(start + new Vector2(-230f, 0f));
            // Ninety frames leave time for the coast and the snap to settle before the position is
            // read.
            EngineLoop.RunFrames(90);

            // The list coasts a little after the release, then snaps onto the item nearest to where
            // it stopped and reports that item as focused.
            Assert.InRange(focused, 2, 3);
            // Precision 0 compares rounded values, so the snap must land within half a unit of
            // -100 * focused; for example focused 2 expects x of -200.
            Assert.Equal(-100f * focused, contentRt.anchoredPosition.x, 0);
            // Clears the pointer's hover, press and drag state so a later test's first press does
            // not inherit it.
            PointerSimulator.Reset();
            Object.DestroyImmediate(listObj);
            Object.DestroyImmediate(es);
        }

        [Fact]
        public void LayoutYPlacesItemsInRowsAndResizesTheContentToFit()
        {
            RectTransform viewport = (RectTransform)Node("Viewport", null).transform;
            viewport.sizeDelta = new Vector2(300, 60);
            RectTransform content = (RectTransform)Node("Content", viewport).transform;
            List<ItemData> items = new List<ItemData>();
            // All items are 90 wide; the expected x steps of 95 show 5 as the gap inside a row,
            // and the second row's y of 50 (40 + 10) shows 10 as the gap between rows.
            foreach (float height in new[] { 30f, 40f, 20f, 50f })
            {
                items.Add(new ItemData { width = 90, height = height });
            }
            LayoutY layout = new LayoutY();
            layout.Init(content, viewport);

            // Rows of three: the first row is as tall as its tallest item (40), then a gap of 10.
            float total;
            // Three items per row put the fourth alone on row two, so total = 40 + 10 + 50 = 100,
            // and the content rect is resized to that height.
            layout.CalculateAndAdjust(items, 3, 5, 10, false, out total);
            Assert.Equal(100f, total);
            Assert.Equal(100f, content.rect.height);
            Assert.Equal(new[] { 0f, 95f, 190f, 0f }, items.Select(i => i.x));
            Assert.Equal(new[] { 0f, 0f, 0f, 50f }, items.Select(i => i.y));

            // Reversed, the first row ends at the far edge and the last row starts at zero.
            layout.CalculateAndAdjust(items, 3, 5, 10, true, out total);
            // The first row now sits at 100 - 40 = 60 and the second at 0; the test also expects
            // GetViewport to report 60.
            Assert.Equal(new[] { 60f, 60f, 60f, 0f }, items.Select(i => i.y));
            Assert.Equal(60f, layout.GetViewport());
            Object.DestroyImmediate(viewport.gameObject);
        }

        [Fact]
        public void TweensRunOverThePlayerLoopAlongTheirCurveAndReportTheEnd()
        {
            GameObject go = Node("Image-Fly", null);
            Image image = go.AddComponent<Image>();
            // Begin starts the tween at once; from, to and the curve are set before any frame
            // runs, so the first update already uses them.
            TweenPosition tp = UITweener.Begin<TweenPosition>(go, 1f);
            tp.from = Vector3.zero;
            tp.to = new Vector3(100f, 0f, 0f);
            // With no curve the test expects steady progress: 15 frames should cover about half of
            // the one-second duration, so x lands between 40 and 60.
            tp.animationCurve = null;
            int finished = 0;
            tp.SetOnFinishedOneShot(() => finished++);

            EngineLoop.RunFrames(15);
            Assert.InRange(go.transform.localPosition.x, 40f, 60f);
            Assert.Equal(0, finished);
            // After 35 frames in all the duration has passed: the target rests at the end value,
            // the finish callback has run once and the tween has disabled itself.
            EngineLoop.RunFrames(20);
            Assert.Equal(100f, go.transform.localPosition.x, 3);
            Assert.Equal(1, finished);
            Assert.False(tp.enabled);

            // A one-shot delegate is dropped after it ran; a replay ends without it.
            tp.ResetToBeginning();
            tp.PlayForward();
            // ResetToBeginning moves the target back to from immediately, as checked here before
            // any frame runs.
            Assert.Equal(0f, go.transform.localPosition.x, 3);
            EngineLoop.RunFrames(35);
            Assert.Equal(1, finished);

            // Duration 0 jumps to the target alpha at once.
            TweenAlpha.Begin(go, 0f, 0.25f);
            Assert.Equal(0.25f, image.color.a, 3);
            // Half a second of delay, then half a second of fade: 14 frames stay inside the delay,
            // so alpha keeps 0.25, and 34 frames in all pass both.
            TweenAlpha ta = TweenAlpha.Begin(go, 0.5f, 1f);
            ta.delay = 0.5f;
            EngineLoop.RunFrames(14);
            Assert.Equal(0.25f, image.color.a, 3);
            EngineLoop.RunFrames(20);
            Assert.Equal(1f, image.color.a, 3);
            Object.DestroyImmediate(go);
        }
    }
}
