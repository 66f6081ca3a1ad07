/// <summary>
/// Exposes MUGame.MUModule to Lua, registered with Utils.AbstractModule as its base type. Lua can
/// construct a module, call NotifyStateChange on it and read Enable. Enable has no setter, so it is
/// read-only from Lua.
/// </summary>
public class MUGame_MUModuleWrap
{
	public MUGame_MUModuleWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(MUGame.MUModule), typeof(Utils.AbstractModule), null);
		L.RegFunction("NotifyStateChange", (LuaInterface.LuaCSFunction)MUGame_MUModuleWrap.NotifyStateChange);
		// Only a New with no arguments is accepted, and any arguments raise a Lua error.
		L.RegFunction("New", (LuaInterface.LuaCSFunction)MUGame_MUModuleWrap._CreateMUGame_MUModule);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		L.RegVar("Enable", (LuaInterface.LuaCSFunction)MUGame_MUModuleWrap.get_Enable, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateMUGame_MUModule(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				MUGame.MUModule obj = new MUGame.MUModule();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.MUModule.New");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int NotifyStateChange(System.IntPtr L)
	{
		try
		{
			// The one counted argument is the module itself, passed as self by a colon call such
			// as m:NotifyStateChange(). CheckObject throws if slot 1 is not a MUModule.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MUGame.MUModule target = (MUGame.MUModule)LuaInterface.ToLua.CheckObject(L, 1, typeof(MUGame.MUModule));
			target.NotifyStateChange();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Enable(System.IntPtr L)
	{
		// obj is declared outside the try so that the catch can pass on whatever was read from
		// slot 1, together with the nil-index message. It stays null when the receiver is nil.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUGame.MUModule target = (MUGame.MUModule)obj;
			bool value = target.Enable;
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, obj, "attempt to index Enable on a nil value");
		}
		return result;
	}
}
