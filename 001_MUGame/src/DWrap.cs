/*
 * Registers the static D functions with Lua under the table name D. InitLogCallback and
 * logCallback forward their type-checked arguments to the C# methods. log, warn and error accept
 * one value followed by any number of extra values. assert accepts one to three arguments, and
 * each one is checked by type.
 */
using System;
using LuaInterface;

public class DWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("D");
		L.RegFunction("InitLogCallback", InitLogCallback);
		L.RegFunction("logCallback", logCallback);
		L.RegFunction("log", log);
		L.RegFunction("warn", warn);
		L.RegFunction("error", error);
		L.RegFunction("assert", assert);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitLogCallback(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			D.InitLogCallback();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int logCallback(IntPtr L)
	{
		try
		{
			// logCallback needs exactly three arguments: two strings and a UnityEngine.LogType
			// value. The LogType goes through CheckObject, so a wrong type raises a Lua error.
			ToLua.CheckArgsCount(L, 3);
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.LogType arg2 = (UnityEngine.LogType)ToLua.CheckObject(L, 3, typeof(UnityEngine.LogType));
			D.logCallback(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int log(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			object arg0 = ToLua.ToVarObject(L, 1);
			// Extra arguments start at stack index 2. With count 3 this gives a two-element array
			// holding arguments 2 and 3; with a single argument, count - 1 is 0.
			object[] objs1 = ToLua.ToParamsObject(L, 2, count - 1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int warn(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			object arg0 = ToLua.ToVarObject(L, 1);
			object[] objs1 = ToLua.ToParamsObject(L, 2, count - 1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int error(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			object arg0 = ToLua.ToVarObject(L, 1);
			object[] objs1 = ToLua.ToParamsObject(L, 2, count - 1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int assert(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is chosen by argument count alone. A count of 1 means a boolean, 2 adds
			// a string message, and 3 adds a second boolean.
			if (count == 1)
			{
				bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
				return 0;
			}
			else if (count == 2)
			{
				bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				return 0;
			}
			else if (count == 3)
			{
				bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
				return 0;
			}
			else
			{
				// Zero arguments, or more than three, match no overload and raise a Lua error
				// naming D.assert.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: D.assert");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
