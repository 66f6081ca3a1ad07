/*
 * Exposes properties of an MUActorEntity to Lua scripts as static callbacks, with one reader or
 * writer function per member. Each function takes the entity from Lua stack slot 1 and casts it. A
 * reader then pushes the member's current value and returns 1, the number of Lua results. A writer
 * instead reads the new value from slot 2, assigns it and returns 0. Any exception, including a
 * nil or wrongly typed receiver, is turned into a Lua error through toluaL_exception, and the
 * functions keep no state of their own beyond the entity they are given.
 */
using System;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;
using MUEngine;

public partial class MUEngine_MUActorEntityWrap
{
	/// <summary>
	/// The attribute lets this static method be handed to native Lua code as a callback under Mono
	/// ahead-of-time compilation, where a plain managed method could not be called back from native
	/// code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnimationSpeed(IntPtr L)
	{
		// o is declared outside the try so that the catch can pass it on; if fetching the receiver
		// failed or slot 1 held nil, o is still null when the catch runs.
		object o = null;

		try
		{
			// Slot 1 holds the entity being read; ToObject only fetches it, and the cast on the
			// next line raises InvalidCastException when slot 1 holds some other type.
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// When slot 1 was nil, obj is null and this property read throws
			// NullReferenceException, which reaches the catch with o still null.
			float ret = obj.AnimationSpeed;
			// The float is widened to the double that Lua numbers use, so 1.5f arrives in Lua as
			// exactly 1.5.
			LuaDLL.lua_pushnumber(L, ret);
			// Returning 1 tells Lua that the single value just pushed is the result of the read.
			return 1;
		}
		catch (Exception e)
		{
			// toluaL_exception raises a Lua error in place of the C# exception, and its return
			// value is handed straight back to Lua; the message names the member and the nil case
			// so a script error points at the failing access.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AnimationSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnAniEvent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			System.Action<string> ret = obj.OnAniEvent;
			// Delegates are pushed with ToLua.Push rather than a number or boolean push, so Lua
			// receives the delegate as an object it can hold or call.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnAniEvent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsReceiveShadow(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			bool ret = obj.IsReceiveShadow;
			// lua_pushboolean gives Lua a real true or false rather than 1 or 0, so Lua tests such
			// as "if entity.IsReceiveShadow" behave as expected.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsReceiveShadow on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ClientDetour(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// This reader pairs with set_ClientDetour further down; both fetch and check the
			// receiver the same way.
			bool ret = obj.ClientDetour;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ClientDetour on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnUserMoveCurve(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// The delegate's signature carries a list of Vector3 and two single Vector3 values, so
			// Lua code calling what it receives must supply arguments of those types.
			System.Action<List<Vector3>,Vector3,Vector3> ret = obj.OnUserMoveCurve;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserMoveCurve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnUserStopCurve(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			System.Action<Vector3> ret = obj.OnUserStopCurve;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserStopCurve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnCloseToGround(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// OnCloseToGround is read as an Action taking one float.
			System.Action<float> ret = obj.OnCloseToGround;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnCloseToGround on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnUserMoveTo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			System.Action<Vector3,Vector3> ret = obj.OnUserMoveTo;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserMoveTo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnUserStopMove(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// Action with no parameters; calling it from Lua needs no arguments.
			System.Action ret = obj.OnUserStopMove;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserStopMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnUserBeginMove(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			System.Action ret = obj.OnUserBeginMove;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserBeginMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnUserJumpTo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			System.Action<Vector3,Vector3> ret = obj.OnUserJumpTo;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserJumpTo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnCollision(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// The delegate takes an Entity, so any Lua caller must pass an entity object as the
			// single argument.
			System.Action<Entity> ret = obj.OnCollision;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnCollision on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CSMountEntity(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			Entity ret = obj.CSMountEntity;
			// Entity values go through PushObject, the general object push, instead of the
			// delegate overload of Push used by the readers above.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CSMountEntity on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SelectTop(IntPtr L)
	{
		object o = null;

		try
		{
			// Writers take the entity from slot 1 and the value to assign from slot 2.
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// luaL_checkboolean rejects anything that is not a Lua boolean, so passing nil or 0
			// raises an error instead of being read as false.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SelectTop = arg0;
			// Returning 0 means the writer leaves no results for Lua.
			return 0;
		}
		catch (Exception e)
		{
			// Writers share the readers' error path, so a nil receiver on assignment reports the
			// same kind of message as a nil receiver on a read.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SelectTop on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnLoadedAllElements(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// CheckDelegate turns the Lua value in slot 2 into a System.Action and raises an error
			// when it cannot be made into that delegate type.
			System.Action arg0 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 2);
			// Plain assignment replaces whatever delegate was held before instead of adding to it.
			obj.OnLoadedAllElements = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnLoadedAllElements on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MoveSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// luaL_checknumber yields a double and the cast narrows it: 0.1 becomes the nearest
			// float, 0.100000001, and a number beyond float range becomes infinity.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.MoveSpeed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MoveSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MoveSpeedPercent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// The number is stored as passed, with no scaling or range check in this wrapper.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.MoveSpeedPercent = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MoveSpeedPercent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CombatStateMove(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.CombatStateMove = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CombatStateMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PlaceType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// CheckObject checks slot 2 against the Place_Type type, and the cast then unboxes the
			// enum value; a mismatched value raises a Lua error instead of being assigned.
			Place_Type arg0 = (Place_Type)ToLua.CheckObject(L, 2, typeof(Place_Type));
			obj.PlaceType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlaceType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_NeedCheckPositionWhenPlaceChang(IntPtr L)
	{
		object o = null;

		try
		{
			// A receiver of the wrong type fails at the cast on the next line, before slot 2 is
			// read, so no partial assignment happens.
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.NeedCheckPositionWhenPlaceChang = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NeedCheckPositionWhenPlaceChang on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CheckHeightType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// Handled like PlaceType: slot 2 is checked against Check_Height_Type before the
			// unboxing cast.
			Check_Height_Type arg0 = (Check_Height_Type)ToLua.CheckObject(L, 2, typeof(Check_Height_Type));
			obj.CheckHeightType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CheckHeightType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HeightOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// HeightOffset and ConstHeightOffset have separate writers; setting one here leaves
			// the other untouched.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.HeightOffset = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HeightOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ConstHeightOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// Narrowed to float like HeightOffset; whole numbers such as 2 convert exactly.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.ConstHeightOffset = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ConstHeightOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RotateUpVector(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.RotateUpVector = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RotateUpVector on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RotateSmooth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.RotateSmooth = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RotateSmooth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RotationSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// A whole value such as 720 converts exactly, since float represents every integer up
			// to 2^24 without loss.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.RotationSpeed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RotationSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsRotationSpeedUniform(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsRotationSpeedUniform = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsRotationSpeedUniform on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IgnoreMoveAnimation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IgnoreMoveAnimation = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IgnoreMoveAnimation on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AnimationSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// Pairs with get_AnimationSpeed at the top of the class: 0.1 written from Lua is
			// stored as a float and reads back as 0.10000000149011612 once it is widened to double
			// again.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.AnimationSpeed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AnimationSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnAniEvent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// The Lua value in slot 2 becomes an Action<string>; only a value that CheckDelegate
			// can turn into that type is accepted.
			System.Action<string> arg0 = (System.Action<string>)ToLua.CheckDelegate<System.Action<string>>(L, 2);
			obj.OnAniEvent = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnAniEvent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ClientDetour(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.ClientDetour = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ClientDetour on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnUserMoveCurve(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// CheckDelegate builds an Action taking a List<Vector3> and two Vector3 values, so a
			// Lua function given here is called with arguments of those types.
			System.Action<List<Vector3>,Vector3,Vector3> arg0 = (System.Action<List<Vector3>,Vector3,Vector3>)ToLua.CheckDelegate<System.Action<List<Vector3>,Vector3,Vector3>>(L, 2);
			obj.OnUserMoveCurve = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserMoveCurve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnUserStopCurve(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// The stored Action<Vector3> replaces any earlier handler, just as the other delegate
			// writers do.
			System.Action<Vector3> arg0 = (System.Action<Vector3>)ToLua.CheckDelegate<System.Action<Vector3>>(L, 2);
			obj.OnUserStopCurve = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserStopCurve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnCloseToGround(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// The delegate receives a single float argument whenever the entity invokes it.
			System.Action<float> arg0 = (System.Action<float>)ToLua.CheckDelegate<System.Action<float>>(L, 2);
			obj.OnCloseToGround = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnCloseToGround on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnUserMoveTo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// Same two-Vector3 delegate type as OnUserJumpTo below; each property keeps its own
			// stored delegate.
			System.Action<Vector3,Vector3> arg0 = (System.Action<Vector3,Vector3>)ToLua.CheckDelegate<System.Action<Vector3,Vector3>>(L, 2);
			obj.OnUserMoveTo = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserMoveTo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnUserStopMove(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			System.Action arg0 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 2);
			obj.OnUserStopMove = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserStopMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnUserBeginMove(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// OnUserBeginMove and OnUserStopMove both take a parameterless Action, and each writer
			// overwrites only its own property.
			System.Action arg0 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 2);
			obj.OnUserBeginMove = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserBeginMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnUserJumpTo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// Matches the type returned by get_OnUserJumpTo, so a delegate read from one entity
			// can be assigned to another.
			System.Action<Vector3,Vector3> arg0 = (System.Action<Vector3,Vector3>)ToLua.CheckDelegate<System.Action<Vector3,Vector3>>(L, 2);
			obj.OnUserJumpTo = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnUserJumpTo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnCollision(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUActorEntity obj = (MUActorEntity)o;
			// The Lua value becomes an Action<Entity>, which is then called with an entity
			// argument.
			System.Action<Entity> arg0 = (System.Action<Entity>)ToLua.CheckDelegate<System.Action<Entity>>(L, 2);
			// As with the other delegate writers, this replaces the previous OnCollision value
			// rather than adding to it.
			obj.OnCollision = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnCollision on a nil value");
		}
	}
}
