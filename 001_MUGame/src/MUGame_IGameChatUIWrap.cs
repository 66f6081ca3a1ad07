/*
 * Exposes MUGame.IGameChatUI to Lua in the same shape as the list-item wrapper. It offers a
 * zero-argument New, a string conversion, and two read-write fields, _Bind and _Unbind, each
 * holding a UnityAction that takes one int. Getters read the instance from stack slot 1 and push
 * the stored delegate. Setters convert the Lua value in slot 2 into that delegate type and assign
 * it. Every callback returns the count of values it pushed.
 */
using System;
using LuaInterface;

public class MUGame_IGameChatUIWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MUGame.IGameChatUI), typeof(System.Object));
		L.RegFunction("New", new LuaCSFunction(_CreateMUGame_IGameChatUI));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("_Bind", new LuaCSFunction(get__Bind), new LuaCSFunction(set__Bind));
		L.RegVar("_Unbind", new LuaCSFunction(get__Unbind), new LuaCSFunction(set__Unbind));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateMUGame_IGameChatUI(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any argument makes the count nonzero, so New(x) throws instead of building an
			// object.
			if (count == 0)
			{
				MUGame.IGameChatUI obj = new MUGame.IGameChatUI();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.IGameChatUI.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get__Bind(IntPtr L)
	{
		// Kept outside try so that a nil instance in slot 1 reaches the error handler as null,
		// together with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.IGameChatUI obj = (MUGame.IGameChatUI)o;
			UnityEngine.Events.UnityAction<System.Int32> ret = obj._Bind;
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
			MUGame.IGameChatUI obj = (MUGame.IGameChatUI)o;
			UnityEngine.Events.UnityAction<System.Int32> ret = obj._Unbind;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Unbind on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set__Bind(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUGame.IGameChatUI obj = (MUGame.IGameChatUI)o;
			// Slot 2 must convert to a UnityAction with a single int parameter, unlike the two-int
			// form on ICommonListItemUI. Otherwise CheckDelegate raises a Lua error and _Bind
			// keeps its old value.
			UnityEngine.Events.UnityAction<System.Int32> arg0 = (UnityEngine.Events.UnityAction<System.Int32>)ToLua.CheckDelegate<UnityEngine.Events.UnityAction<System.Int32>>(L, 2);
			obj._Bind = arg0;
			// Returns 0 because an assignment leaves nothing for Lua to receive.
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
			MUGame.IGameChatUI obj = (MUGame.IGameChatUI)o;
			UnityEngine.Events.UnityAction<System.Int32> arg0 = (UnityEngine.Events.UnityAction<System.Int32>)ToLua.CheckDelegate<UnityEngine.Events.UnityAction<System.Int32>>(L, 2);
			obj._Unbind = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Unbind on a nil value");
		}
	}
}
