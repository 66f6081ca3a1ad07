/*
 * Registers GameToggleButton with Lua as a subclass of GameCheckBox, binding only a no-argument
 * constructor and tostring; other members are reached through the base class.
 */
using System;
using LuaInterface;

public class MUGame_GameToggleButtonWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MUGame.GameToggleButton), typeof(MUGame.GameCheckBox), null);
		L.RegFunction("New", _CreateMUGame_GameToggleButton);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMUGame_GameToggleButton(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Passing any arguments to New raises a Lua error rather than being ignored.
			if (count == 0)
			{
				MUGame.GameToggleButton obj = new MUGame.GameToggleButton();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.GameToggleButton.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
