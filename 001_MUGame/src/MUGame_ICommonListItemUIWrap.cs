/*
 * Exposes MUGame.ICommonListItemUI to Lua through the tolua runtime. Register builds a Lua class
 * with a zero-argument constructor, a string conversion and six fields. Each field is bound to a
 * getter and a setter callback. Every callback receives the Lua state pointer, reads the instance
 * from stack slot 1, and returns how many values it pushed back onto the Lua stack. Getters push
 * the current field value, and setters check stack slot 2 against the field type before assigning
 * it. Three of the fields hold UnityAction delegates, so Lua code can store functions on the item
 * and read them back.
 */
using System;
using LuaInterface;

public class MUGame_ICommonListItemUIWrap
{
	/// <summary>
	/// Run this before Lua code uses the type. Every RegFunction and RegVar call lands on the class
	/// opened by BeginClass, so EndClass has to come last.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MUGame.ICommonListItemUI), typeof(System.Object));
		L.RegFunction("New", new LuaCSFunction(_CreateMUGame_ICommonListItemUI));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter with a setter, so a Lua read or an assignment such as item._Bind =
		// f is routed through these callbacks.
		L.RegVar("_Bind", new LuaCSFunction(get__Bind), new LuaCSFunction(set__Bind));
		L.RegVar("_Unbind", new LuaCSFunction(get__Unbind), new LuaCSFunction(set__Unbind));
		L.RegVar("_BindAll", new LuaCSFunction(get__BindAll), new LuaCSFunction(set__BindAll));
		L.RegVar("name", new LuaCSFunction(get_name), new LuaCSFunction(set_name));
		L.RegVar("typeid", new LuaCSFunction(get_typeid), new LuaCSFunction(set_typeid));
		L.RegVar("cid", new LuaCSFunction(get_cid), new LuaCSFunction(set_cid));
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a callback that native Lua code invokes, which ahead-of-time builds
	/// require for static methods handed to the native side.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateMUGame_ICommonListItemUI(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the no-argument form is accepted. Any value on the stack, such as New(5) giving
			// a count of 1, falls to the throw branch.
			if (count == 0)
			{
				MUGame.ICommonListItemUI obj = new MUGame.ICommonListItemUI();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.ICommonListItemUI.New");
			}
		}
		catch (Exception e)
		{
			// An exception from the constructor is turned into a Lua error instead of crossing the
			// native boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get__Bind(IntPtr L)
	{
		// Declared outside try so the catch can pass it on. If slot 1 held nil, o stays null,
		// reading obj._Bind throws, and toluaL_exception receives the null object with the
		// nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			// Pushes whatever delegate is stored now, which may be one that Lua assigned earlier
			// through set__Bind.
			UnityEngine.Events.UnityAction<System.Int32, System.Int32> ret = obj._Bind;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Bind on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get__Unbind(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			UnityEngine.Events.UnityAction<System.Int32, System.Int32> ret = obj._Unbind;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Unbind on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get__BindAll(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			UnityEngine.Events.UnityAction<MUGame.ItemData> ret = obj._BindAll;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _BindAll on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			System.String ret = obj.name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_typeid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			System.Int32 ret = obj.typeid;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index typeid on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_cid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			MUGame.ItemData ret = obj.cid;
			// ItemData is pushed as an object handle, the same way New pushes a fresh instance.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cid on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set__Bind(IntPtr L)
	{
		object o = null;

		try
		{
			// The instance sits in slot 1 and the value to store sits in slot 2. Setters return 0
			// because they push nothing.
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			// CheckDelegate validates slot 2 and converts the Lua value into a UnityAction taking
			// two ints. A value of the wrong kind raises a Lua error before the field changes.
			UnityEngine.Events.UnityAction<System.Int32, System.Int32> arg0 = (UnityEngine.Events.UnityAction<System.Int32, System.Int32>)ToLua.CheckDelegate<UnityEngine.Events.UnityAction<System.Int32, System.Int32>>(L, 2);
			obj._Bind = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Bind on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set__Unbind(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			UnityEngine.Events.UnityAction<System.Int32, System.Int32> arg0 = (UnityEngine.Events.UnityAction<System.Int32, System.Int32>)ToLua.CheckDelegate<UnityEngine.Events.UnityAction<System.Int32, System.Int32>>(L, 2);
			obj._Unbind = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Unbind on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set__BindAll(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			UnityEngine.Events.UnityAction<MUGame.ItemData> arg0 = (UnityEngine.Events.UnityAction<MUGame.ItemData>)ToLua.CheckDelegate<UnityEngine.Events.UnityAction<MUGame.ItemData>>(L, 2);
			obj._BindAll = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _BindAll on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			// CheckString raises a Lua error if slot 2 cannot be read as a string, and name is
			// then left unchanged.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_typeid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			// The Lua number is read as a double and cast, which truncates toward zero: 3.9 stores
			// 3 and -2.5 stores -2.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.typeid = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index typeid on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_cid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.ICommonListItemUI obj = (MUGame.ICommonListItemUI)o;
			// CheckObject requires an ItemData in slot 2, matching what get_cid pushes, so a value
			// read through get_cid can be written back.
			MUGame.ItemData arg0 = (MUGame.ItemData)ToLua.CheckObject<MUGame.ItemData>(L, 2);
			obj.cid = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cid on a nil value");
		}
	}
}
