/// <summary>
/// Exposes GameImageTween to Lua through ToLua. Register declares the class as a subclass of
/// GameImage and binds a no-argument constructor, the fill-amount tween and string conversion. Each
/// callback reads the Lua stack size to choose an overload and checks the argument types. A wrong
/// argument count or any thrown exception becomes a Lua error.
/// </summary>
public class MUGame_GameImageTweenWrap
{
	public MUGame_GameImageTweenWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(MUGame.GameImageTween), typeof(MUGame.GameImage), null);
		L.RegFunction("TweenFillAmmount", new LuaInterface.LuaCSFunction(MUGame_GameImageTweenWrap.TweenFillAmmount));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(MUGame_GameImageTweenWrap._CreateMUGame_GameImageTween));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateMUGame_GameImageTween(System.IntPtr L)
	{
		int result;
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// A call with no arguments builds an instance; any arguments raise a Lua error.
			if (num == 0)
			{
				MUGame.GameImageTween gameImageTween = new MUGame.GameImageTween();
				LuaInterface.ToLua.PushObject(L, gameImageTween);
				// Returning 1 tells Lua that one value, the new object, was pushed.
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.GameImageTween.New");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int TweenFillAmmount(System.IntPtr L)
	{
		int result;
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// Three stack slots mean self, from and to; four add a duration, as in
			// obj:TweenFillAmmount(0, 1, 0.5).
			if (num == 3)
			{
				MUGame.GameImageTween gameImageTween = (MUGame.GameImageTween)LuaInterface.ToLua.CheckObject<MUGame.GameImageTween>(L, 1);
				float from = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float to = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				gameImageTween.TweenFillAmmount(from, to);
				// Returns 0 because the tween pushes no results to Lua.
				result = 0;
			}
			else if (num == 4)
			{
				MUGame.GameImageTween gameImageTween2 = (MUGame.GameImageTween)LuaInterface.ToLua.CheckObject<MUGame.GameImageTween>(L, 1);
				float from2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float to2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float duration = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				gameImageTween2.TweenFillAmmount(from2, to2, duration);
				result = 0;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: MUGame.GameImageTween.TweenFillAmmount");
			}
		}
		catch (System.Exception e)
		{
			// Turns any C# exception into a Lua error so it does not escape the native callback.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
