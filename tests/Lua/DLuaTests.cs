/*
 * Checks that D writes both messages sent from Lua and engine log messages into Log/log.txt under
 * persistentDataPath, which points at a temp folder during the test.
 */
using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Tests.Lua
{
    public class DLuaTests
    {
        [Fact]
        public void D_logCallback_from_Lua_and_engine_logs_after_InitLogCallback_reach_the_log_file()
        {
            string oldPath = Application.persistentDataPath;
            string dir = Path.Combine(Path.GetTempPath(), "h8_dlog_" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = dir;
            LuaState L = new LuaState();
            LuaBinder.Bind(L);
            try
            {
                // Type 0 is LogType.Error, so the direct call is written with an [Error] tag;
                // InitLogCallback then hooks Unity's log so the warning below reaches the same
                // file.
                L.DoString(@"
                    D.logCallback('lua says hi', 'trace line', 0)
                    D.InitLogCallback()
                ");
                Debug.LogWarning("engine warning");
                string log = File.ReadAllText(Path.Combine(dir, "Log", "log.txt"));
                Assert.Contains("[Error] lua says hi", log);
                Assert.Contains("trace line", log);
                Assert.Contains("[Warning] engine warning", log);
            }
            finally
            {
                L.Dispose();
                // InitLogCallback subscribed D.logCallback to Unity's log event, so it is removed
                // before the folder is deleted.
                Application.logMessageReceived -= D.logCallback;
                Application.persistentDataPath = oldPath;
                Directory.Delete(dir, true);
            }
        }
    }
}
