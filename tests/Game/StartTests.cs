using System;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using MUGame;
using Tests.Engine;
using Tests.UI;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    public class StartTests : IDisposable
    {
        private readonly string mData;
        private readonly string mOldStreaming;
        private readonly List<string> mLog = new List<string>();

        public StartTests()
        {
            mData = Path.Combine(Path.GetTempPath(), "mu_start_" + Guid.NewGuid().ToString("N"));
            AddFile("act.bundle", "act.bytes", "");
            AddFile("confdata.bundle", "ConfData.bytes", "");
            AddFile("shadervariants_shadervariants.bundle", "shadervariants.shadervariants", "");
            AddFile("lua.bundle", "Main.lua", "function Main() print('hello from the test data', 7) end");
            AddFile("ui_font.bundle", "FZY3K.TTF", "");
            AddFile("denglu2017520.bundle", "Denglu2017520.unity", "");
            mOldStreaming = Application.streamingAssetsPath;
            Application.streamingAssetsPath = mData;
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
            UnityEngine.Object.DestroyImmediate(LuaClient.Instance.gameObject);
            EngineTestHost.StopEngine(Main.Instance.gameObject);
            LuaFileUtils.Instance = null;
            GameConfig.TestDeviceInfo = QualityType.High;
            GameState.EnterState(States.NONE);
            MUGame.Events.Common.NextFrameExecute = null;
            Application.streamingAssetsPath = mOldStreaming;
            Directory.Delete(mData, true);
        }

        // The index of the first log line that contains text, or -1.
        private int At(string text)
        {
            return mLog.FindIndex(line => line.Contains(text));
        }

        [Fact]
        public void Main_StartsTheEnginePreloadsInOrderAndRunsLuasMain()
        {
            GameObject ui = UINodes.LoadingPrefab();
            new GameObject("Main").AddComponent<Main>();
            Assert.True(At("Main: engine started") >= 0);
            Assert.Equal(-1, At("Start Preload"));
            EngineLoop.RunFrame();
            Assert.True(At("Start Preload") >= 0);
            EngineLoop.RunFrames(10);
            UnityEngine.Object.DestroyImmediate(ui);

            int conf = At("Finish Init Conf Time");
            int shader = At("onLoadedShader!");
            int lua = At("Lua Finish");
            int font = At("Preloaded bundle ui_font.bundle");
            int end = At("预加载结束");
            int luaMain = At("hello from the test data\t7");
            Assert.True(conf >= 0 && conf < shader && shader < lua && lua < font && font < end && end < luaMain, string.Join("\n", mLog));
            Assert.True(GameConfig.TestDeviceInfo >= QualityType.Middle);
        }
    }
}
