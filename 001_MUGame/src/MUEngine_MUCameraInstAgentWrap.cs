/*
 * Exposes MUEngine.MUCameraInstAgent to Lua through the ToLua binding layer. Register declares the
 * class with ComponentObject as its base, then binds two methods, a zero-argument constructor
 * under "New", a tostring handler, and three properties, each with a getter and a setter callback.
 * Every callback reads its arguments from the Lua stack at L, calls the agent, pushes any result
 * and returns how many values it pushed. Exceptions are caught inside each callback and turned
 * into Lua errors through toluaL_exception.
 */
using System;

public class MUEngine_MUCameraInstAgentWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The RegFunction and RegVar calls that follow attach to this class only because they come
		// between BeginClass and EndClass.
		L.BeginClass(typeof(MUEngine.MUCameraInstAgent), typeof(MUEngine.Implement.ComponentObject), null);
		L.RegFunction("ResetToDefault", new LuaInterface.LuaCSFunction(MUEngine_MUCameraInstAgentWrap.ResetToDefault));
		L.RegFunction("DisableMoveCameras", new LuaInterface.LuaCSFunction(MUEngine_MUCameraInstAgentWrap.DisableMoveCameras));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(MUEngine_MUCameraInstAgentWrap._CreateMUEngine_MUCameraInstAgent));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter with a setter, so Lua reads and writes of agent.Camera, Position
		// and YOffset are routed to the get_ and set_ callbacks below.
		L.RegVar("Camera", new LuaInterface.LuaCSFunction(MUEngine_MUCameraInstAgentWrap.get_Camera), new LuaInterface.LuaCSFunction(MUEngine_MUCameraInstAgentWrap.set_Camera));
		L.RegVar("Position", new LuaInterface.LuaCSFunction(MUEngine_MUCameraInstAgentWrap.get_Position), new LuaInterface.LuaCSFunction(MUEngine_MUCameraInstAgentWrap.set_Position));
		L.RegVar("YOffset", new LuaInterface.LuaCSFunction(MUEngine_MUCameraInstAgentWrap.get_YOffset), new LuaInterface.LuaCSFunction(MUEngine_MUCameraInstAgentWrap.set_YOffset));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method serve as a native callback under Mono AOT builds.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateMUEngine_MUCameraInstAgent(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// Only the zero-argument form is accepted; for example, New(5) gives num = 1 and
			// raises a Lua error.
			if (num == 0)
			{
				MUEngine.MUCameraInstAgent o = new MUEngine.MUCameraInstAgent();
				LuaInterface.ToLua.PushObject(L, o);
				// Returning 1 tells Lua that one value, the new agent, is on the stack.
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUEngine.MUCameraInstAgent.New");
			}
		}
		catch (Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ResetToDefault(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument, the agent itself as self, must be passed; any other count
			// raises a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCameraInstAgent mUCameraInstAgent = (MUEngine.MUCameraInstAgent)LuaInterface.ToLua.CheckObject<MUEngine.MUCameraInstAgent>(L, 1);
			mUCameraInstAgent.ResetToDefault();
			// Zero means nothing is returned to Lua.
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DisableMoveCameras(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCameraInstAgent mUCameraInstAgent = (MUEngine.MUCameraInstAgent)LuaInterface.ToLua.CheckObject<MUEngine.MUCameraInstAgent>(L, 1);
			mUCameraInstAgent.DisableMoveCameras();
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Camera(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// ToObject does no type check, so a wrong type fails at the cast below and a nil self
			// fails at the member access. o is declared outside the try so the catch can pass it
			// to toluaL_exception together with the nil-index message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUCameraInstAgent mUCameraInstAgent = (MUEngine.MUCameraInstAgent)o;
			UnityEngine.Camera camera = mUCameraInstAgent.Camera;
			LuaInterface.ToLua.PushSealed<UnityEngine.Camera>(L, camera);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, o, "attempt to index Camera on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Position(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUCameraInstAgent mUCameraInstAgent = (MUEngine.MUCameraInstAgent)o;
			UnityEngine.Vector3 position = mUCameraInstAgent.Position;
			// Vector3 is a struct, so Lua receives the position by value, and changing it in Lua
			// does not move the agent.
			LuaInterface.ToLua.Push(L, position);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, o, "attempt to index Position on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_YOffset(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUCameraInstAgent mUCameraInstAgent = (MUEngine.MUCameraInstAgent)o;
			float yOffset = mUCameraInstAgent.YOffset;
			// Lua numbers are doubles, so the float is widened; for example, 0.1f arrives as about
			// 0.100000001490116.
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)yOffset);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, o, "attempt to index YOffset on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Camera(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUCameraInstAgent mUCameraInstAgent = (MUEngine.MUCameraInstAgent)o;
			// Unlike the ToObject read of self, this call checks the second argument and raises a
			// Lua error unless it is a Camera.
			UnityEngine.Camera camera = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			mUCameraInstAgent.Camera = camera;
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, o, "attempt to index Camera on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Position(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUCameraInstAgent mUCameraInstAgent = (MUEngine.MUCameraInstAgent)o;
			// The second stack slot is read as the new position; the first slot holds the agent.
			UnityEngine.Vector3 position = LuaInterface.ToLua.ToVector3(L, 2);
			mUCameraInstAgent.Position = position;
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, o, "attempt to index Position on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_YOffset(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUCameraInstAgent mUCameraInstAgent = (MUEngine.MUCameraInstAgent)o;
			// A non-number argument raises a Lua error. The double is then narrowed to float, so
			// for example 1e40 becomes positive infinity.
			float yOffset = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			mUCameraInstAgent.YOffset = yOffset;
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, o, "attempt to index YOffset on a nil value");
		}
		return result;
	}
}
