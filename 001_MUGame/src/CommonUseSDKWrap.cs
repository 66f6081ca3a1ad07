/*
 * Registers CommonUseSDK with Lua as a class table. Its functions forward to the C# static methods
 * of the same name, and the table also gets a New constructor and a __tostring handler. Each
 * forwarding function first checks the exact Lua argument count. It then converts each argument
 * from the Lua stack, calls the C# method, pushes any result and returns how many values it
 * pushed. Register must run before Lua code can reach these functions. Exceptions from the checks
 * or the callee are raised in Lua as errors.
 */
using System;
using LuaInterface;

public class CommonUseSDKWrap
{
	public static void Register(LuaState L)
	{
		// Declares CommonUseSDK with System.Object as its base type. The functions registered
		// between here and EndClass become members of that class table.
		L.BeginClass(typeof(CommonUseSDK), typeof(System.Object), null);
		L.RegFunction("BrightnessSetValue", BrightnessSetValue);
		L.RegFunction("BrightnessRecover", BrightnessRecover);
		L.RegFunction("UrlEncodeTwice", UrlEncodeTwice);
		L.RegFunction("GetDeviceModel", GetDeviceModel);
		L.RegFunction("UpLoadFile", UpLoadFile);
		L.RegFunction("InitAliYunByData", InitAliYunByData);
		L.RegFunction("IsSimulator", IsSimulator);
		L.RegFunction("AskLocalPermission", AskLocalPermission);
		L.RegFunction("New", _CreateCommonUseSDK);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCommonUseSDK(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an instance. CommonUseSDK.New with any argument
			// falls to the throw below.
			if (count == 0)
			{
				CommonUseSDK obj = new CommonUseSDK();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CommonUseSDK.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BrightnessSetValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// luaL_checknumber yields a double that is narrowed to float here, so extra precision
			// is rounded away. A non-number argument raises a Lua error.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			CommonUseSDK.BrightnessSetValue(arg0);
			// Returning 0 tells Lua that the call produced no results.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BrightnessRecover(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CommonUseSDK.BrightnessRecover();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UrlEncodeTwice(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string str = ToLua.CheckString(L, 1);
			string o = CommonUseSDK.UrlEncodeTwice(str);
			// The C# string is pushed back as a Lua string, and the 1 returned marks it as the
			// single result.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDeviceModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			string o = CommonUseSDK.GetDeviceModel();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpLoadFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			CommonUseSDK.UpLoadFile(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitAliYunByData(IntPtr L)
	{
		try
		{
			// All four arguments must be strings. They are passed in stack order, positions 1 to
			// 4, to InitAliYunByData.
			ToLua.CheckArgsCount(L, 4);
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			string arg2 = ToLua.CheckString(L, 3);
			string arg3 = ToLua.CheckString(L, 4);
			CommonUseSDK.InitAliYunByData(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsSimulator(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			bool o = CommonUseSDK.IsSimulator();
			// The C# bool becomes a Lua boolean, so Lua code can test it directly.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AskLocalPermission(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CommonUseSDK.AskLocalPermission();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
