/*
 * Binds StoryConfig's StoryName and StorySN to Lua as read-write fields. Register opens the class
 * with object as its Lua base, attaches a getter and setter per field, then closes it. Every
 * accessor reads the instance from Lua stack slot 1 and casts it. A getter pushes the field and
 * returns 1 result. A setter reads the new value from slot 2, assigns it and returns 0. Any
 * exception, such as a nil or wrong-typed instance, goes to toluaL_exception with a message naming
 * the field.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes StoryConfig to Lua: the name and serial number the story player reads. LHStoryConfig
/// names it as its base, so its configs reach these members too.
/// </summary>
public class MUModule_Story_StoryConfigWrap
{
	public static void Register(LuaState L)
	{
		// The RegVar calls must come between BeginClass and EndClass so they attach to this class.
		L.BeginClass(typeof(MUModule.Story.StoryConfig), typeof(object));
		L.RegVar("StoryName", get_StoryName, set_StoryName);
		L.RegVar("StorySN", get_StorySN, set_StorySN);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StoryName(IntPtr L)
	{
		// Declared outside the try so the catch can report whatever was read, possibly null.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.StoryConfig obj = (MUModule.Story.StoryConfig)o;
			string ret = obj.StoryName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StoryName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StorySN(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.StoryConfig obj = (MUModule.Story.StoryConfig)o;
			int ret = obj.StorySN;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StorySN on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_StoryName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.StoryConfig obj = (MUModule.Story.StoryConfig)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.StoryName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StoryName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_StorySN(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUModule.Story.StoryConfig obj = (MUModule.Story.StoryConfig)o;
			// The Lua number is cast to int, which truncates toward zero, so 3.7 sets StorySN to
			// 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.StorySN = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StorySN on a nil value");
		}
	}
}
