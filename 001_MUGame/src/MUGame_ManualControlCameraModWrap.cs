/// <summary>
/// Exposes MUGame.ManualControlCameraMod to Lua as a subclass of MUModule. Instance methods take
/// the mod in slot 1, with any extra arguments following it, and each callback returns the number
/// of values it pushed. Instance is a read-only static property. AutoMove and Border are instance
/// properties with both a getter and a setter. Each accessor reads its target from slot 1, and each
/// setter reads the new value from slot 2.
/// </summary>
public class MUGame_ManualControlCameraModWrap
{
	public MUGame_ManualControlCameraModWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(MUGame.ManualControlCameraMod), typeof(MUGame.MUModule), null);
		L.RegFunction("Update", (LuaInterface.LuaCSFunction)MUGame_ManualControlCameraModWrap.Update);
		L.RegFunction("MoveByMouse", (LuaInterface.LuaCSFunction)MUGame_ManualControlCameraModWrap.MoveByMouse);
		L.RegFunction("ResetMove", (LuaInterface.LuaCSFunction)MUGame_ManualControlCameraModWrap.ResetMove);
		L.RegFunction("New", (LuaInterface.LuaCSFunction)MUGame_ManualControlCameraModWrap._CreateMUGame_ManualControlCameraMod);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		// Passing null as the setter leaves Instance read-only from Lua, while AutoMove and Border
		// below get both accessors.
		L.RegVar("Instance", (LuaInterface.LuaCSFunction)MUGame_ManualControlCameraModWrap.get_Instance, null);
		L.RegVar("AutoMove", (LuaInterface.LuaCSFunction)MUGame_ManualControlCameraModWrap.get_AutoMove, (LuaInterface.LuaCSFunction)MUGame_ManualControlCameraModWrap.set_AutoMove);
		L.RegVar("Border", (LuaInterface.LuaCSFunction)MUGame_ManualControlCameraModWrap.get_Border, (LuaInterface.LuaCSFunction)MUGame_ManualControlCameraModWrap.set_Border);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateMUGame_ManualControlCameraMod(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Any argument count other than zero falls through to the throw below.
			if (count == 0)
			{
				MUGame.ManualControlCameraMod obj = new MUGame.ManualControlCameraMod();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.ManualControlCameraMod.New");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Update(System.IntPtr L)
	{
		try
		{
			// The count of 1 is the self slot, so Update must be called with a colon, as in
			// mod:Update(). A dot call with no argument fails this check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MUGame.ManualControlCameraMod target = (MUGame.ManualControlCameraMod)LuaInterface.ToLua.CheckObject(L, 1, typeof(MUGame.ManualControlCameraMod));
			target.Update();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int MoveByMouse(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUGame.ManualControlCameraMod target = (MUGame.ManualControlCameraMod)LuaInterface.ToLua.CheckObject(L, 1, typeof(MUGame.ManualControlCameraMod));
			// Lua numbers are doubles and are narrowed to float here, so a delta of 0.1 arrives as
			// the nearest float, about 0.100000001.
			float delta = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			target.MoveByMouse(delta);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ResetMove(System.IntPtr L)
	{
		try
		{
			// As with Update, the single counted argument is self.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MUGame.ManualControlCameraMod target = (MUGame.ManualControlCameraMod)LuaInterface.ToLua.CheckObject(L, 1, typeof(MUGame.ManualControlCameraMod));
			target.ResetMove();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Instance(System.IntPtr L)
	{
		try
		{
			// No argument is read from the stack, so the pushed value does not depend on which
			// receiver Lua used.
			LuaInterface.ToLua.PushObject(L, MUGame.ManualControlCameraMod.Instance);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_AutoMove(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// ToObject does no type check. A nil receiver leaves obj null and fails at the
			// property read, which the catch reports with the nil-index message.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUGame.ManualControlCameraMod target = (MUGame.ManualControlCameraMod)obj;
			bool value = target.AutoMove;
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, obj, "attempt to index AutoMove on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Border(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUGame.ManualControlCameraMod target = (MUGame.ManualControlCameraMod)obj;
			UnityEngine.Vector2 value = target.Border;
			// Vector2 is a struct, so Lua gets a copy. Editing that copy in Lua leaves Border
			// unchanged until it is assigned back through set_Border.
			LuaInterface.ToLua.Push(L, value);
			result = 1;
		}
		catch (System.Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, obj, "attempt to index Border on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_AutoMove(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUGame.ManualControlCameraMod target = (MUGame.ManualControlCameraMod)obj;
			// Slot 2 holds the assigned value, as in mod.AutoMove = true. A non-boolean there
			// raises an error before the property changes.
			bool value = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			target.AutoMove = value;
			// Setters return 0 because a Lua assignment expects no result values.
			result = 0;
		}
		catch (System.Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, obj, "attempt to index AutoMove on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Border(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUGame.ManualControlCameraMod target = (MUGame.ManualControlCameraMod)obj;
			// Border is assigned only after this read succeeds, so a failed read leaves the old
			// value in place.
			UnityEngine.Vector2 value = LuaInterface.ToLua.ToVector2(L, 2);
			target.Border = value;
			result = 0;
		}
		catch (System.Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, obj, "attempt to index Border on a nil value");
		}
		return result;
	}
}
