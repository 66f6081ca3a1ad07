/*
 * Binds PortraitInfo into a Lua state through ToLua: Register declares the class with a New
 * constructor and two string properties, each backed by a callback below. Each callback reads its
 * arguments from the Lua stack, returns the number of values it pushed, and turns any managed
 * exception into a Lua error.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes PortraitInfo to Lua, whose GetPortraitInfo makes and returns one for a speaker.
/// </summary>
public class MUModule_Story_PortraitInfoWrap
{
	public static void Register(LuaState L)
	{
		// Members registered up to EndClass belong to this class, with object as its base.
		L.BeginClass(typeof(MUModule.Story.PortraitInfo), typeof(object));
		L.RegFunction("New", _CreateMUModule_Story_PortraitInfo);
		L.RegVar("CharacterName", get_CharacterName, set_CharacterName);
		L.RegVar("ImageAssetName", get_ImageAssetName, set_ImageAssetName);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateMUModule_Story_PortraitInfo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the form without arguments exists; any argument raises a Lua error.
			if (count == 0)
			{
				MUModule.Story.PortraitInfo obj = new MUModule.Story.PortraitInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUModule.Story.PortraitInfo.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CharacterName(IntPtr L)
	{
		object o = null;

		try
		{
			// Slot 1 holds the object being indexed; if it is nil the cast yields null, the access
			// below throws, and the catch reports the nil message.
			o = ToLua.ToObject(L, 1);
			MUModule.Story.PortraitInfo obj = (MUModule.Story.PortraitInfo)o;
			string ret = obj.CharacterName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CharacterName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ImageAssetName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.PortraitInfo obj = (MUModule.Story.PortraitInfo)o;
			string ret = obj.ImageAssetName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ImageAssetName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CharacterName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.PortraitInfo obj = (MUModule.Story.PortraitInfo)o;
			// Slot 2 holds the value being assigned.
			string arg0 = ToLua.CheckString(L, 2);
			obj.CharacterName = arg0;
			// A setter pushes nothing, so it returns 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CharacterName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ImageAssetName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.PortraitInfo obj = (MUModule.Story.PortraitInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.ImageAssetName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ImageAssetName on a nil value");
		}
	}
}
