/*
 * Exposes GameTexture to Lua through ToLua: Register declares the class and binds a constructor,
 * tostring and the NoCache and TextureName properties to static callbacks. Each callback reads the
 * target object from stack slot 1 and any value from slot 2, then returns how many values it
 * pushed. Exceptions become Lua errors, with a nil-index message when no object was read.
 */
using System;
using LuaInterface;

public class MUGame_GameTextureWrap
{
	public static void Register(LuaState L)
	{
		// Naming GameUIComponent as the base lets Lua reach inherited members on GameTexture
		// instances.
		L.BeginClass(typeof(MUGame.GameTexture), typeof(MUGame.GameUIComponent), null);
		L.RegFunction("New", _CreateMUGame_GameTexture);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("NoCache", get_NoCache, set_NoCache);
		L.RegVar("TextureName", get_TextureName, set_TextureName);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMUGame_GameTexture(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments constructs an object; any other argument count raises
			// a Lua error.
			if (count == 0)
			{
				MUGame.GameTexture obj = new MUGame.GameTexture();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.GameTexture.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NoCache(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 does not hold a GameTexture, the cast throws and the catch reports it as a
			// Lua error.
			MUGame.GameTexture obj = (MUGame.GameTexture)o;
			bool ret = obj.NoCache;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NoCache on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TextureName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.GameTexture obj = (MUGame.GameTexture)o;
			string ret = obj.TextureName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index TextureName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_NoCache(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.GameTexture obj = (MUGame.GameTexture)o;
			// A non-boolean in slot 2 is rejected here, before the property is touched.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// Going through the property keeps its side effects: the material swap and the refresh
			// of the stored texture name.
			obj.NoCache = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NoCache on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_TextureName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.GameTexture obj = (MUGame.GameTexture)o;
			string arg0 = ToLua.CheckString(L, 2);
			// The prefix added to TextureFile depends on the object's NoCache value at this
			// moment.
			obj.TextureName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index TextureName on a nil value");
		}
	}
}
