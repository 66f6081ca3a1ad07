/*
 * Starts LuaClient on a Main.lua written into a temp lua.bundle folder and checks how values,
 * delegates and bound types cross between C# and Lua. Each test calls StartLua, which writes the
 * script before Init and returns the main Lua state. Dispose destroys the client's GameObject,
 * unloads every loaded asset bundle, clears the LuaFileUtils singleton and restores
 * streamingAssetsPath.
 */
using System;
using System.IO;
using LuaInterface;
using MUGame;
using UnityEngine;
using Xunit;

namespace Tests.Lua
{
    public class LuaClientTests : IDisposable
    {
        private readonly string mDir;
        private readonly string mOldStreaming;

        public LuaClientTests()
        {
            mDir = Path.Combine(Path.GetTempPath(), "h6lua_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(mDir, "lua.bundle"));
            mOldStreaming = Application.streamingAssetsPath;
            Application.streamingAssetsPath = mDir;
        }

        public void Dispose()
        {
            UnityEngine.Object.DestroyImmediate(LuaClient.Instance.gameObject);
            foreach (AssetBundle b in AssetBundle.GetAllLoadedAssetBundles())
            {
                b.Unload(true);
            }
            LuaFileUtils.Instance = null;
            Application.streamingAssetsPath = mOldStreaming;
            Directory.Delete(mDir, true);
        }

        private LuaState StartLua(string mainLua)
        {
            // The script must be on disk before Init, which loads it.
            File.WriteAllText(Path.Combine(mDir, "lua.bundle", "Main.lua"), mainLua);
            LuaClient.Instance.Init();
            return LuaClient.GetMainState();
        }

        [Fact]
        public void CallLuaFunction_LuaSeesTableIntAndString()
        {
            // math.type(n) gives "integer", so the expected string shows that the C# int 7 arrives
            // as a Lua integer rather than a float.
            LuaState lua = StartLua("function Main() end\nData = { name = 'voice' }\n" +
                "function OnEvent(t, n, s) got = t.name .. '|' .. math.type(n) .. n .. '|' .. s end");

            LuaClient.Instance.CallLuaFunction(lua.GetFunction("OnEvent"), lua.GetTable("Data"), 7, "ch1");

            Assert.Equal("voice|integer7|ch1", lua["got"]);
        }

        [Fact]
        public void CreateDelegate_CallsTheLuaFunctionWithItsArguments()
        {
            LuaState lua = StartLua("function Main() end\nfunction OnValue(v) value = v end");

            Action<float> handler = DelegateFactory.CreateDelegate(typeof(Action<float>), lua.GetFunction("OnValue")) as Action<float>;
            // 0.25 is exact in binary, so the float passed through Lua compares equal to the
            // double 0.25.
            handler(0.25f);

            Assert.Equal(0.25, lua["value"]);
            // The test expects that building an Action<Vector2, Rect> from this function throws
            // LuaException.
            Assert.Throws<LuaException>(() => DelegateFactory.CreateDelegate(typeof(Action<Vector2, Rect>), lua.GetFunction("OnValue")));
        }

        [Fact]
        public void BoundCallWithWrongArguments_RaisesTheWrapsMessage()
        {
            // pcall catches the error from calling New with an argument, and Try returns its
            // message.
            LuaState lua = StartLua("function Main() end\n" +
                "function Try() local ok, err = pcall(MUGame.MUModule.New, 1) return err end");

            object[] result = lua.GetFunction("Try").LazyCall();

            Assert.Contains("invalid arguments to ctor method: MUGame.MUModule.New", (string)result[0]);
        }

        [Fact]
        public void BoundModule_IsReachableUnderItsNamespaceWithItsBase()
        {
            // Main runs during Init, so the global enabled is already set when StartLua returns.
            LuaState lua = StartLua("function Main() local m = MUGame.MUModule.New() m:NotifyStateChange() enabled = m.Enable end");

            Assert.Equal(true, lua["enabled"]);
        }
    }
}
