/*
 * Exposes MUEngine.Entity to Lua scripts through tolua, as a set of static callbacks that each
 * read arguments from the Lua stack, call one Entity member and push any results back. Each
 * callback returns how many values it pushed, and Lua takes that count as the number of return
 * values. Callbacks that accept several argument counts use the stack size to pick an overload,
 * and fill any omitted trailing parameters with fixed defaults. Every callback catches C#
 * exceptions and turns them into Lua errors, so a bad call never unwinds through native Lua
 * frames. Register binds all the callbacks to Lua names and must run before any script uses the
 * class.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds no fields and keeps no state between calls; every member is static and works only on the
/// Lua state pointer it receives, so one wrapper serves every Entity instance and every Lua state.
/// </summary>
public class MUEngine_EntityWrap
{
	/// <summary>
	/// The attribute marks the method as a native callback target, which ahead-of-time compiled
	/// builds need before a static method can be handed to Lua as a function pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMUEngine_Entity(IntPtr L)
	{
		// This is the constructor reached from Lua as Entity.New; Register binds it to that name,
		// so no instance is expected on the stack.
		try
		{
			// lua_gettop gives the number of values the caller passed, and here it picks the
			// constructor: Entity.New() leaves 0 on the stack and uses the parameterless
			// constructor, while Entity.New("name") leaves 1 and uses the resource-name
			// constructor.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				MUEngine.Entity entity = new MUEngine.Entity();
				// PushObject wraps the new instance as userdata tied to the Entity metatable, so
				// Lua can call the registered methods on it; returning 1 tells Lua there is one
				// result.
				ToLua.PushObject(L, entity);
				return 1;
			}
			if (num == 1)
			{
				// CheckString raises a Lua argument error if slot 1 is not a string, and that
				// error stops the call before any Entity is created.
				string resName = ToLua.CheckString(L, 1);
				MUEngine.Entity entity2 = new MUEngine.Entity(resName);
				ToLua.PushObject(L, entity2);
				return 1;
			}
			// Any other count, for example Entity.New("a", "b") with 2 values, reaches this
			// branch; luaL_throw raises a Lua error whose message names the constructor.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUEngine.Entity.New");
		}
		catch (Exception e)
		{
			// A C# exception from either constructor is turned into a Lua error here instead of
			// escaping into native code, which would not know how to unwind managed frames.
			return LuaDLL.toluaL_exception(L, e, null, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddPlayEffect(IntPtr L)
	{
		// result is set on every path, including the catch, and returned once at the end; this is
		// the shape most of the callbacks below follow.
		int result;
		try
		{
			// The count includes the receiver, because a colon call puts the entity in slot 1:
			// entity:AddPlayEffect("fx", "bone") gives 3, and entity:AddPlayEffect("fx", "bone",
			// 2) gives 4.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				// CheckObject raises a Lua error if slot 1 is nil or not an Entity, so a dot call
				// that leaves out the receiver fails here rather than with a null reference later.
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				string effectRes = ToLua.CheckString(L, 2);
				string bindPointPath = ToLua.CheckString(L, 3);
				// With no scale argument from Lua, -1 is passed as the scale; the int the method
				// returns goes back to Lua as an integer.
				int value = entity.AddPlayEffect(effectRes, bindPointPath, -1f);
				LuaDLL.lua_pushinteger(L, value);
				result = 1;
			}
			else if (num == 4)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				string effectRes2 = ToLua.CheckString(L, 2);
				string bindPointPath2 = ToLua.CheckString(L, 3);
				// luaL_checknumber returns a double, which is narrowed to float here; it raises a
				// Lua error when slot 4 is not a number.
				float scale = (float)LuaDLL.luaL_checknumber(L, 4);
				int value2 = entity2.AddPlayEffect(effectRes2, bindPointPath2, scale);
				LuaDLL.lua_pushinteger(L, value2);
				result = 1;
			}
			else
			{
				// Counts other than 3 or 4, such as a call with only the receiver and the effect
				// name, end here with a Lua error naming the method.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.AddPlayEffect");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddScaleEffect(IntPtr L)
	{
		int result;
		try
		{
			// Three forms are accepted: 3 values pass scale -1 and bound rate 1, 4 values take the
			// scale from Lua with bound rate 1, and 5 values take both from Lua. For example,
			// entity:AddScaleEffect("fx", "bone", 0.5) calls AddScaleEffect("fx", "bone", 0.5f,
			// 1f).
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				string effectRes = ToLua.CheckString(L, 2);
				string bindPointPath = ToLua.CheckString(L, 3);
				// The two trailing defaults, -1 for the scale and 1 for the bound rate, are the
				// only values used when Lua gives neither.
				int value = entity.AddScaleEffect(effectRes, bindPointPath, -1f, 1f);
				LuaDLL.lua_pushinteger(L, value);
				result = 1;
			}
			else if (num == 4)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				string effectRes2 = ToLua.CheckString(L, 2);
				string bindPointPath2 = ToLua.CheckString(L, 3);
				float scale = (float)LuaDLL.luaL_checknumber(L, 4);
				int value2 = entity2.AddScaleEffect(effectRes2, bindPointPath2, scale, 1f);
				LuaDLL.lua_pushinteger(L, value2);
				result = 1;
			}
			else if (num == 5)
			{
				MUEngine.Entity entity3 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				string effectRes3 = ToLua.CheckString(L, 2);
				string bindPointPath3 = ToLua.CheckString(L, 3);
				float scale2 = (float)LuaDLL.luaL_checknumber(L, 4);
				// The fifth Lua value is the only route to a bound rate other than 1.
				float boundRate = (float)LuaDLL.luaL_checknumber(L, 5);
				int value3 = entity3.AddScaleEffect(effectRes3, bindPointPath3, scale2, boundRate);
				LuaDLL.lua_pushinteger(L, value3);
				result = 1;
			}
			else
			{
				// Counts of 2 or fewer, or 6 and over, end here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.AddScaleEffect");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddEffect(IntPtr L)
	{
		int result;
		try
		{
			// Same count rule as AddPlayEffect, 3 or 4 values with scale -1 by default, but this
			// method hands back an Entity instead of an int.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				string effectRes = ToLua.CheckString(L, 2);
				string bindPointPath = ToLua.CheckString(L, 3);
				MUEngine.Entity obj = entity.AddEffect(effectRes, bindPointPath, -1f);
				// The returned Entity goes to Lua as wrapped userdata, so scripts can call the
				// same registered methods on it as on any other entity.
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else if (num == 4)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				string effectRes2 = ToLua.CheckString(L, 2);
				string bindPointPath2 = ToLua.CheckString(L, 3);
				float scale = (float)LuaDLL.luaL_checknumber(L, 4);
				MUEngine.Entity obj2 = entity2.AddEffect(effectRes2, bindPointPath2, scale);
				ToLua.PushObject(L, obj2);
				result = 1;
			}
			else
			{
				// Raised for every count other than 3 or 4.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.AddEffect");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DelEffect(IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount raises a Lua error unless exactly 2 values are on the stack, the
			// receiver and the name; fixed-arity callbacks use this in place of a gettop branch.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			string name = ToLua.CheckString(L, 2);
			entity.DelEffect(name);
			// DelEffect returns nothing, so 0 results go back and the Lua call evaluates to no
			// value.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DelEffectByID(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The double from Lua is truncated toward zero by the int cast, so 3.9 becomes 3 and
			// -1.5 becomes -1; an id read this way has to be a whole number to match exactly.
			int iD = (int)LuaDLL.luaL_checknumber(L, 2);
			entity.DelEffectByID(iD);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetShadowLevel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The shadow level is truncated to int the same way, so 2.5 gives level 2.
			int level = (int)LuaDLL.luaL_checknumber(L, 2);
			entity.SetShadowLevel(level);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetShadowLevel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The int the method returns is pushed as a Lua integer, making this callback the read
			// side of SetShadowLevel.
			int value = entity.GetShadowLevel();
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RefreshShadowLevel(IntPtr L)
	{
		int result;
		try
		{
			// Takes only the receiver; any extra argument makes CheckArgsCount fail.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			entity.RefreshShadowLevel();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The call after this goes through a cast to MUEngine.Implement.MUBaseComponent, so it
			// uses the Update that type exposes. It takes only the receiver and pushes nothing.
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			((MUEngine.Implement.MUBaseComponent)entity).Update();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetBindPoint(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			string path = ToLua.CheckString(L, 2);
			// The Transform comes back to Lua through ToLua.Push, which picks the wrapper from the
			// object it is given.
			Transform @object = entity.GetBindPoint(path);
			ToLua.Push(L, @object);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAniCullingType(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The enum value is read with CheckObject against the AnimationCullingType type, so
			// Lua has to pass the enum object tolua exposes, and a plain number or string raises
			// an argument error.
			AnimationCullingType type = (AnimationCullingType)ToLua.CheckObject(L, 2, typeof(AnimationCullingType));
			entity.SetAniCullingType(type);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Destroy(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The call after this goes through a cast to MUEngine.Implement.ObjectRes, so it uses
			// the Destroy that type exposes. Nothing is pushed, and the Lua userdata stays valid
			// as a handle after the call.
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			((MUEngine.Implement.ObjectRes)entity).Destroy();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetSpeed(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The speed is narrowed from double to float before it reaches the entity.
			float speed = (float)LuaDLL.luaL_checknumber(L, 2);
			entity.SetSpeed(speed);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Pause(IntPtr L)
	{
		int result;
		try
		{
			// Pause and Restart below each take only the receiver and return nothing to Lua.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			entity.Pause();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Restart(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			entity.Restart();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DeletePhysics(IntPtr L)
	{
		int result;
		try
		{
			// DeletePhysics takes no arguments beyond the receiver, and nothing comes back.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			entity.DeletePhysics();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ApplyForce(IntPtr L)
	{
		int result;
		try
		{
			// Three forms by count: 4 values pass gravity 2 and the last parameter 1.8; 5 values
			// take gravity from Lua and keep 1.8; 6 values take both from Lua. For example,
			// entity:ApplyForce(10, 0.5, dir) calls ApplyForce(10f, 0.5f, dir, 2f, 1.8f).
			int num = LuaDLL.lua_gettop(L);
			if (num == 4)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				float value = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				// ToVector3 converts the Lua vector value in slot 4 into a Unity Vector3; unlike
				// the Check calls, it does not raise an argument error when the slot holds some
				// other type.
				Vector3 vector = ToLua.ToVector3(L, 4);
				// 2 and 1.8 are the defaults used here whenever Lua leaves out the last two
				// values.
				entity.ApplyForce(value, duration, vector, 2f, 1.8f);
				result = 0;
			}
			else if (num == 5)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				float value2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				Vector3 vector2 = ToLua.ToVector3(L, 4);
				float gravity = (float)LuaDLL.luaL_checknumber(L, 5);
				entity2.ApplyForce(value2, duration2, vector2, gravity, 1.8f);
				result = 0;
			}
			else if (num == 6)
			{
				MUEngine.Entity entity3 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				float value3 = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration3 = (float)LuaDLL.luaL_checknumber(L, 3);
				Vector3 vector3 = ToLua.ToVector3(L, 4);
				float gravity2 = (float)LuaDLL.luaL_checknumber(L, 5);
				float maxVert = (float)LuaDLL.luaL_checknumber(L, 6);
				entity3.ApplyForce(value3, duration3, vector3, gravity2, maxVert);
				result = 0;
			}
			else
			{
				// Counts other than 4, 5 or 6 end here with a Lua error.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.ApplyForce");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ApplyExplosionForce(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Same default scheme as ApplyForce, shifted one slot because the position comes
			// second: 5 values give gravity 2 and last parameter 1.8, 6 values supply gravity, and
			// 7 supply both.
			if (num == 5)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				float explosionForce = (float)LuaDLL.luaL_checknumber(L, 2);
				// The explosion position is read from slot 3 with ToVector3 and is passed on as
				// given, with no check on its type.
				Vector3 explosionPosition = ToLua.ToVector3(L, 3);
				float radius = (float)LuaDLL.luaL_checknumber(L, 4);
				float duration = (float)LuaDLL.luaL_checknumber(L, 5);
				// The trailing 2 and 1.8 match the defaults ApplyForce uses for the same two
				// parameters.
				entity.ApplyExplosionForce(explosionForce, explosionPosition, radius, duration, 2f, 1.8f);
				result = 0;
			}
			else if (num == 6)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				float explosionForce2 = (float)LuaDLL.luaL_checknumber(L, 2);
				Vector3 explosionPosition2 = ToLua.ToVector3(L, 3);
				float radius2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 5);
				float gravity = (float)LuaDLL.luaL_checknumber(L, 6);
				entity2.ApplyExplosionForce(explosionForce2, explosionPosition2, radius2, duration2, gravity, 1.8f);
				result = 0;
			}
			else if (num == 7)
			{
				MUEngine.Entity entity3 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				float explosionForce3 = (float)LuaDLL.luaL_checknumber(L, 2);
				Vector3 explosionPosition3 = ToLua.ToVector3(L, 3);
				float radius3 = (float)LuaDLL.luaL_checknumber(L, 4);
				float duration3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float gravity2 = (float)LuaDLL.luaL_checknumber(L, 6);
				float maxVert = (float)LuaDLL.luaL_checknumber(L, 7);
				entity3.ApplyExplosionForce(explosionForce3, explosionPosition3, radius3, duration3, gravity2, maxVert);
				result = 0;
			}
			else
			{
				// Counts other than 5, 6 or 7 end here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.ApplyExplosionForce");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CalcPhysices(IntPtr L)
	{
		int result;
		try
		{
			// Takes only the receiver; the call runs on whatever physics state earlier ApplyForce,
			// ApplyExplosionForce or AddPhysicsForce calls left on the entity.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			entity.CalcPhysices();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddPhysicsForce(IntPtr L)
	{
		int result;
		try
		{
			// Four forms by count, from 7 to 10 values. The six leading arguments are always read;
			// the three trailing float parameters start as 0 and are filled from the left as more
			// values arrive. For example, 8 values pass (gravity, 0, 0), and 10 values pass
			// (gravity, x0, y0).
			int num = LuaDLL.lua_gettop(L);
			if (num == 7)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				Vector3 lineDir = ToLua.ToVector3(L, 2);
				float startSpeed = (float)LuaDLL.luaL_checknumber(L, 3);
				float endSpeed = (float)LuaDLL.luaL_checknumber(L, 4);
				float time = (float)LuaDLL.luaL_checknumber(L, 5);
				// The two type arguments are truncated to int, so 1.0 and 1.9 both select 1.
				int enType = (int)LuaDLL.luaL_checknumber(L, 6);
				int horType = (int)LuaDLL.luaL_checknumber(L, 7);
				// With 7 values, all three trailing float parameters are 0.
				entity.AddPhysicsForce(lineDir, startSpeed, endSpeed, time, enType, horType, 0f, 0f, 0f);
				result = 0;
			}
			else if (num == 8)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				Vector3 lineDir2 = ToLua.ToVector3(L, 2);
				float startSpeed2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float endSpeed2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float time2 = (float)LuaDLL.luaL_checknumber(L, 5);
				int enType2 = (int)LuaDLL.luaL_checknumber(L, 6);
				int horType2 = (int)LuaDLL.luaL_checknumber(L, 7);
				float gravity = (float)LuaDLL.luaL_checknumber(L, 8);
				entity2.AddPhysicsForce(lineDir2, startSpeed2, endSpeed2, time2, enType2, horType2, gravity, 0f, 0f);
				result = 0;
			}
			else if (num == 9)
			{
				MUEngine.Entity entity3 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				Vector3 lineDir3 = ToLua.ToVector3(L, 2);
				float startSpeed3 = (float)LuaDLL.luaL_checknumber(L, 3);
				float endSpeed3 = (float)LuaDLL.luaL_checknumber(L, 4);
				float time3 = (float)LuaDLL.luaL_checknumber(L, 5);
				int enType3 = (int)LuaDLL.luaL_checknumber(L, 6);
				int horType3 = (int)LuaDLL.luaL_checknumber(L, 7);
				float gravity2 = (float)LuaDLL.luaL_checknumber(L, 8);
				float maxVert = (float)LuaDLL.luaL_checknumber(L, 9);
				// With 9 values the ninth goes into the second-to-last parameter position and the
				// last stays 0.
				entity3.AddPhysicsForce(lineDir3, startSpeed3, endSpeed3, time3, enType3, horType3, gravity2, maxVert, 0f);
				result = 0;
			}
			else if (num == 10)
			{
				MUEngine.Entity entity4 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				Vector3 lineDir4 = ToLua.ToVector3(L, 2);
				float startSpeed4 = (float)LuaDLL.luaL_checknumber(L, 3);
				float endSpeed4 = (float)LuaDLL.luaL_checknumber(L, 4);
				float time4 = (float)LuaDLL.luaL_checknumber(L, 5);
				int enType4 = (int)LuaDLL.luaL_checknumber(L, 6);
				int horType4 = (int)LuaDLL.luaL_checknumber(L, 7);
				float gravity3 = (float)LuaDLL.luaL_checknumber(L, 8);
				float x0 = (float)LuaDLL.luaL_checknumber(L, 9);
				float y0 = (float)LuaDLL.luaL_checknumber(L, 10);
				// With 10 values, slots 9 and 10 fill the last two parameter positions in order.
				entity4.AddPhysicsForce(lineDir4, startSpeed4, endSpeed4, time4, enType4, horType4, gravity3, x0, y0);
				result = 0;
			}
			else
			{
				// Counts below 7 or above 10 end here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.AddPhysicsForce");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindBone(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			string trfName = ToLua.CheckString(L, 2);
			// The Transform the lookup returns is pushed back as the single result.
			Transform @object = entity.FindBone(trfName);
			ToLua.Push(L, @object);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetMaterialByIdx(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The index is truncated to int before use, so 1.7 selects index 1.
			int idx = (int)LuaDLL.luaL_checknumber(L, 2);
			entity.SetMaterialByIdx(idx);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReplaceShader(IntPtr L)
	{
		int result;
		try
		{
			// Two forms by count: 2 values pass null for the renderer array, and 3 values take the
			// array from Lua.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				// StackTraits<MaterialEffectInfo>.Check reads slot 2 and raises a Lua argument
				// error if it holds something else.
				MUEngine.MaterialEffectInfo info = StackTraits<MUEngine.MaterialEffectInfo>.Check(L, 2);
				entity.ReplaceShader(info, null);
				result = 0;
			}
			else if (num == 3)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				MUEngine.MaterialEffectInfo info2 = StackTraits<MUEngine.MaterialEffectInfo>.Check(L, 2);
				// CheckObjectArray converts a Lua table or array userdata in slot 3 into a
				// Renderer[]; the whole array is built before ReplaceShader runs.
				Renderer[] customRenderers = ToLua.CheckObjectArray<Renderer>(L, 3);
				entity2.ReplaceShader(info2, customRenderers);
				result = 0;
			}
			else
			{
				// Counts other than 2 or 3 end here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.ReplaceShader");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeMaterialFloat(IntPtr L)
	{
		int result;
		try
		{
			// Requires exactly 4 values: receiver, effect info, float property name and value.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			MUEngine.MaterialEffectInfo shaderInfo = StackTraits<MUEngine.MaterialEffectInfo>.Check(L, 2);
			string floatName = ToLua.CheckString(L, 3);
			// The value is narrowed from double to float before it reaches the material call.
			float value = (float)LuaDLL.luaL_checknumber(L, 4);
			entity.ChangeMaterialFloat(shaderInfo, floatName, value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReplaceOriginalShader(IntPtr L)
	{
		int result;
		try
		{
			// Takes the receiver plus one MaterialEffectInfo read the same way ReplaceShader reads
			// it.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			MUEngine.MaterialEffectInfo shaderInfo = StackTraits<MUEngine.MaterialEffectInfo>.Check(L, 2);
			entity.ReplaceOriginalShader(shaderInfo);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RecordOriginalShader(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// Takes only the receiver and pushes nothing.
			entity.RecordOriginalShader();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OriginalShader(IntPtr L)
	{
		int result;
		try
		{
			// Mirrors ReplaceShader: 1 value passes null renderers, and 2 values take a Renderer
			// array from Lua slot 2.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				entity.OriginalShader(null);
				result = 0;
			}
			else if (num == 2)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				Renderer[] customRenderers = ToLua.CheckObjectArray<Renderer>(L, 2);
				entity2.OriginalShader(customRenderers);
				result = 0;
			}
			else
			{
				// Counts other than 1 or 2 end here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.OriginalShader");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsOriginalShader(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			bool value = entity.IsOriginalShader();
			// The bool goes back as a Lua boolean, which Lua tests directly in if statements.
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CurShaderName(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			string value = entity.CurShaderName();
			// The string the method returns is pushed with lua_pushstring as the single result.
			LuaDLL.lua_pushstring(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetColor(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			string name = ToLua.CheckString(L, 2);
			// ToColor reads a Lua Color value from slot 3 without raising an argument error on a
			// mismatched type.
			Color color = ToLua.ToColor(L, 3);
			entity.SetColor(name, color);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetLayer(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The layer is truncated to int before it reaches the entity.
			int layer = (int)LuaDLL.luaL_checknumber(L, 2);
			entity.SetLayer(layer);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetEffectOrderInLayer(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The order value is truncated to int the same way.
			int orderInLayer = (int)LuaDLL.luaL_checknumber(L, 2);
			entity.SetEffectOrderInLayer(orderInLayer);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddAttach(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Four overloads share the count 3, so the types of slots 2 and 3 decide. CheckTypes
			// tests both slots starting at index 2, and the branches are tried in order,
			// Entity+Transform, Entity+string, string+Transform, string+string, with the first
			// match winning. The two Entity forms return nothing, while the two string forms
			// create and return a new entity.
			if (num == 3 && TypeChecker.CheckTypes<MUEngine.Entity, Transform>(L, 2))
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				// ToObject is used without a further check because the CheckTypes test on this
				// branch has already confirmed the slot types.
				MUEngine.Entity targetToAdd = (MUEngine.Entity)ToLua.ToObject(L, 2);
				Transform transform = (Transform)ToLua.ToObject(L, 3);
				entity.AddAttach(targetToAdd, transform);
				result = 0;
			}
			else if (num == 3 && TypeChecker.CheckTypes<MUEngine.Entity, string>(L, 2))
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				MUEngine.Entity targetToAdd2 = (MUEngine.Entity)ToLua.ToObject(L, 2);
				// ToString is enough here because the branch test already proved slot 3 is a
				// string.
				string bind = ToLua.ToString(L, 3);
				entity2.AddAttach(targetToAdd2, bind);
				result = 0;
			}
			else if (num == 3 && TypeChecker.CheckTypes<string, Transform>(L, 2))
			{
				MUEngine.Entity entity3 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				string resName = ToLua.ToString(L, 2);
				Transform bindTo = (Transform)ToLua.ToObject(L, 3);
				// With a resource name instead of an entity, AddAttach returns an Entity, and that
				// is pushed as the one result.
				MUEngine.Entity obj = entity3.AddAttach(resName, bindTo);
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes<string, string>(L, 2))
			{
				MUEngine.Entity entity4 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				string resName2 = ToLua.ToString(L, 2);
				string bind2 = ToLua.ToString(L, 3);
				// Same as the string+Transform form, but the bind point is given by name, and the
				// new entity is returned to Lua.
				MUEngine.Entity obj2 = entity4.AddAttach(resName2, bind2);
				ToLua.PushObject(L, obj2);
				result = 1;
			}
			else
			{
				// Reached when the count is not 3 or the slot types match none of the four pairs,
				// for example a number in slot 2.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.AddAttach");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveAttach(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// 2 values pass false for the defer flag; 3 values read it with luaL_checkboolean,
			// which raises an error for non-boolean input.
			if (num == 2)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				MUEngine.Entity target = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 2);
				// False is the default for bDefer when Lua leaves it out.
				entity.RemoveAttach(target, false);
				result = 0;
			}
			else if (num == 3)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				MUEngine.Entity target2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 2);
				bool bDefer = LuaDLL.luaL_checkboolean(L, 3);
				entity2.RemoveAttach(target2, bDefer);
				result = 0;
			}
			else
			{
				// Counts other than 2 or 3 end here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.RemoveAttach");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveAttachByID(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Same scheme as RemoveAttach, keyed by a numeric id truncated to int, with the defer
			// flag false unless a third value is given.
			if (num == 2)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				int id = (int)LuaDLL.luaL_checknumber(L, 2);
				entity.RemoveAttachByID(id, false);
				result = 0;
			}
			else if (num == 3)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				int id2 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool bDefer = LuaDLL.luaL_checkboolean(L, 3);
				entity2.RemoveAttachByID(id2, bDefer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.RemoveAttachByID");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAttchById(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			int iD = (int)LuaDLL.luaL_checknumber(L, 2);
			// The Entity found for the id is pushed back as the single result.
			MUEngine.Entity attchById = entity.GetAttchById(iD);
			ToLua.PushObject(L, attchById);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAttachesByIds(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// Both lists are read from Lua as C# List objects already wrapped by tolua; a plain
			// Lua table does not match these types and raises an error.
			System.Collections.Generic.List<int> ids = (System.Collections.Generic.List<int>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			System.Collections.Generic.List<MUEngine.Entity> attaches = (System.Collections.Generic.List<MUEngine.Entity>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<MUEngine.Entity>));
			entity.GetAttachesByIds(ids, attaches);
			// Nothing is pushed, so anything the call produces reaches Lua only through the list
			// objects the caller passed in.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAttchByName(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			string resName = ToLua.CheckString(L, 2);
			// The lookup result is pushed back as the one return value.
			MUEngine.Entity attchByName = entity.GetAttchByName(resName);
			ToLua.PushObject(L, attchByName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WalkAttaches(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// CheckDelegate turns the Lua function in slot 2 into an Action<Entity>, so Lua code
			// runs for each entity the walk passes to it.
			Action<MUEngine.Entity> act = (Action<MUEngine.Entity>)ToLua.CheckDelegate<Action<MUEngine.Entity>>(L, 2);
			entity.WalkAttaches(act);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetTransformVisible(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			string objName = ToLua.CheckString(L, 2);
			// luaL_checkboolean requires a Lua boolean in slot 3 and raises an argument error on
			// anything else.
			bool bVisible = LuaDLL.luaL_checkboolean(L, 3);
			entity.SetTransformVisible(objName, bVisible);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetRenderVisibleWithFlag(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The flag arrives as a number and is truncated to int before it reaches the entity.
			int flag = (int)LuaDLL.luaL_checknumber(L, 2);
			bool render = LuaDLL.luaL_checkboolean(L, 3);
			entity.SetRenderVisibleWithFlag(flag, render);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetEnableFlagForAnimator(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The flag value is truncated to int, as in SetRenderVisibleWithFlag.
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			entity.SetEnableFlagForAnimator(value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetEnableFlagForACT(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The render flag is truncated to int before the call.
			int renderFlag = (int)LuaDLL.luaL_checknumber(L, 2);
			entity.SetEnableFlagForACT(renderFlag);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LockRenderVisible(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// Unlike SetRenderVisibleWithFlag, this flag is a string, read with CheckString, and
			// the visibility is a boolean.
			string flag = ToLua.CheckString(L, 2);
			bool isRender = LuaDLL.luaL_checkboolean(L, 3);
			entity.LockRenderVisible(flag, isRender);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnlockRenderVisible(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// Takes the same string flag as LockRenderVisible, with no boolean.
			string flag = ToLua.CheckString(L, 2);
			entity.UnlockRenderVisible(flag);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetRenderVisibleMask(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The int mask is pushed as a Lua integer.
			int value = entity.GetRenderVisibleMask();
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddEntityParam(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// ToVarObject turns any Lua value, whether number, string, table or userdata, into a
			// C# object, so key and value carry no type check here.
			object paramKey = ToLua.ToVarObject(L, 2);
			object paramValue = ToLua.ToVarObject(L, 3);
			entity.AddEntityParam(paramKey, paramValue);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetBound(IntPtr L)
	{
		int result;
		try
		{
			// Requires exactly 5 values: receiver, width, height, depth and layer.
			ToLua.CheckArgsCount(L, 5);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			float width = (float)LuaDLL.luaL_checknumber(L, 2);
			float height = (float)LuaDLL.luaL_checknumber(L, 3);
			float depth = (float)LuaDLL.luaL_checknumber(L, 4);
			// The three sizes are narrowed to float, while the layer is truncated to int.
			int layer = (int)LuaDLL.luaL_checknumber(L, 5);
			entity.SetBound(width, height, depth, layer);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Raycast(IntPtr L)
	{
		int result;
		try
		{
			// Two forms: 2 values call the plain Raycast and return one boolean, while 3 values
			// call the overload with an out distance and return two results. The third Lua value
			// is never read; only its presence picks the second form.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				// ToRay converts the Lua Ray value in slot 2 into a Unity Ray.
				Ray ray = ToLua.ToRay(L, 2);
				bool value = entity.Raycast(ray);
				LuaDLL.lua_pushboolean(L, value);
				result = 1;
			}
			else if (num == 3)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				Ray ray2 = ToLua.ToRay(L, 2);
				// distance is filled by the out parameter, which the language requires the method
				// to assign before returning.
				float distance;
				bool value2 = entity2.Raycast(ray2, out distance);
				LuaDLL.lua_pushboolean(L, value2);
				LuaDLL.lua_pushnumber(L, (double)distance);
				// Two values go back, so Lua code writes local hit, dist = entity:Raycast(ray, 0)
				// to receive both.
				result = 2;
			}
			else
			{
				// Counts other than 2 or 3 end here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.Raycast");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Intersect(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// ToBounds converts the Lua Bounds value in slot 2 into a Unity Bounds struct.
			Bounds bound = ToLua.ToBounds(L, 2);
			bool value = entity.Intersect(bound);
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Contains(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Both forms take 2 values, so the type of slot 2 decides: a Bounds calls the Bounds
			// overload, and a Vector3 calls the point overload. Bounds is tested first.
			if (num == 2 && TypeChecker.CheckTypes<Bounds>(L, 2))
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				Bounds bounds = ToLua.ToBounds(L, 2);
				bool value = entity.Contains(bounds);
				LuaDLL.lua_pushboolean(L, value);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<Vector3>(L, 2))
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				Vector3 point = ToLua.ToVector3(L, 2);
				bool value2 = entity2.Contains(point);
				LuaDLL.lua_pushboolean(L, value2);
				result = 1;
			}
			else
			{
				// Reached when slot 2 is neither a Bounds nor a Vector3, or the count is not 2.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.Contains");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InBound(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// Reads a Bounds the same way Intersect does and returns one boolean.
			Bounds bounds = ToLua.ToBounds(L, 2);
			bool value = entity.InBound(bounds);
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowBoundLineRenderer(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The show flag has to be a Lua boolean, or luaL_checkboolean raises an error.
			bool isShow = LuaDLL.luaL_checkboolean(L, 2);
			entity.ShowBoundLineRenderer(isShow);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayDissolve(IntPtr L)
	{
		int result;
		try
		{
			// Takes only the receiver and returns nothing.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			entity.PlayDissolve();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeMaterialColor(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			string name = ToLua.CheckString(L, 2);
			// The value is narrowed to float before the call.
			float changeValue = (float)LuaDLL.luaL_checknumber(L, 3);
			entity.ChangeMaterialColor(name, changeValue);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddHeadUI(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// 5 values pass 0 for the last parameter, and 6 values take it from Lua. Slots 2 to 4
			// are read with CheckObject against the UI interface types and raise errors for any
			// other object.
			if (num == 5)
			{
				MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				MUEngine.IGameUIComponent item = (MUEngine.IGameUIComponent)ToLua.CheckObject<MUEngine.IGameUIComponent>(L, 2);
				MUEngine.IGameUIComponent bloodUI = (MUEngine.IGameUIComponent)ToLua.CheckObject<MUEngine.IGameUIComponent>(L, 3);
				MUEngine.IGamePanel gamePanel = (MUEngine.IGamePanel)ToLua.CheckObject<MUEngine.IGamePanel>(L, 4);
				float height = (float)LuaDLL.luaL_checknumber(L, 5);
				// 0 is the default spacing when Lua gives only the height.
				entity.AddHeadUI(item, bloodUI, gamePanel, height, 0f);
				result = 0;
			}
			else if (num == 6)
			{
				MUEngine.Entity entity2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
				MUEngine.IGameUIComponent item2 = (MUEngine.IGameUIComponent)ToLua.CheckObject<MUEngine.IGameUIComponent>(L, 2);
				MUEngine.IGameUIComponent bloodUI2 = (MUEngine.IGameUIComponent)ToLua.CheckObject<MUEngine.IGameUIComponent>(L, 3);
				MUEngine.IGamePanel gamePanel2 = (MUEngine.IGamePanel)ToLua.CheckObject<MUEngine.IGamePanel>(L, 4);
				float height2 = (float)LuaDLL.luaL_checknumber(L, 5);
				float fSpace = (float)LuaDLL.luaL_checknumber(L, 6);
				entity2.AddHeadUI(item2, bloodUI2, gamePanel2, height2, fSpace);
				result = 0;
			}
			else
			{
				// Counts other than 5 or 6 end here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.Entity.AddHeadUI");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddBloodUI(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The component is checked against the IGameUIComponent interface before the call.
			MUEngine.IGameUIComponent item = (MUEngine.IGameUIComponent)ToLua.CheckObject<MUEngine.IGameUIComponent>(L, 2);
			entity.AddBloodUI(item);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveHeadUI(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// Takes only the receiver and returns nothing.
			entity.RemoveHeadUI();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetChildControlAllHide(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// The boolean is required, and a number such as 1 raises an argument error instead of
			// counting as true.
			bool res = LuaDLL.luaL_checkboolean(L, 2);
			entity.SetChildControlAllHide(res);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetHeadUIVisible(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			bool value = LuaDLL.luaL_checkboolean(L, 2);
			entity.SetHeadUIVisible(value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddDamageUI(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			MUEngine.IGameUIComponent item = (MUEngine.IGameUIComponent)ToLua.CheckObject<MUEngine.IGameUIComponent>(L, 2);
			// Both UI arguments are checked against their interfaces before the call.
			MUEngine.IGamePanel gamePanel = (MUEngine.IGamePanel)ToLua.CheckObject<MUEngine.IGamePanel>(L, 3);
			entity.AddDamageUI(item, gamePanel);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetScale(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			// Each axis is read separately as a number, unlike the Scale property setter, which
			// takes a whole vector.
			float x = (float)LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaDLL.luaL_checknumber(L, 4);
			entity.SetScale(x, y, z);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckAndSetPosition(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			Vector3 position = ToLua.ToVector3(L, 2);
			// The position is passed by ref, so the method may change it before it is pushed back.
			bool value = entity.CheckAndSetPosition(ref position);
			LuaDLL.lua_pushboolean(L, value);
			ToLua.Push(L, position);
			// Two results go back, the boolean first and then the position as it stands after the
			// call, so Lua writes local ok, pos = entity:CheckAndSetPosition(p).
			result = 2;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Rotate(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.Entity entity = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 1);
			Vector3 axis = ToLua.ToVector3(L, 2);
			// The angle is narrowed to float, while the axis arrives as a Vector3.
			float angle = (float)LuaDLL.luaL_checknumber(L, 3);
			entity.Rotate(axis, angle);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsVirtual(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass it to the error handler together
		// with a message that names the property.
		object obj = null;
		int result;
		try
		{
			// ToObject does no type check, so a nil receiver leaves obj null and the cast
			// succeeds, but reading the property then throws and control goes to the catch.
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool isVirtual = entity.IsVirtual;
			LuaDLL.lua_pushboolean(L, isVirtual);
			result = 1;
		}
		catch (Exception e)
		{
			// The property-specific message, here naming IsVirtual, is what Lua reports when the
			// handler is given a null object; every getter and setter below has this same
			// structure.
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsVirtual on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AttacheBDName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			string attacheBDName = entity.AttacheBDName;
			LuaDLL.lua_pushstring(L, attacheBDName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index AttacheBDName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Weight(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			float weight = entity.Weight;
			// The float property is widened to double for lua_pushnumber, so Lua sees the same
			// value at double precision.
			LuaDLL.lua_pushnumber(L, (double)weight);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Weight on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ID(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			int iD = entity.ID;
			// ID has only this getter; Register passes null for its setter, so Lua cannot assign
			// it.
			LuaDLL.lua_pushinteger(L, iD);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ID on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ServerID(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			object serverID = entity.ServerID;
			// ServerID is typed object, so the generic Push picks the Lua representation from the
			// runtime value.
			ToLua.Push(L, serverID);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ServerID on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EntityType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			MUEngine.EntityType entityType = entity.EntityType;
			// The enum is pushed as tolua's enum object, which set_EntityType expects back in slot
			// 2.
			ToLua.Push(L, entityType);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EntityType on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MeshCollider(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			MeshCollider meshCollider = entity.MeshCollider;
			// PushSealed is used because MeshCollider is a sealed type, so the wrapper can be
			// chosen from the declared type.
			ToLua.PushSealed(L, meshCollider);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index MeshCollider on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GlobalVisible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// GlobalVisible is read-only from Lua, unlike Visible just below.
			bool globalVisible = entity.GlobalVisible;
			LuaDLL.lua_pushboolean(L, globalVisible);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index GlobalVisible on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Visible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool visible = entity.Visible;
			LuaDLL.lua_pushboolean(L, visible);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Visible on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CollisionRadius(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			float collisionRadius = entity.CollisionRadius;
			LuaDLL.lua_pushnumber(L, (double)collisionRadius);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index CollisionRadius on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IgnorePathFindingCollision(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool ignorePathFindingCollision = entity.IgnorePathFindingCollision;
			LuaDLL.lua_pushboolean(L, ignorePathFindingCollision);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index IgnorePathFindingCollision on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Layer(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			int layer = entity.Layer;
			LuaDLL.lua_pushinteger(L, layer);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Layer on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LifeOver(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool lifeOver = entity.LifeOver;
			LuaDLL.lua_pushboolean(L, lifeOver);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index LifeOver on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EnablePhysics(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool enablePhysics = entity.EnablePhysics;
			LuaDLL.lua_pushboolean(L, enablePhysics);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EnablePhysics on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EnableCollid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool enableCollid = entity.EnableCollid;
			LuaDLL.lua_pushboolean(L, enableCollid);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EnableCollid on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsHero(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool isHero = entity.IsHero;
			LuaDLL.lua_pushboolean(L, isHero);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsHero on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsHeroChild(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool isHeroChild = entity.IsHeroChild;
			LuaDLL.lua_pushboolean(L, isHeroChild);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsHeroChild on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			string resName = entity.ResName;
			LuaDLL.lua_pushstring(L, resName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ResName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EffectMoveToCallback(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			Action effectMoveToCallback = entity.EffectMoveToCallback;
			// The Action is pushed as a delegate object, and set_EffectMoveToCallback accepts a
			// Lua function in return.
			ToLua.Push(L, effectMoveToCallback);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EffectMoveToCallback on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnLoadResource(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			Action onLoadResource = entity.OnLoadResource;
			ToLua.Push(L, onLoadResource);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnLoadResource on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DestroyTime(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// DestroyTime has no setter registered, so Lua can only read it.
			float destroyTime = entity.DestroyTime;
			LuaDLL.lua_pushnumber(L, (double)destroyTime);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index DestroyTime on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LogicVisible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool logicVisible = entity.LogicVisible;
			LuaDLL.lua_pushboolean(L, logicVisible);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index LogicVisible on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RenderVisible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool renderVisible = entity.RenderVisible;
			LuaDLL.lua_pushboolean(L, renderVisible);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index RenderVisible on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResultRenderVisible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// ResultRenderVisible is read-only from Lua, while LogicVisible and RenderVisible both
			// have setters.
			bool resultRenderVisible = entity.ResultRenderVisible;
			LuaDLL.lua_pushboolean(L, resultRenderVisible);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ResultRenderVisible on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Bound(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			Bounds bound = entity.Bound;
			// Bounds is a struct, so Lua receives its value at the time of the read.
			ToLua.Push(L, bound);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Bound on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BoundInScene(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			Bounds boundInScene = entity.BoundInScene;
			// BoundInScene is read-only, and Bound has a setter.
			ToLua.Push(L, boundInScene);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index BoundInScene on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Angle(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			float angle = entity.Angle;
			LuaDLL.lua_pushnumber(L, (double)angle);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Angle on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Orientation(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			Vector3 orientation = entity.Orientation;
			ToLua.Push(L, orientation);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Orientation on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Rotation(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			Quaternion rotation = entity.Rotation;
			// A Quaternion is pushed, and set_Rotation reads it back with ToQuaternion.
			ToLua.Push(L, rotation);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Rotation on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Scale(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			Vector3 scale = entity.Scale;
			ToLua.Push(L, scale);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Scale on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Position(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			Vector3 position = entity.Position;
			ToLua.Push(L, position);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Position on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Parent(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			Transform parent = entity.Parent;
			// The parent Transform is pushed through the generic Push.
			ToLua.Push(L, parent);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Parent on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsVirtual(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// Setters take the receiver in slot 1 and the new value in slot 2; the new value here
			// has to be a boolean.
			bool isVirtual = LuaDLL.luaL_checkboolean(L, 2);
			entity.IsVirtual = isVirtual;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsVirtual on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AttacheBDName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// CheckString raises a Lua error for non-string values, including nil.
			string attacheBDName = ToLua.CheckString(L, 2);
			entity.AttacheBDName = attacheBDName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index AttacheBDName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Weight(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			float weight = (float)LuaDLL.luaL_checknumber(L, 2);
			entity.Weight = weight;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Weight on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ServerID(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// ToVarObject accepts any Lua value, so ServerID can be set to a number, string or
			// table without a type error.
			object serverID = ToLua.ToVarObject(L, 2);
			entity.ServerID = serverID;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ServerID on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EntityType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// The value has to be the tolua enum object for EntityType; a bare number raises an
			// argument error.
			MUEngine.EntityType entityType = (MUEngine.EntityType)ToLua.CheckObject(L, 2, typeof(MUEngine.EntityType));
			entity.EntityType = entityType;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EntityType on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Visible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool visible = LuaDLL.luaL_checkboolean(L, 2);
			entity.Visible = visible;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Visible on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CollisionRadius(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			float collisionRadius = (float)LuaDLL.luaL_checknumber(L, 2);
			entity.CollisionRadius = collisionRadius;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index CollisionRadius on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IgnorePathFindingCollision(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool ignorePathFindingCollision = LuaDLL.luaL_checkboolean(L, 2);
			entity.IgnorePathFindingCollision = ignorePathFindingCollision;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index IgnorePathFindingCollision on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Layer(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			int layer = (int)LuaDLL.luaL_checknumber(L, 2);
			entity.Layer = layer;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Layer on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_LifeOver(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool lifeOver = LuaDLL.luaL_checkboolean(L, 2);
			entity.LifeOver = lifeOver;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index LifeOver on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EnablePhysics(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool enablePhysics = LuaDLL.luaL_checkboolean(L, 2);
			entity.EnablePhysics = enablePhysics;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EnablePhysics on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EnableCollid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool enableCollid = LuaDLL.luaL_checkboolean(L, 2);
			entity.EnableCollid = enableCollid;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EnableCollid on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsHeroChild(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool isHeroChild = LuaDLL.luaL_checkboolean(L, 2);
			entity.IsHeroChild = isHeroChild;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsHeroChild on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ResName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			string resName = ToLua.CheckString(L, 2);
			entity.ResName = resName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ResName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EffectMoveToCallback(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// CheckDelegate turns the Lua function in slot 2 into an Action before it is stored on
			// the entity.
			Action effectMoveToCallback = (Action)ToLua.CheckDelegate<Action>(L, 2);
			entity.EffectMoveToCallback = effectMoveToCallback;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index EffectMoveToCallback on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnLoadResource(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// OnLoadResource is set the same way, from a Lua function turned into an Action.
			Action onLoadResource = (Action)ToLua.CheckDelegate<Action>(L, 2);
			entity.OnLoadResource = onLoadResource;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnLoadResource on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_LogicVisible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool logicVisible = LuaDLL.luaL_checkboolean(L, 2);
			entity.LogicVisible = logicVisible;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index LogicVisible on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_RenderVisible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			bool renderVisible = LuaDLL.luaL_checkboolean(L, 2);
			entity.RenderVisible = renderVisible;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index RenderVisible on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Bound(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// ToBounds reads a Lua Bounds value without an argument type check.
			Bounds bound = ToLua.ToBounds(L, 2);
			entity.Bound = bound;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Bound on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Angle(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			float angle = (float)LuaDLL.luaL_checknumber(L, 2);
			entity.Angle = angle;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Angle on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Orientation(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			Vector3 orientation = ToLua.ToVector3(L, 2);
			entity.Orientation = orientation;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Orientation on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Rotation(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// ToQuaternion converts the Lua quaternion in slot 2 into a Unity Quaternion.
			Quaternion rotation = ToLua.ToQuaternion(L, 2);
			entity.Rotation = rotation;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Rotation on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Scale(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// The scale arrives as one Vector3, unlike SetScale, which takes three numbers.
			Vector3 scale = ToLua.ToVector3(L, 2);
			entity.Scale = scale;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Scale on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Position(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// The position is assigned directly, without the check-and-adjust step that
			// CheckAndSetPosition performs.
			Vector3 position = ToLua.ToVector3(L, 2);
			entity.Position = position;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Position on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Parent(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.Entity entity = (MUEngine.Entity)obj;
			// CheckObject<Transform> raises a Lua error if slot 2 is not a Transform.
			Transform parent = (Transform)ToLua.CheckObject<Transform>(L, 2);
			entity.Parent = parent;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Parent on a nil value");
		}
		return result;
	}

	public static void Register(LuaState L)
	{
		// BeginClass registers Entity with GameObjectRes as its base, so Lua lookups that find no
		// member here fall through to the base class's registered members; every RegFunction and
		// RegVar call has to come between this line and EndClass.
		L.BeginClass(typeof(MUEngine.Entity), typeof(MUEngine.Implement.GameObjectRes), null);
		L.RegFunction("AddPlayEffect", new LuaCSFunction(MUEngine_EntityWrap.AddPlayEffect));
		L.RegFunction("AddScaleEffect", new LuaCSFunction(MUEngine_EntityWrap.AddScaleEffect));
		L.RegFunction("AddEffect", new LuaCSFunction(MUEngine_EntityWrap.AddEffect));
		L.RegFunction("DelEffect", new LuaCSFunction(MUEngine_EntityWrap.DelEffect));
		L.RegFunction("DelEffectByID", new LuaCSFunction(MUEngine_EntityWrap.DelEffectByID));
		L.RegFunction("SetShadowLevel", new LuaCSFunction(MUEngine_EntityWrap.SetShadowLevel));
		L.RegFunction("GetShadowLevel", new LuaCSFunction(MUEngine_EntityWrap.GetShadowLevel));
		L.RegFunction("RefreshShadowLevel", new LuaCSFunction(MUEngine_EntityWrap.RefreshShadowLevel));
		L.RegFunction("Update", new LuaCSFunction(MUEngine_EntityWrap.Update));
		L.RegFunction("GetBindPoint", new LuaCSFunction(MUEngine_EntityWrap.GetBindPoint));
		L.RegFunction("SetAniCullingType", new LuaCSFunction(MUEngine_EntityWrap.SetAniCullingType));
		L.RegFunction("Destroy", new LuaCSFunction(MUEngine_EntityWrap.Destroy));
		L.RegFunction("SetSpeed", new LuaCSFunction(MUEngine_EntityWrap.SetSpeed));
		L.RegFunction("Pause", new LuaCSFunction(MUEngine_EntityWrap.Pause));
		L.RegFunction("Restart", new LuaCSFunction(MUEngine_EntityWrap.Restart));
		L.RegFunction("DeletePhysics", new LuaCSFunction(MUEngine_EntityWrap.DeletePhysics));
		L.RegFunction("ApplyForce", new LuaCSFunction(MUEngine_EntityWrap.ApplyForce));
		L.RegFunction("ApplyExplosionForce", new LuaCSFunction(MUEngine_EntityWrap.ApplyExplosionForce));
		L.RegFunction("CalcPhysices", new LuaCSFunction(MUEngine_EntityWrap.CalcPhysices));
		L.RegFunction("AddPhysicsForce", new LuaCSFunction(MUEngine_EntityWrap.AddPhysicsForce));
		L.RegFunction("FindBone", new LuaCSFunction(MUEngine_EntityWrap.FindBone));
		L.RegFunction("SetMaterialByIdx", new LuaCSFunction(MUEngine_EntityWrap.SetMaterialByIdx));
		L.RegFunction("ReplaceShader", new LuaCSFunction(MUEngine_EntityWrap.ReplaceShader));
		L.RegFunction("ChangeMaterialFloat", new LuaCSFunction(MUEngine_EntityWrap.ChangeMaterialFloat));
		L.RegFunction("ReplaceOriginalShader", new LuaCSFunction(MUEngine_EntityWrap.ReplaceOriginalShader));
		L.RegFunction("RecordOriginalShader", new LuaCSFunction(MUEngine_EntityWrap.RecordOriginalShader));
		L.RegFunction("OriginalShader", new LuaCSFunction(MUEngine_EntityWrap.OriginalShader));
		L.RegFunction("IsOriginalShader", new LuaCSFunction(MUEngine_EntityWrap.IsOriginalShader));
		L.RegFunction("CurShaderName", new LuaCSFunction(MUEngine_EntityWrap.CurShaderName));
		L.RegFunction("SetColor", new LuaCSFunction(MUEngine_EntityWrap.SetColor));
		L.RegFunction("SetLayer", new LuaCSFunction(MUEngine_EntityWrap.SetLayer));
		L.RegFunction("SetEffectOrderInLayer", new LuaCSFunction(MUEngine_EntityWrap.SetEffectOrderInLayer));
		L.RegFunction("AddAttach", new LuaCSFunction(MUEngine_EntityWrap.AddAttach));
		L.RegFunction("RemoveAttach", new LuaCSFunction(MUEngine_EntityWrap.RemoveAttach));
		L.RegFunction("RemoveAttachByID", new LuaCSFunction(MUEngine_EntityWrap.RemoveAttachByID));
		L.RegFunction("GetAttchById", new LuaCSFunction(MUEngine_EntityWrap.GetAttchById));
		L.RegFunction("GetAttachesByIds", new LuaCSFunction(MUEngine_EntityWrap.GetAttachesByIds));
		L.RegFunction("GetAttchByName", new LuaCSFunction(MUEngine_EntityWrap.GetAttchByName));
		L.RegFunction("WalkAttaches", new LuaCSFunction(MUEngine_EntityWrap.WalkAttaches));
		L.RegFunction("SetTransformVisible", new LuaCSFunction(MUEngine_EntityWrap.SetTransformVisible));
		L.RegFunction("SetRenderVisibleWithFlag", new LuaCSFunction(MUEngine_EntityWrap.SetRenderVisibleWithFlag));
		L.RegFunction("SetEnableFlagForAnimator", new LuaCSFunction(MUEngine_EntityWrap.SetEnableFlagForAnimator));
		L.RegFunction("SetEnableFlagForACT", new LuaCSFunction(MUEngine_EntityWrap.SetEnableFlagForACT));
		L.RegFunction("LockRenderVisible", new LuaCSFunction(MUEngine_EntityWrap.LockRenderVisible));
		L.RegFunction("UnlockRenderVisible", new LuaCSFunction(MUEngine_EntityWrap.UnlockRenderVisible));
		L.RegFunction("GetRenderVisibleMask", new LuaCSFunction(MUEngine_EntityWrap.GetRenderVisibleMask));
		L.RegFunction("AddEntityParam", new LuaCSFunction(MUEngine_EntityWrap.AddEntityParam));
		L.RegFunction("SetBound", new LuaCSFunction(MUEngine_EntityWrap.SetBound));
		L.RegFunction("Raycast", new LuaCSFunction(MUEngine_EntityWrap.Raycast));
		L.RegFunction("Intersect", new LuaCSFunction(MUEngine_EntityWrap.Intersect));
		L.RegFunction("Contains", new LuaCSFunction(MUEngine_EntityWrap.Contains));
		L.RegFunction("InBound", new LuaCSFunction(MUEngine_EntityWrap.InBound));
		L.RegFunction("ShowBoundLineRenderer", new LuaCSFunction(MUEngine_EntityWrap.ShowBoundLineRenderer));
		L.RegFunction("PlayDissolve", new LuaCSFunction(MUEngine_EntityWrap.PlayDissolve));
		L.RegFunction("ChangeMaterialColor", new LuaCSFunction(MUEngine_EntityWrap.ChangeMaterialColor));
		L.RegFunction("AddHeadUI", new LuaCSFunction(MUEngine_EntityWrap.AddHeadUI));
		L.RegFunction("AddBloodUI", new LuaCSFunction(MUEngine_EntityWrap.AddBloodUI));
		L.RegFunction("RemoveHeadUI", new LuaCSFunction(MUEngine_EntityWrap.RemoveHeadUI));
		L.RegFunction("SetChildControlAllHide", new LuaCSFunction(MUEngine_EntityWrap.SetChildControlAllHide));
		L.RegFunction("SetHeadUIVisible", new LuaCSFunction(MUEngine_EntityWrap.SetHeadUIVisible));
		L.RegFunction("AddDamageUI", new LuaCSFunction(MUEngine_EntityWrap.AddDamageUI));
		L.RegFunction("SetScale", new LuaCSFunction(MUEngine_EntityWrap.SetScale));
		L.RegFunction("CheckAndSetPosition", new LuaCSFunction(MUEngine_EntityWrap.CheckAndSetPosition));
		L.RegFunction("Rotate", new LuaCSFunction(MUEngine_EntityWrap.Rotate));
		// The constructor callback is exposed under the name New, so Lua creates entities with
		// Entity.New(...).
		L.RegFunction("New", new LuaCSFunction(MUEngine_EntityWrap._CreateMUEngine_Entity));
		// __tostring makes tostring(entity) in Lua use tolua's shared formatting callback.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar takes a getter and a setter for each property; the name given is what Lua scripts
		// use as the field name.
		L.RegVar("IsVirtual", new LuaCSFunction(MUEngine_EntityWrap.get_IsVirtual), new LuaCSFunction(MUEngine_EntityWrap.set_IsVirtual));
		L.RegVar("AttacheBDName", new LuaCSFunction(MUEngine_EntityWrap.get_AttacheBDName), new LuaCSFunction(MUEngine_EntityWrap.set_AttacheBDName));
		L.RegVar("Weight", new LuaCSFunction(MUEngine_EntityWrap.get_Weight), new LuaCSFunction(MUEngine_EntityWrap.set_Weight));
		// A null setter makes the property read-only from Lua, and the same holds for
		// MeshCollider, GlobalVisible, IsHero, DestroyTime, ResultRenderVisible and BoundInScene.
		L.RegVar("ID", new LuaCSFunction(MUEngine_EntityWrap.get_ID), null);
		L.RegVar("ServerID", new LuaCSFunction(MUEngine_EntityWrap.get_ServerID), new LuaCSFunction(MUEngine_EntityWrap.set_ServerID));
		L.RegVar("EntityType", new LuaCSFunction(MUEngine_EntityWrap.get_EntityType), new LuaCSFunction(MUEngine_EntityWrap.set_EntityType));
		L.RegVar("MeshCollider", new LuaCSFunction(MUEngine_EntityWrap.get_MeshCollider), null);
		L.RegVar("GlobalVisible", new LuaCSFunction(MUEngine_EntityWrap.get_GlobalVisible), null);
		L.RegVar("Visible", new LuaCSFunction(MUEngine_EntityWrap.get_Visible), new LuaCSFunction(MUEngine_EntityWrap.set_Visible));
		L.RegVar("CollisionRadius", new LuaCSFunction(MUEngine_EntityWrap.get_CollisionRadius), new LuaCSFunction(MUEngine_EntityWrap.set_CollisionRadius));
		L.RegVar("IgnorePathFindingCollision", new LuaCSFunction(MUEngine_EntityWrap.get_IgnorePathFindingCollision), new LuaCSFunction(MUEngine_EntityWrap.set_IgnorePathFindingCollision));
		L.RegVar("Layer", new LuaCSFunction(MUEngine_EntityWrap.get_Layer), new LuaCSFunction(MUEngine_EntityWrap.set_Layer));
		L.RegVar("LifeOver", new LuaCSFunction(MUEngine_EntityWrap.get_LifeOver), new LuaCSFunction(MUEngine_EntityWrap.set_LifeOver));
		L.RegVar("EnablePhysics", new LuaCSFunction(MUEngine_EntityWrap.get_EnablePhysics), new LuaCSFunction(MUEngine_EntityWrap.set_EnablePhysics));
		L.RegVar("EnableCollid", new LuaCSFunction(MUEngine_EntityWrap.get_EnableCollid), new LuaCSFunction(MUEngine_EntityWrap.set_EnableCollid));
		L.RegVar("IsHero", new LuaCSFunction(MUEngine_EntityWrap.get_IsHero), null);
		L.RegVar("IsHeroChild", new LuaCSFunction(MUEngine_EntityWrap.get_IsHeroChild), new LuaCSFunction(MUEngine_EntityWrap.set_IsHeroChild));
		L.RegVar("ResName", new LuaCSFunction(MUEngine_EntityWrap.get_ResName), new LuaCSFunction(MUEngine_EntityWrap.set_ResName));
		L.RegVar("EffectMoveToCallback", new LuaCSFunction(MUEngine_EntityWrap.get_EffectMoveToCallback), new LuaCSFunction(MUEngine_EntityWrap.set_EffectMoveToCallback));
		L.RegVar("OnLoadResource", new LuaCSFunction(MUEngine_EntityWrap.get_OnLoadResource), new LuaCSFunction(MUEngine_EntityWrap.set_OnLoadResource));
		L.RegVar("DestroyTime", new LuaCSFunction(MUEngine_EntityWrap.get_DestroyTime), null);
		L.RegVar("LogicVisible", new LuaCSFunction(MUEngine_EntityWrap.get_LogicVisible), new LuaCSFunction(MUEngine_EntityWrap.set_LogicVisible));
		L.RegVar("RenderVisible", new LuaCSFunction(MUEngine_EntityWrap.get_RenderVisible), new LuaCSFunction(MUEngine_EntityWrap.set_RenderVisible));
		L.RegVar("ResultRenderVisible", new LuaCSFunction(MUEngine_EntityWrap.get_ResultRenderVisible), null);
		L.RegVar("Bound", new LuaCSFunction(MUEngine_EntityWrap.get_Bound), new LuaCSFunction(MUEngine_EntityWrap.set_Bound));
		L.RegVar("BoundInScene", new LuaCSFunction(MUEngine_EntityWrap.get_BoundInScene), null);
		L.RegVar("Angle", new LuaCSFunction(MUEngine_EntityWrap.get_Angle), new LuaCSFunction(MUEngine_EntityWrap.set_Angle));
		L.RegVar("Orientation", new LuaCSFunction(MUEngine_EntityWrap.get_Orientation), new LuaCSFunction(MUEngine_EntityWrap.set_Orientation));
		L.RegVar("Rotation", new LuaCSFunction(MUEngine_EntityWrap.get_Rotation), new LuaCSFunction(MUEngine_EntityWrap.set_Rotation));
		L.RegVar("Scale", new LuaCSFunction(MUEngine_EntityWrap.get_Scale), new LuaCSFunction(MUEngine_EntityWrap.set_Scale));
		L.RegVar("Position", new LuaCSFunction(MUEngine_EntityWrap.get_Position), new LuaCSFunction(MUEngine_EntityWrap.set_Position));
		L.RegVar("Parent", new LuaCSFunction(MUEngine_EntityWrap.get_Parent), new LuaCSFunction(MUEngine_EntityWrap.set_Parent));
		// EndClass closes the registration opened by BeginClass, and the class is complete in Lua
		// only after it runs.
		L.EndClass();
	}
}
