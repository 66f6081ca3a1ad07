/*
 * Exposes MUModule.Story.DialogInfo to Lua through ToLua. Register declares the class with
 * JsonObject as its base, along with a New constructor that takes no arguments, tostring support
 * and five properties. Each property callback is a static function that reads the instance from
 * stack slot 1, does one property read or write, and returns how many values it pushed. Portrait
 * can only be read from Lua, while CharacterSN, DialogText, Voice and OverrideName can be both
 * read and written.
 */
using System;
using LuaInterface;

public class MUModule_Story_DialogInfoWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call must sit between BeginClass and EndClass so that the names
	/// land on the DialogInfo class table. Passing null as Portrait's setter leaves Lua with no way
	/// to assign it.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MUModule.Story.DialogInfo), typeof(MUModule.Story.JsonObject));
		L.RegFunction("New", _CreateMUModule_Story_DialogInfo);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("CharacterSN", get_CharacterSN, set_CharacterSN);
		L.RegVar("DialogText", get_DialogText, set_DialogText);
		L.RegVar("Voice", get_Voice, set_Voice);
		L.RegVar("OverrideName", get_OverrideName, set_OverrideName);
		L.RegVar("Portrait", get_Portrait, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method act as a native LuaCSFunction callback, which
	/// ahead-of-time compiled platforms need.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateMUModule_Story_DialogInfo(IntPtr L)
	{
		try
		{
			// lua_gettop gives the argument count. Only zero arguments builds an object, so
			// DialogInfo.New() works, while DialogInfo.New(1) raises a Lua error carrying the
			// message below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				MUModule.Story.DialogInfo obj = new MUModule.Story.DialogInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUModule.Story.DialogInfo.New");
			}
		}
		catch (Exception e)
		{
			// Exceptions thrown by the constructor are turned into a Lua error instead of
			// unwinding into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CharacterSN(IntPtr L)
	{
		object o = null;

		try
		{
			// Slot 1 holds the instance, because Lua property access passes the object as the
			// first argument. If the cast or the property read throws, the catch reports the
			// object together with a nil-index message.
			o = ToLua.ToObject(L, 1);
			MUModule.Story.DialogInfo obj = (MUModule.Story.DialogInfo)o;
			int ret = obj.CharacterSN;
			LuaDLL.lua_pushinteger(L, ret);
			// The return value is the count of results pushed for Lua, and each getter pushes
			// exactly one.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CharacterSN on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DialogText(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.DialogInfo obj = (MUModule.Story.DialogInfo)o;
			string ret = obj.DialogText;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index DialogText on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Voice(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.DialogInfo obj = (MUModule.Story.DialogInfo)o;
			string ret = obj.Voice;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Voice on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OverrideName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.DialogInfo obj = (MUModule.Story.DialogInfo)o;
			string ret = obj.OverrideName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OverrideName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Portrait(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.DialogInfo obj = (MUModule.Story.DialogInfo)o;
			// Portrait is pushed with PushObject as an object reference, not converted into a Lua
			// primitive like the other fields.
			MUModule.Story.PortraitInfo ret = obj.Portrait;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Portrait on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CharacterSN(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.DialogInfo obj = (MUModule.Story.DialogInfo)o;
			// luaL_checknumber rejects non-numeric values with a Lua error. The cast to int drops
			// any fraction, so 3.9 is stored as 3 and -2.7 as -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.CharacterSN = arg0;
			// Setters push nothing, so they return 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CharacterSN on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_DialogText(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.DialogInfo obj = (MUModule.Story.DialogInfo)o;
			// CheckString raises a Lua error when slot 2 cannot be read as a string. The
			// DialogText, Voice and OverrideName setters all take this path.
			string arg0 = ToLua.CheckString(L, 2);
			obj.DialogText = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index DialogText on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Voice(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.DialogInfo obj = (MUModule.Story.DialogInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.Voice = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Voice on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OverrideName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.DialogInfo obj = (MUModule.Story.DialogInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.OverrideName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OverrideName on a nil value");
		}
	}
}
