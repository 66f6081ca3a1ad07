/*
 * Exposes MUModule.Story.LHStoryConfig to Lua through ToLua, registered with StoryConfig as its
 * base class. Lua code can build an instance with New or the static CreateDefault, call two camera
 * methods, and read or write nine properties. These cover a Lua table reference, visibility and
 * background flags, camera angles and distance, and background-music muting. The method callbacks
 * check their argument count first, and the instance methods also check the object with
 * CheckObject. The property callbacks just cast stack slot 1 and send any failure to a catch that
 * reports a nil-index message. Every callback returns the number of values it pushed onto the Lua
 * stack.
 */
using System;
using LuaInterface;

public class MUModule_Story_LHStoryConfigWrap
{
	/// <summary>
	/// Names registered between BeginClass and EndClass end up on the LHStoryConfig class table.
	/// Every property here gets both a getter and a setter.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MUModule.Story.LHStoryConfig), typeof(MUModule.Story.StoryConfig));
		L.RegFunction("CreateDefault", CreateDefault);
		L.RegFunction("SetCameraControlToFinalState", SetCameraControlToFinalState);
		L.RegFunction("GetCameraFinalState", GetCameraFinalState);
		L.RegFunction("New", _CreateMUModule_Story_LHStoryConfig);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("RefLuaTable", get_RefLuaTable, set_RefLuaTable);
		L.RegVar("IsBackground", get_IsBackground, set_IsBackground);
		L.RegVar("HideHero", get_HideHero, set_HideHero);
		L.RegVar("HideOthers", get_HideOthers, set_HideOthers);
		L.RegVar("ResetToInitCameraState", get_ResetToInitCameraState, set_ResetToInitCameraState);
		L.RegVar("CameraPitchAngle", get_CameraPitchAngle, set_CameraPitchAngle);
		L.RegVar("CameraCourseAngle", get_CameraCourseAngle, set_CameraCourseAngle);
		L.RegVar("CameraDistance", get_CameraDistance, set_CameraDistance);
		L.RegVar("MuteBGM", get_MuteBGM, set_MuteBGM);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateMUModule_Story_LHStoryConfig(IntPtr L)
	{
		try
		{
			// Only a call with no arguments builds an instance, so LHStoryConfig.New(x) raises a
			// Lua error carrying the message below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				MUModule.Story.LHStoryConfig obj = new MUModule.Story.LHStoryConfig();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUModule.Story.LHStoryConfig.New");
			}
		}
		catch (Exception e)
		{
			// Exceptions from the constructor become a Lua error instead of unwinding into native
			// code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateDefault(IntPtr L)
	{
		try
		{
			// CreateDefault is static and is checked for exactly zero arguments, so it is called
			// as LHStoryConfig.CreateDefault(), and any extra argument fails this check.
			ToLua.CheckArgsCount(L, 0);
			MUModule.Story.LHStoryConfig o = MUModule.Story.LHStoryConfig.CreateDefault();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// Failures here are reported without an object or custom message, unlike the property
			// callbacks.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCameraControlToFinalState(IntPtr L)
	{
		try
		{
			// Exactly one argument, the instance itself, is expected, so Lua calls this as
			// cfg:SetCameraControlToFinalState(). CheckObject validates that slot 1 holds an
			// LHStoryConfig before the cast.
			ToLua.CheckArgsCount(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)ToLua.CheckObject(L, 1, typeof(MUModule.Story.LHStoryConfig));
			obj.SetCameraControlToFinalState();
			// The method returns nothing, so no results are pushed and the count is 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCameraFinalState(IntPtr L)
	{
		try
		{
			// Three stack values are required even though only slot 1 is read: the instance plus
			// one placeholder for each out parameter. A Lua call therefore looks like
			// cfg:GetCameraFinalState(nil, nil).
			ToLua.CheckArgsCount(L, 3);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)ToLua.CheckObject(L, 1, typeof(MUModule.Story.LHStoryConfig));
			UnityEngine.Vector3 arg0;
			UnityEngine.Vector3 arg1;
			// The two Vector3 values come back through out parameters and are pushed after the
			// boolean. Lua receives the flag, the first vector and the second vector in that
			// order, which is why the callback returns 3.
			bool o = obj.GetCameraFinalState(out arg0,out arg1);
			LuaDLL.lua_pushboolean(L, o);
			ToLua.Push(L, arg0);
			ToLua.Push(L, arg1);
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RefLuaTable(IntPtr L)
	{
		object o = null;

		try
		{
			// Property callbacks skip the type check and cast slot 1 directly. If the cast or the
			// property access throws, the catch reports the object along with a nil-index message.
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			LuaInterface.LuaTable ret = obj.RefLuaTable;
			// RefLuaTable round-trips a Lua table: set_RefLuaTable takes it from slot 2 through
			// CheckLuaTable, and this getter pushes the held LuaTable back with ToLua.Push.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RefLuaTable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsBackground(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			bool ret = obj.IsBackground;
			// Boolean properties are pushed as Lua booleans. HideHero, HideOthers,
			// ResetToInitCameraState and MuteBGM follow this same pattern.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsBackground on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HideHero(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			bool ret = obj.HideHero;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HideHero on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HideOthers(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			bool ret = obj.HideOthers;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HideOthers on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ResetToInitCameraState(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			bool ret = obj.ResetToInitCameraState;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ResetToInitCameraState on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CameraPitchAngle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			float ret = obj.CameraPitchAngle;
			// Camera floats are widened to a Lua number on read, while the setters narrow back to
			// float. So a 0.1 written from Lua may read back as 0.10000000149.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraPitchAngle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CameraCourseAngle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			float ret = obj.CameraCourseAngle;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraCourseAngle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CameraDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			float ret = obj.CameraDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MuteBGM(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			bool ret = obj.MuteBGM;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MuteBGM on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RefLuaTable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			// CheckLuaTable raises a Lua error unless slot 2 holds a table. The assigned LuaTable
			// is what get_RefLuaTable later pushes back.
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.RefLuaTable = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RefLuaTable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsBackground(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			// luaL_checkboolean reads slot 2 as the new flag value. The same call backs the
			// HideHero, HideOthers, ResetToInitCameraState and MuteBGM setters.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsBackground = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsBackground on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HideHero(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.HideHero = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HideHero on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HideOthers(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.HideOthers = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HideOthers on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ResetToInitCameraState(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.ResetToInitCameraState = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ResetToInitCameraState on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CameraPitchAngle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			// luaL_checknumber returns a double that is narrowed to float here, so precision
			// beyond about seven significant digits is lost. The CameraCourseAngle and
			// CameraDistance setters narrow in the same way.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.CameraPitchAngle = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraPitchAngle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CameraCourseAngle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.CameraCourseAngle = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraCourseAngle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CameraDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.CameraDistance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MuteBGM(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.LHStoryConfig obj = (MUModule.Story.LHStoryConfig)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.MuteBGM = arg0;
			// Setters leave nothing on the stack and return 0. A failure in the cast, the argument
			// check or the assignment lands in the catch below.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MuteBGM on a nil value");
		}
	}
}
