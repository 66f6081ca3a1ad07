/// <summary>
/// Exposes MUGame.MMUTool to Lua through the tolua binding layer. Register must be called while the
/// LuaState accepts class registrations, and it maps each Lua name to one static callback below.
/// Each callback reads its arguments from the Lua stack by position and calls the matching static
/// MMUTool member. It then pushes any result and returns how many values it pushed, and any C#
/// exception is turned into a Lua error.
/// </summary>
public class MUGame_MMUToolWrap
{
	public MUGame_MMUToolWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass and EndClass must stay paired, because every RegFunction between them is
		// added to the MMUTool class table.
		L.BeginClass(typeof(MUGame.MMUTool), typeof(object), null);
		L.RegFunction("OnGameCmd", (LuaInterface.LuaCSFunction)MUGame_MMUToolWrap.OnGameCmd);
		L.RegFunction("GetStringAssetPath", (LuaInterface.LuaCSFunction)MUGame_MMUToolWrap.GetStringAssetPath);
		L.RegFunction("SetViewRaycasterEnabled", (LuaInterface.LuaCSFunction)MUGame_MMUToolWrap.SetViewRaycasterEnabled);
		L.RegFunction("GetRealTimeSinceStart", (LuaInterface.LuaCSFunction)MUGame_MMUToolWrap.GetRealTimeSinceStart);
		L.RegFunction("New", (LuaInterface.LuaCSFunction)MUGame_MMUToolWrap._CreateMUGame_MMUTool);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateMUGame_MMUTool(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				MUGame.MMUTool obj = new MUGame.MMUTool();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.MMUTool.New");
		}
		catch (System.Exception e)
		{
			// Exceptions must not cross back into native Lua code, so each one is converted into a
			// Lua error here.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnGameCmd(System.IntPtr L)
	{
		try
		{
			// OnGameCmd is static, so there is no self slot and exactly one string argument is
			// required. A non-string in slot 1 makes CheckString throw.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string cmd = LuaInterface.ToLua.CheckString(L, 1);
			MUGame.MMUTool.OnGameCmd(cmd);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetStringAssetPath(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string path = MUGame.MMUTool.GetStringAssetPath();
			LuaInterface.LuaDLL.lua_pushstring(L, path);
			// Returns 1 because exactly one value, the path string, was pushed.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetViewRaycasterEnabled(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Slot 1 must hold a GameObject and slot 2 a boolean, as in
			// SetViewRaycasterEnabled(go, false), with no self argument.
			UnityEngine.GameObject v = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			bool enabled = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			bool result = MUGame.MMUTool.SetViewRaycasterEnabled(v, enabled);
			LuaInterface.LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetRealTimeSinceStart(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			float time = MUGame.MMUTool.GetRealTimeSinceStart();
			// The float is widened to double for Lua's number type, which loses no precision.
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)time);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
