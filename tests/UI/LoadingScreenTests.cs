using System.IO;
using GOGUI;
using MUEngine;
using Tests.Engine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Tests.UI.UINodes;

namespace Tests.UI
{
    public class LoadingScreenTests
    {
        private static string Text(GameObject ui, string path)
        {
            return ui.transform.Find(path).GetComponent<Text>().text;
        }

        [Fact]
        public void LoadingScreenShowsTheProgressResMgrReportsATipAndCrossFadesItsBackgrounds()
        {
            string oldDataPath = Application.dataPath;
            string data = Path.Combine(Path.GetTempPath(), "mu_loading_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(data, "Resources", "Loading"));
            File.WriteAllBytes(Path.Combine(data, "Resources", "Loading", "bg1.png"), new byte[0]);
            File.WriteAllBytes(Path.Combine(data, "Resources", "Loading", "bg2.jpg"), new byte[0]);
            Application.dataPath = data;
            GameObject ui = LoadingPrefab("Loading/bg1", "Loading/bg2");
            using (EngineTestHost host = new EngineTestHost())
            {
                host.AddFile("act.bundle", "ConfData.bytes", "conf");
                host.AddFile("lua.bundle", "main.lua", "x = 1");

                LoadingScreen.Create(ui);
                LoadingScreen.ShowLoading();
                Assert.Equal("0%", Text(ui, "Image-JinduBack/Text-Loading"));
                Assert.Equal("正在檢查版本更新", Text(ui, "Text-Tips1"));
                Assert.False(string.IsNullOrEmpty(Text(ui, "Text-Tips2")));
                Image back1 = ui.transform.Find("Image-Back1").GetComponent<Image>();
                Image back2 = ui.transform.Find("Image-Back2").GetComponent<Image>();
                Image shown = back1.color.a == 1f ? back1 : back2;
                Image hidden = shown == back1 ? back2 : back1;
                Assert.Equal(0f, hidden.color.a);
                Assert.Null(hidden.sprite);
                string first = shown.sprite.texture.name;
                Assert.Contains(first, new[] { "bg1", "bg2" });

                LoadingScreen.InitProgress();
                LoadingScreen.SetLoadType(0, 0, 0);
                MURoot.ResMgr.SetProgress(new[] { "act.bundle", "lua.bundle" }, new[] { "ConfData.bytes" }, (int)EProgressType.Download);
                MURoot.ResMgr.GetAsset("ConfData.bytes", (n, o) => { });
                EngineLoop.RunFrame();
                Assert.Equal("66%", Text(ui, "Image-JinduBack/Text-Loading"));
                Assert.Equal("正在整理遊戲資源（不消耗流量）", Text(ui, "Text-Tips1"));
                Assert.Equal(66, LoadingScreen.GetProgressValue());

                MURoot.ResMgr.GetAsset("main.lua", (n, o) => { });
                EngineLoop.RunFrame();
                Assert.Equal("100%", Text(ui, "Image-JinduBack/Text-Loading"));
                Assert.Equal("正在連入烈火如歌", Text(ui, "Text-Tips1"));

                // The shown background gives way to the other image once its interval has run out.
                int frames = 0;
                while (hidden.sprite == null && frames++ < 100)
                {
                    EngineLoop.RunFrame();
                    LoadingScreen.OnTimerUpdate();
                }
                Assert.InRange(frames * EngineLoop.FrameTime, 0.45f, 0.55f);
                EngineLoop.RunFrames(10);
                Assert.Equal(0f, shown.color.a);
                Assert.Equal(1f, hidden.color.a);
                Assert.NotEqual(first, hidden.sprite.texture.name);

                LoadingScreen.HideLoading();
                Assert.Null(shown.sprite);
                Assert.Null(hidden.sprite);
            }
            Object.DestroyImmediate(ui);
            Application.dataPath = oldDataPath;
            Directory.Delete(data, true);
        }

        [Fact]
        public void APatchStepCountsMegabytesAndTheAlertRunsItsCallbackOnOK()
        {
            GameObject es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            GameObject ui = LoadingPrefab();
            LoadingScreen.Create(ui);
            LoadingScreen.ShowLoading();

            LoadingScreen.SetLoadType((int)EDownLoadType.Patch, 4 * 1024 * 1024, 8 * 1024 * 1024);
            LoadingScreen.progressHandler((int)EProgressType.DoPatch, 0.5f);
            Assert.Equal("正在更新資源(2/2)：2.00M/8.00M", Text(ui, "Text-Tips1"));
            LoadingScreen.assetHandler("ConfData.bytes", 0.25f);
            Assert.Equal("正在讀取ConfData.bytes 25%", Text(ui, "Text-Tips1"));

            int confirmed = 0;
            LoadingScreen.ShowAlertPanel("網絡異常", "確定", () => confirmed++);
            Assert.Equal("網絡異常", Text(ui, "Image-TiShi/Text-MS"));
            Assert.Equal("確定", Text(ui, "Image-TiShi/Button-Que/Text"));
            PointerSimulator.Click(ui.transform.Find("Image-TiShi/Button-Que").gameObject);
            Assert.Equal(1, confirmed);
            Assert.False(ui.transform.Find("Image-TiShi").gameObject.activeSelf);
            PointerSimulator.Reset();
            Object.DestroyImmediate(ui);
            Object.DestroyImmediate(es);
        }
    }
}
