/*
 * Checks that LuaYMVoice reports to a Lua table whose callbacks append to voice.log. Init returns
 * 0 without calling back at once, and the init callback arrives after one frame.
 * JoinChannelSingleMode logs its channel at once. A later Init with empty credentials reaches
 * InitFail with code -2 after a frame. Cleanup uninitialises the service, destroys the listener
 * and Lua client objects, and clears the static singleton field by reflection.
 */
using System.Reflection;
using LuaInterface;
using MUGame;
using UnityEngine;
using Xunit;

namespace Tests.Services
{
    public class VoiceTests
    {
        private const string Callbacks = @"
            voice = { log = '' }
            function voice:InitSuccess() self.log = self.log .. 'init;' end
            function voice:InitFail(code) self.log = self.log .. 'fail ' .. code .. ';' end
            function voice:JoinSuccess(channel) self.log = self.log .. 'join ' .. channel .. ';' end";

        [Fact]
        public void InitAndJoinReachTheLuaCallbacksAndAFailedInitReachesInitFailWithItsCode()
        {
            using (LuaState lua = new LuaState())
            {
                lua.DoString(Callbacks);
                LuaTable voice = lua.GetTable("voice");
                LuaYMVoice ym = LuaYMVoice.GetInstance();
                try
                {
                    ym.AddLuaTable(voice);
                    Assert.Equal(0, ym.Init("key", "secret", 0, ""));
                    // Right after Init the log is still empty, so the init callback waits for a
                    // frame.
                    Assert.Equal("", voice["log"]);
                    EngineLoop.RunFrame();
                    Assert.Equal(0, ym.JoinChannelSingleMode("u1", "room7", 1, false));
                    // No frame runs between the join and this check, so the join callback is
                    // delivered during the call itself.
                    Assert.Equal("init;join room7;", voice["log"]);

                    ym.UnInit();
                    // Empty key and secret make the next frame deliver InitFail with code -2.
                    ym.Init("", "", 0, "");
                    EngineLoop.RunFrame();
                    Assert.Equal("init;join room7;fail -2;", voice["log"]);
                }
                finally
                {
                    ym.UnInit();
                    Object.DestroyImmediate(GameObject.Find("YMVoiceListener"));
                    Object.DestroyImmediate(LuaClient.Instance.gameObject);
                    typeof(LuaYMVoice).GetField("luaYMVoice", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
        }
    }
}
