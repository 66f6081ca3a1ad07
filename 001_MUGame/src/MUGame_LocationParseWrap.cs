/*
 * Exposes MUGame.LocationParse to Lua as a class with a zero-argument constructor and three
 * instance methods: StartGPS, GetLocation and GetDetailLocation. Each method wrapper demands
 * exactly one stack value, the instance itself, so Lua calls them with colon syntax such as
 * loc:GetLocation(). The two getters push their string result, while StartGPS pushes nothing and
 * returns 0.
 */
using System;
using LuaInterface;

public class MUGame_LocationParseWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MUGame.LocationParse), typeof(System.Object));
		L.RegFunction("GetLocation", new LuaCSFunction(GetLocation));
		L.RegFunction("StartGPS", new LuaCSFunction(StartGPS));
		L.RegFunction("GetDetailLocation", new LuaCSFunction(GetDetailLocation));
		L.RegFunction("New", new LuaCSFunction(_CreateMUGame_LocationParse));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateMUGame_LocationParse(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				MUGame.LocationParse obj = new MUGame.LocationParse();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.LocationParse.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLocation(IntPtr L)
	{
		try
		{
			// Exactly one argument is allowed. A dot call without the instance, or any extra
			// argument, fails this count check.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject rejects a slot-1 value that is not a LocationParse, raising a Lua error
			// before the method runs.
			MUGame.LocationParse obj = (MUGame.LocationParse)ToLua.CheckObject<MUGame.LocationParse>(L, 1);
			System.String o = obj.GetLocation();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// Only the exception is passed here, with no object or nil-index message, because
			// CheckObject has already validated slot 1.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartGPS(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUGame.LocationParse obj = (MUGame.LocationParse)ToLua.CheckObject<MUGame.LocationParse>(L, 1);
			obj.StartGPS();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetDetailLocation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUGame.LocationParse obj = (MUGame.LocationParse)ToLua.CheckObject<MUGame.LocationParse>(L, 1);
			System.String o = obj.GetDetailLocation();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
