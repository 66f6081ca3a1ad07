/*
 * Checks the game's UI wrappers against live Unity objects: drag clicks on GameUIComponent, link
 * handling in GameRichText, selection and caption in GameDropDown, and id lookup plus raycast
 * blocking in GuideUtil. Each test builds its objects with UINodes.Node, wraps them with
 * GameUIComponent.Make, drives them directly or through PointerSimulator, and destroys what it
 * made. The two pointer tests first create an EventSystem and call PointerSimulator.Reset before
 * teardown.
 */
using System.Collections.Generic;
using MUGame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Tests.UI.UINodes;

namespace Tests.UI
{
    public class UIRuleTests
    {
        [Fact]
        public void DragClickFiresForASmallMoveButNotForARealDrag()
        {
            GameObject es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            GameObject item = Node("Item", null);
            GameUIComponent ui = GameUIComponent.Make<GameUIComponent>(item);
            int clicks = 0;
            ui.AddDragClickCallBack(go => clicks++);

            // A 3-unit drag in one step counts as a click, while an 80-unit drag over four steps
            // leaves the count at 1, so the callback fires only for small moves.
            PointerSimulator.Drag(item, new Vector2(3f, 0f), 1);
            Assert.Equal(1, clicks);
            PointerSimulator.Drag(item, new Vector2(80f, 0f), 4);
            Assert.Equal(1, clicks);
            PointerSimulator.Reset();
            Object.DestroyImmediate(item);
            Object.DestroyImmediate(es);
        }

        [Fact]
        public void RichTextShowsLinkLabelsAndHandsTheClickedLinkOn()
        {
            GameObject es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            GameObject go = Node("Text-Chat", null);
            GOGUI.AdvancedText adt = go.AddComponent<GOGUI.AdvancedText>();
            // After Make the visible text keeps only the link label while OriginalText keeps the
            // markup, and a click hands on the href value team:42.
            adt.text = "Join <a href=team:42>[Team]</a> now";
            GameRichText rich = GameUIComponent.Make<GameRichText>(go);
            List<string> links = new List<string>();
            rich.AddClickHyperLink(links.Add);

            Assert.Equal("Join [Team] now", adt.text);
            Assert.Equal("Join <a href=team:42>[Team]</a> now", adt.OriginalText);
            PointerSimulator.Click(go);
            Assert.Equal(new[] { "team:42" }, links);
            Assert.True(rich.IsClickHyperLinkContent());

            // Turning AdvanceTextEnable off through SetProperty disables the AdvancedText
            // component itself.
            rich.SetProperty((int)UIProperty.AdvanceTextEnable, false);
            Assert.False(adt.enabled);
            PointerSimulator.Reset();
            Object.DestroyImmediate(go);
            Object.DestroyImmediate(es);
        }

        [Fact]
        public void DropDownReportsChoicesOnlyWhileEnabledAndUpdatesItsCaption()
        {
            GameObject go = Node("Dropdown-Server", null);
            Dropdown dd = go.AddComponent<Dropdown>();
            dd.captionText = Node("Label", go.transform).AddComponent<Text>();
            GameDropDown drop = GameUIComponent.Make<GameDropDown>(go);
            drop.AddOptions(new List<string> { "S1", "S2", "S3" });
            int changes = 0;
            drop.AddValueChangedCallBack(g => changes++);

            drop.SetSelectedValue(2);
            Assert.Equal(1, changes);
            Assert.Equal(2, drop.GetSelectedValue());
            // While Enable is false, SetSelectedValue does not reach the callback, so changes
            // stays at 1.
            drop.Enable = false;
            drop.SetSelectedValue(1);
            Assert.Equal(1, changes);

            // A null argument makes UpdateCaptionText fill the caption from the options, and a
            // string is written as it stands.
            drop.SetProperty((int)UIProperty.UpdateCaptionText, null);
            Assert.Equal("S2", dd.captionText.text);
            drop.SetProperty((int)UIProperty.UpdateCaptionText, "Pick");
            Assert.Equal("Pick", dd.captionText.text);
            Object.DestroyImmediate(go);
        }

        [Fact]
        public void GuideFindsAnObjectByIdUnderTheUIRootSkippingTemplateAndPool()
        {
            GameObject root = Node(GameUIComponent.UI_ROOT_NAME, null);
            GameObject grid = Node("Grid", Node("UI-Bag", root.transform).transform);
            Node("Template", grid.transform);
            Node("pool_Grid", grid.transform);
            Node("Slot0", grid.transform);
            Node("Icon", Node("Slot1", grid.transform).transform);

            // Ids are ':'-separated names under the UI root. '#n' picks the n-th child, not
            // counting Template or pool_Grid, and leading zeros are ignored, so #01 and #1 both
            // give Slot1. '/' also separates levels: UI-Bag's #0 is Grid, its #1 is Slot1, and
            // Slot1's #0 is Icon. #05 finds nothing because Grid has only two such children.
            Assert.Equal("Icon", GuideUtil.GetUITransformByID("UI-Bag:Grid:#01:Icon").name);
            Assert.Equal("Icon", GuideUtil.GetUITransformByID("UI-Bag:Grid:#1:Icon").name);
            Assert.Equal("Icon", GuideUtil.GetUITransformByID("UI-Bag:#0:#1/#0").name);
            Assert.Null(GuideUtil.GetUITransformByID("UI-Bag:Grid:#05"));

            // Raycasts go off everywhere except on the guided object, and come back with the handle.
            Image target = grid.transform.Find("Slot0").gameObject.AddComponent<Image>();
            Image other = grid.transform.Find("Slot1").gameObject.AddComponent<Image>();
            int handle = GuideUtil.InvalidRaycastTarget(target.gameObject);
            Assert.True(target.raycastTarget);
            Assert.False(other.raycastTarget);
            GuideUtil.ValidateCollider(handle);
            Assert.True(other.raycastTarget);
            Object.DestroyImmediate(root);
        }
    }
}
