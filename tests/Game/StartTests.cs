/*
 * Boots the game's Main component against a throwaway data folder and checks the startup sequence
 * through its log. The constructor writes empty or tiny bundle files, points streamingAssetsPath
 * and dataPath at that folder and records every Unity log line. Dispose tears down the Lua client
 * and the engine, resets the static game settings the test changes and restores both paths. The
 * test compares the positions of log lines to check preload order, reads the loading view's
 * progress and tips text, and watches its two backgrounds load and then get cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LuaInterface;
using MUGame;
using Tests.Engine;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Game
{
    public class StartTests : IDisposable
    {
        private readonly string mData;
        private readonly string mOldStreaming;
        private readonly string mOldDataPath;
        private readonly List<string> mLog = new List<string>();

        public StartTests()
        {
            // A new GUID folder for each test instance keeps one run's files apart from another's.
            mData = Path.Combine(Path.GetTempPath(), "mu_start_" + Guid.NewGuid().ToString("N"));
            AddFile("act.bundle", "act.bytes", "");
            AddFile("confdata.bundle", "ConfData.bytes", "");
            AddFile("shadervariants_shadervariants.bundle", "shadervariants.shadervariants", "");
            // Lua's print joins its arguments with a tab, so this logs the greeting, a tab and the
            // loading progress, which the test looks for as the text followed by \t80.
            AddFile("lua.bundle", "Main.lua", "function Main() print('hello from the test data', Utils.SysUtil.GetLoadingSceneProgressValue()) end");
            AddFile("ui_font.bundle", "FZY3K.TTF", "");
            AddFile("denglu2017520.bundle", "Denglu2017520.unity", "");
            // These images match the Loading/bg1 and Loading/bg2 names given to the loading
            // prefab, and the test later expects textures named bg1 and bg2.
            AddFile("Resources/Loading", "bg1.png", "");
            AddFile("Resources/Loading", "bg2.jpg", "");
            // The old paths are kept so that Dispose can put them back for later tests.
            mOldStreaming = Application.streamingAssetsPath;
            Application.streamingAssetsPath = mData;
            mOldDataPath = Application.dataPath;
            Application.dataPath = mData;
            Application.logMessageReceived += OnLog;
        }

        private void AddFile(string bundle, string file, string text)
        {
            Directory.CreateDirectory(Path.Combine(mData, bundle));
            File.WriteAllText(Path.Combine(mData, bundle, file), text);
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            mLog.Add(condition);
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            // The LuaClient and Main GameObjects are destroyed before the settings and paths they
            // read are restored, and the folder is deleted last.
            UnityEngine.Object.DestroyImmediate(LuaClient.Instance.gameObject);
            EngineTestHost.StopEngine(Main.Instance.gameObject);
            LuaFileUtils.Instance = null;
            GameConfig.TestDeviceInfo = QualityType.High;
            GameState.EnterState(States.NONE);
            MUGame.Events.Common.NextFrameExecute = null;
            Application.streamingAssetsPath = mOldStreaming;
            Application.dataPath = mOldDataPath;
            Directory.Delete(mData, true);
        }

        // The index of the first log line that contains text, or -1.
        private int At(string text)
        {
            // FindIndex returns the first match, so comparing these indices orders the first
            // occurrence of each message.
            return mLog.FindIndex(line => line.Contains(text));
        }

        [Fact]
        public void Main_StartsTheEnginePreloadsInOrderAndRunsLuasMain()
        {
            GameObject ui = UINodes.LoadingPrefab("Loading/bg1", "Loading/bg2");
            GameConfig.TestDeviceInfo = QualityType.Low;
            new GameObject("Main").AddComponent<Main>();
            // Adding Main starts the engine at once, but the preload begins only on the next
            // frame.
            Assert.True(At("Main: engine started") >= 0);
            Assert.Equal(-1, At("Start Preload"));
            EngineLoop.RunFrame();
            Assert.True(At("Start Preload") >= 0);
            EngineLoop.RunFrames(10);

            int conf = At("Finish Init Conf Time");
            int shader = At("onLoadedShader!");
            int lua = At("Lua Finish");
            int font = At("Preloaded bundle ui_font.bundle");
            int end = At("预加载结束");
            // Four of the five items the preload counts are loaded; uitex_dito.bundle has no step.
            int luaMain = At("hello from the test data\t80");
            // This is the same 80 that Lua's Main printed as the progress value.
            Assert.Equal("80%", ui.transform.Find("Image-JinduBack/Text-Loading").GetComponent<Text>().text);
            Assert.Equal("正在整理遊戲資源（不消耗流量）", ui.transform.Find("Text-Tips1").GetComponent<Text>().text);
            Assert.True(conf >= 0 && conf < shader && shader < lua && lua < font && font < end && end < luaMain, string.Join("\n", mLog));
            // The device's Low and a fast conf load's High meet at Middle: the higher comes down two levels at most.
            Assert.Equal(QualityType.Middle, GameConfig.TestDeviceInfo);

            // Half a second after the view showed, the other background takes over; Lua's hide lets both go.
            Image back1 = ui.transform.Find("Image-Back1").GetComponent<Image>();
            Image back2 = ui.transform.Find("Image-Back2").GetComponent<Image>();
            // Before half a second has passed, at most one background has a sprite.
            Assert.True(back1.sprite == null || back2.sprite == null);
            EngineLoop.RunFrames(10);
            // Ten more frames pass the half second; the names are sorted so the check does not
            // depend on which image holds which background.
            Assert.Equal(new[] { "bg1", "bg2" }, new[] { back1, back2 }.Select(b => b.sprite?.texture.name).OrderBy(n => n));
            Utils.SysUtil.HideLoadingScene();
            Assert.All(new[] { back1, back2 }, b => Assert.Null(b.sprite));
            UnityEngine.Object.DestroyImmediate(ui);
        }
    }
}
