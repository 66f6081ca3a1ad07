/*
 * Builds the loading prefab alongside an event system, then drives the static LoadingScreen
 * through its progress, patch-size and asset handlers, reading back the tip text each one writes.
 * It then shows an alert whose OK callback opens a second alert, and clicks OK twice to check that
 * both callbacks run in turn and that the panel ends hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Tests.UI.UINodes;

namespace Tests.UI
{
    public class LoadingScreenTests
    {
        /// <summary>
        /// Looks up a child by slash-separated path; a wrong path makes Find return null, and the
        /// GetComponent call then fails the test.
        /// </summary>
        private static string Text(GameObject ui, string path)
        {
            return ui.transform.Find(path).GetComponent<Text>().text;
        }

        [Fact]
        public void TheTipFollowsTheStepAndItsProgressAndTheAlertRunsItsCallbackOnOK()
        {
            GameObject es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            GameObject ui = LoadingPrefab();
            LoadingScreen.Create(ui);

            // The same Download step shows different tips at 0.5 and at 0.95.
            LoadingScreen.progressHandler((int)EProgressType.Download, 0.5f);
            Assert.Equal("正在進行遊戲初始化（不消耗流量）", Text(ui, "Text-Tips1"));
            LoadingScreen.progressHandler((int)EProgressType.Download, 0.95f);
            Assert.Equal("正在連入烈火如歌", Text(ui, "Text-Tips1"));
            LoadingScreen.SetLoadType((int)EDownLoadType.Patch, 4 * 1024 * 1024, 8 * 1024 * 1024);
            LoadingScreen.progressHandler((int)EProgressType.DoPatch, 0.5f);
            // The expected 2.00M is half of the 4 MiB second argument, shown against the 8 MiB
            // third argument.
            Assert.Equal("正在更新資源(2/2)：2.00M/8.00M", Text(ui, "Text-Tips1"));
            LoadingScreen.assetHandler("ConfData.bytes", 0.25f);
            // A progress of 0.25 is shown as 25% after the asset name.
            Assert.Equal("正在讀取ConfData.bytes 25%", Text(ui, "Text-Tips1"));

            // The callback may show the next alert (a retry), whose OK then runs its own.
            int confirmed = 0;
            LoadingScreen.ShowAlertPanel("網絡異常", "確定", () => { confirmed++; LoadingScreen.ShowAlertPanel("重試", "確定", () => confirmed += 10); });
            Assert.Equal("網絡異常", Text(ui, "Image-TiShi/Text-MS"));
            Assert.Equal("確定", Text(ui, "Image-TiShi/Button-Que/Text"));
            PointerSimulator.Click(ui.transform.Find("Image-TiShi/Button-Que").gameObject);
            Assert.Equal(1, confirmed);
            Assert.Equal("重試", Text(ui, "Image-TiShi/Text-MS"));
            PointerSimulator.Click(ui.transform.Find("Image-TiShi/Button-Que").gameObject);
            // 1 from the first callback plus 10 from the retry's own callback gives 11.
            Assert.Equal(11, confirmed);
            Assert.False(ui.transform.Find("Image-TiShi").gameObject.activeSelf);
            // Clears the pointer simulator's state before the objects it clicked are destroyed.
            PointerSimulator.Reset();
            Object.DestroyImmediate(ui);
            Object.DestroyImmediate(es);
        }
    }
}
