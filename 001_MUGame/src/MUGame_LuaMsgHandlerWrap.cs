/*
 * Exposes MUGame.LuaMsgHandler to Lua scripts through ToLua, so scripts can connect, reconnect,
 * disconnect and exchange command buffers with a handler object. Register builds a Lua class table
 * whose functions and properties forward to the handler's methods and members. Each wrapper is a
 * Lua C function: it checks the argument count and types on the Lua stack, takes the handler from
 * slot 1, calls the matching C# member, and returns how many values it pushed. Any exception
 * inside a wrapper is caught and raised as a Lua error through toluaL_exception, so it does not
 * cross the native boundary. Register must run on a state before Lua code can use these names.
 */
using System;
using LuaInterface;

public class MUGame_LuaMsgHandlerWrap
{
	/// <summary>
	/// BeginClass opens the class table and EndClass closes it, so every RegFunction and RegVar
	/// call must stay between them. Functions are reached from Lua by the string names given here,
	/// and each RegVar pairs a getter and setter so a script reads or assigns the member like a
	/// field.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MUGame.LuaMsgHandler), typeof(object));
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("Init", Init);
		L.RegFunction("Connect", Connect);
		L.RegFunction("Reconnect", Reconnect);
		L.RegFunction("DisConnect", DisConnect);
		L.RegFunction("OnConnect", OnConnect);
		L.RegFunction("OnDisConnect", OnDisConnect);
		L.RegFunction("OnFailedConnect", OnFailedConnect);
		L.RegFunction("OnConnectResult", OnConnectResult);
		L.RegFunction("CrossConnect", CrossConnect);
		L.RegFunction("CrossReconnect", CrossReconnect);
		L.RegFunction("CrossDisConnect", CrossDisConnect);
		L.RegFunction("OnCrossConnect", OnCrossConnect);
		L.RegFunction("OnCrossDisConnect", OnCrossDisConnect);
		L.RegFunction("OnCrossFailedConnect", OnCrossFailedConnect);
		L.RegFunction("OnCrossConnectResult", OnCrossConnectResult);
		L.RegFunction("CallMsg", CallMsg);
		L.RegFunction("SendMessage", SendMessage);
		L.RegFunction("New", _CreateMUGame_LuaMsgHandler);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("isActive", get_isActive, set_isActive);
		L.RegVar("OnGetSocketBytes", get_OnGetSocketBytes, set_OnGetSocketBytes);
		L.RegVar("ReconnectMaxTime", get_ReconnectMaxTime, set_ReconnectMaxTime);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a callback that native code calls through a LuaCSFunction
	/// delegate.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMUGame_LuaMsgHandler(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed, so New() with no arguments builds a
			// handler and any other count throws a Lua error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				MUGame.LuaMsgHandler o = new MUGame.LuaMsgHandler();
				ToLua.PushObject(L, o);
				// Returns 1 because one value, the new handler, is left on the Lua stack as the
				// result.
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.LuaMsgHandler.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetInstance(IntPtr L)
	{
		try
		{
			// Takes no arguments, so from Lua it is called as LuaMsgHandler.GetInstance() with a
			// dot, not a colon; it pushes whatever object GetInstance returns.
			ToLua.CheckArgsCount(L, 0);
			MUGame.LuaMsgHandler luaMsgHandler = MUGame.LuaMsgHandler.GetInstance();
			ToLua.PushObject(L, luaMsgHandler);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		try
		{
			// Two arguments: the handler from a colon call (handler:Init(t)) and a Lua table;
			// CheckLuaTable raises a Lua error when slot 2 is not a table.
			ToLua.CheckArgsCount(L, 2);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			LuaTable callBackTable = ToLua.CheckLuaTable(L, 2);
			luaMsgHandler.Init(callBackTable);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Connect(IntPtr L)
	{
		try
		{
			// Slots are the handler, the host string and the port. luaL_checknumber returns a
			// double and the cast truncates toward zero, so a port given as 8080.9 arrives as
			// 8080.
			ToLua.CheckArgsCount(L, 3);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			string ip = ToLua.CheckString(L, 2);
			int port = (int)LuaDLL.luaL_checknumber(L, 3);
			luaMsgHandler.Connect(ip, port);
			// Returns 0 because nothing is pushed back; scripts get no value from this call.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Reconnect(IntPtr L)
	{
		try
		{
			// Only the handler is expected; passing any extra argument makes CheckArgsCount raise
			// a Lua error.
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			luaMsgHandler.Reconnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DisConnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			luaMsgHandler.DisConnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnConnect(IntPtr L)
	{
		try
		{
			// The On* wrappers let Lua code call the handler's event methods directly, each taking
			// only the handler.
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			luaMsgHandler.OnConnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDisConnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			luaMsgHandler.OnDisConnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnFailedConnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			luaMsgHandler.OnFailedConnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnConnectResult(IntPtr L)
	{
		try
		{
			// The result code comes in as a Lua number and is truncated to int before it reaches
			// OnConnectResult.
			ToLua.CheckArgsCount(L, 2);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			int result = (int)LuaDLL.luaL_checknumber(L, 2);
			luaMsgHandler.OnConnectResult(result);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CrossConnect(IntPtr L)
	{
		try
		{
			// Mirrors Connect with the same argument layout and port truncation, but forwards to
			// CrossConnect.
			ToLua.CheckArgsCount(L, 3);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			string ip = ToLua.CheckString(L, 2);
			int port = (int)LuaDLL.luaL_checknumber(L, 3);
			luaMsgHandler.CrossConnect(ip, port);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CrossReconnect(IntPtr L)
	{
		try
		{
			// Mirrors Reconnect for the cross connection.
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			luaMsgHandler.CrossReconnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CrossDisConnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			luaMsgHandler.CrossDisConnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnCrossConnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			luaMsgHandler.OnCrossConnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnCrossDisConnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			luaMsgHandler.OnCrossDisConnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnCrossFailedConnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			luaMsgHandler.OnCrossFailedConnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnCrossConnectResult(IntPtr L)
	{
		try
		{
			// Mirrors OnConnectResult, with the number in slot 2 truncated to int before
			// OnCrossConnectResult receives it.
			ToLua.CheckArgsCount(L, 2);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			int result = (int)LuaDLL.luaL_checknumber(L, 2);
			luaMsgHandler.OnCrossConnectResult(result);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CallMsg(IntPtr L)
	{
		try
		{
			// Slot 2 is the command id, cast from the Lua number to uint, and slot 3 is read as a
			// byte array by CheckByteBuffer.
			ToLua.CheckArgsCount(L, 3);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			uint cmd = (uint)LuaDLL.luaL_checknumber(L, 2);
			byte[] buffer = ToLua.CheckByteBuffer(L, 3);
			luaMsgHandler.CallMsg(cmd, buffer);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SendMessage(IntPtr L)
	{
		try
		{
			// Same argument layout as CallMsg, so a script can switch between the two calls
			// without changing its arguments.
			ToLua.CheckArgsCount(L, 3);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)ToLua.CheckObject<MUGame.LuaMsgHandler>(L, 1);
			uint cmd = (uint)LuaDLL.luaL_checknumber(L, 2);
			byte[] buffer = ToLua.CheckByteBuffer(L, 3);
			luaMsgHandler.SendMessage(cmd, buffer);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isActive(IntPtr L)
	{
		// obj is declared outside the try so the catch block can pass it to toluaL_exception along
		// with the nil-index message.
		object obj = null;
		try
		{
			// ToObject does no type check; if slot 1 is nil, reading the member throws, and the
			// catch turns that into a Lua error using the message below.
			obj = ToLua.ToObject(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)obj;
			bool isActive = luaMsgHandler.isActive;
			LuaDLL.lua_pushboolean(L, isActive);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isActive on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnGetSocketBytes(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)obj;
			// Pushes the stored LuaFunction back to Lua through PushObject.
			LuaFunction onGetSocketBytes = luaMsgHandler.OnGetSocketBytes;
			ToLua.PushObject(L, onGetSocketBytes);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnGetSocketBytes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ReconnectMaxTime(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)obj;
			int reconnectMaxTime = luaMsgHandler.ReconnectMaxTime;
			// Pushed with lua_pushinteger, so Lua receives the int value as it is stored.
			LuaDLL.lua_pushinteger(L, reconnectMaxTime);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ReconnectMaxTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isActive(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)obj;
			// luaL_checkboolean raises a Lua error when slot 2 is not a boolean.
			bool isActive = LuaDLL.luaL_checkboolean(L, 2);
			luaMsgHandler.isActive = isActive;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isActive on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnGetSocketBytes(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)obj;
			// CheckLuaFunction requires a Lua function in slot 2; the setter stores that reference
			// as the handler's new OnGetSocketBytes.
			LuaFunction onGetSocketBytes = ToLua.CheckLuaFunction(L, 2);
			luaMsgHandler.OnGetSocketBytes = onGetSocketBytes;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnGetSocketBytes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ReconnectMaxTime(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUGame.LuaMsgHandler luaMsgHandler = (MUGame.LuaMsgHandler)obj;
			// The Lua number is truncated to int, so assigning 3.7 stores 3.
			int reconnectMaxTime = (int)LuaDLL.luaL_checknumber(L, 2);
			luaMsgHandler.ReconnectMaxTime = reconnectMaxTime;
			return 0;
		}
		catch (Exception e)
		{
			// Uses the same message as the getter, so a read or an assignment through nil reports
			// the same member name.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ReconnectMaxTime on a nil value");
		}
	}
}
