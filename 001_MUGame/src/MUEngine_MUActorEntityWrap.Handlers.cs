/*
 * Bridges Lua calls onto an MUActorEntity. Each handler takes the entity from stack slot 1, the
 * self of a colon call, reads the later slots as arguments, calls the entity, pushes any result
 * and returns how many values it pushed. Every handler wraps its work in try/catch and hands a C#
 * exception to toluaL_exception, so a failure surfaces as a Lua error and does not leave the
 * callback. Fixed-form methods check the exact argument count first, while overloaded ones branch
 * on lua_gettop. The property getters read the object without a type check and supply a message
 * for the nil case.
 */
using System;
using LuaInterface;

/// <summary>
/// The handlers Register names from PauseCurveMove to SetLurk, and the getters from SelectTop to
/// IgnoreMoveAnimation, in Register order. Each calls the MUActorEntity member of the same name;
/// a shorter argument count passes the member's own default, and overloads with the same count
/// are told apart by TypeChecker.CheckTypes.
/// </summary>
public partial class MUEngine_MUActorEntityWrap
{
	/// <summary>
	/// MonoPInvokeCallback lets native Lua call this static method on ahead-of-time platforms. The
	/// int it returns follows the Lua C API rule of counting the values pushed as results; here
	/// that count is zero.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PauseCurveMove(IntPtr L)
	{
		try
		{
			// Counts include the entity itself, so 1 means a call with no arguments, as in
			// actor:PauseCurveMove().
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error unless slot 1 holds an MUActorEntity, so calling with
			// a dot instead of a colon fails here.
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.PauseCurveMove();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResumeCurveMove(IntPtr L)
	{
		try
		{
			// Same shape as PauseCurveMove: only self on the stack and nothing pushed back.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.ResumeCurveMove();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RotateAngle(IntPtr L)
	{
		try
		{
			// Two values: self and the angle.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// luaL_checknumber raises a Lua error for a non-number. The cast then narrows the
			// double to a float, so precision beyond about seven significant digits is lost.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.RotateAngle(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveDir(IntPtr L)
	{
		try
		{
			// Self plus one number, read and narrowed the same way as in RotateAngle.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.MoveDir(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopMoveDir(IntPtr L)
	{
		try
		{
			// Takes no arguments and returns nothing.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.StopMoveDir();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnJumpEnd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// luaL_checkboolean accepts only a Lua boolean. Nil or a number raises an error; it
			// does not count as false.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.OnJumpEnd(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveStraight(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack, self included, so a count of 2
			// means one argument. For example, actor:MoveStraight(v, 3) has a count of 3 and
			// becomes MoveStraight(v, 3, false, false, null).
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				// With only a vector, the call passes -1 as the number, false for both flags and
				// no callback.
				obj.MoveStraight(arg0,-1.0f,false,false,null);
				return 0;
			}
			else if (count == 3)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.MoveStraight(arg0,arg1,false,false,null);
				return 0;
			}
			else if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				obj.MoveStraight(arg0,arg1,arg2,false,null);
				return 0;
			}
			else if (count == 5)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				obj.MoveStraight(arg0,arg1,arg2,arg3,null);
				return 0;
			}
			else if (count == 6)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				// CheckDelegate turns the Lua function in slot 6 into a System.Action that the
				// entity can invoke later.
				System.Action arg4 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 6);
				obj.MoveStraight(arg0,arg1,arg2,arg3,arg4);
				return 0;
			}
			else
			{
				// Any other count, such as a bare actor:MoveStraight() with a count of 1, or seven
				// values, lands here and raises a Lua error that names the method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.MoveStraight");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveStraightByTime(IntPtr L)
	{
		try
		{
			// Unlike MoveStraight, every argument is required here: five slots, holding self, a
			// vector, a number and two booleans.
			ToLua.CheckArgsCount(L, 5);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
			obj.MoveStraightByTime(arg0,arg1,arg2,arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveTo(IntPtr L)
	{
		try
		{
			// Branches are tried top to bottom. With three values, the Vector3-plus-callback form
			// is checked before the list form, and a second argument that fits neither falls
			// through to the error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				System.Collections.Generic.List<UnityEngine.Vector3> o = obj.MoveTo(arg0);
				// The list the entity returns comes back to Lua as one result.
				ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Vector3, System.Action>(L, 2))
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				System.Action arg1 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
				// This form also returns the entity's list, while the list-taking overload below
				// returns nothing.
				System.Collections.Generic.List<UnityEngine.Vector3> o = obj.MoveTo(arg0,arg1);
				ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Collections.Generic.List<UnityEngine.Vector3>, System.Action>(L, 2))
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				// CheckObject reads slot 2 as a C# List<Vector3> object, such as one returned by
				// an earlier MoveTo.
				System.Collections.Generic.List<UnityEngine.Vector3> arg0 = (System.Collections.Generic.List<UnityEngine.Vector3>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
				System.Action arg1 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
				obj.MoveTo(arg0,arg1);
				return 0;
			}
			else if (count == 4)
			{
				// Four values mean three separate numbers rather than a vector. This form takes no
				// callback and returns no value.
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.MoveTo(arg0,arg1,arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.MoveTo");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveClose(IntPtr L)
	{
		try
		{
			// Only three or four values are accepted, so a callback is always required. A missing
			// fourth value becomes 1.0: actor:MoveClose(v, cb) calls MoveClose(v, cb, 1.0).
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				System.Action arg1 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
				System.Collections.Generic.List<UnityEngine.Vector3> o = obj.MoveClose(arg0,arg1,1.0f);
				ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				System.Action arg1 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				// The number given in slot 4 replaces the 1.0 used by the three-value form. Both
				// forms push the returned list.
				System.Collections.Generic.List<UnityEngine.Vector3> o = obj.MoveClose(arg0,arg1,arg2);
				ToLua.PushSealed(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.MoveClose");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopMove(IntPtr L)
	{
		try
		{
			// Takes no arguments.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.StopMove();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveToScreenAndGetNear(IntPtr L)
	{
		try
		{
			// The callback is optional here: with three values null is passed. Both forms push the
			// entity's list as one result.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				System.Collections.Generic.List<UnityEngine.Vector3> o = obj.MoveToScreenAndGetNear(arg0,arg1,null);
				ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 4);
				System.Collections.Generic.List<UnityEngine.Vector3> o = obj.MoveToScreenAndGetNear(arg0,arg1,arg2);
				ToLua.PushSealed(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.MoveToScreenAndGetNear");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScreenToWorldPos(IntPtr L)
	{
		try
		{
			// Four values: self, two numbers and a vector.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			// The vector goes in by ref, so the entity may change it. Both the boolean and the
			// vector as it stands after the call are pushed, giving Lua two results, as in local
			// ok, pos = actor:ScreenToWorldPos(x, y, pos).
			bool o = obj.ScreenToWorldPos(arg0,arg1,ref arg2);
			LuaDLL.lua_pushboolean(L, o);
			ToLua.Push(L, arg2);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNearestPoint(IntPtr L)
	{
		try
		{
			// Three values: self and two vectors.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			// Same ref pattern as ScreenToWorldPos: the second vector's value after the call comes
			// back as the second result, behind the boolean.
			bool o = obj.GetNearestPoint(arg0,ref arg1);
			LuaDLL.lua_pushboolean(L, o);
			ToLua.Push(L, arg1);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FollowServerPos(IntPtr L)
	{
		try
		{
			// Seven values: self and six numbers, each narrowed to float in slot order.
			ToLua.CheckArgsCount(L, 7);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
			float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
			obj.FollowServerPos(arg0,arg1,arg2,arg3,arg4,arg5);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveToPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// CheckStructArray reads slot 2 as a Vector3 array. This form takes no callback, while
			// MoveToPathCallback below takes the same array plus a required one.
			UnityEngine.Vector3[] arg0 = ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
			obj.MoveToPath(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveToPathCallback(IntPtr L)
	{
		try
		{
			// Three values: self, the point array and the callback.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3[] arg0 = ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
			System.Action arg1 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
			obj.MoveToPathCallback(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CopyHumanPath(IntPtr L)
	{
		try
		{
			// Takes no arguments.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.CopyHumanPath();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AdjustActorRotation(IntPtr L)
	{
		try
		{
			// Takes no arguments.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.AdjustActorRotation();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveToCallBack(IntPtr L)
	{
		try
		{
			// Five values: self, three numbers and a required callback. Compare MoveTo, whose
			// four-value form takes the same three numbers without one.
			ToLua.CheckArgsCount(L, 5);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Action arg3 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 5);
			obj.MoveToCallBack(arg0,arg1,arg2,arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveToRePath(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Four values pass a null callback and five pass the given one. Either way one array
			// result is pushed.
			if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.Vector3[] o = obj.MoveToRePath(arg0,arg1,arg2,null);
				// This array result is pushed with Push, unlike the List results above, which use
				// PushSealed.
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				System.Action arg3 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 5);
				UnityEngine.Vector3[] o = obj.MoveToRePath(arg0,arg1,arg2,arg3);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.MoveToRePath");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveToScreen(IntPtr L)
	{
		try
		{
			// Three values: self and two numbers. Nothing is returned.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.MoveToScreen(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveToScreenCallback(IntPtr L)
	{
		try
		{
			// Same two numbers as MoveToScreen plus a required callback, four values in all.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 4);
			obj.MoveToScreenCallback(arg0,arg1,arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveToScreenRePath(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Three values pass a null callback and four pass the given one. Both forms push the
			// returned array.
			if (count == 3)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				UnityEngine.Vector3[] o = obj.MoveToScreenRePath(arg0,arg1,null);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 4);
				UnityEngine.Vector3[] o = obj.MoveToScreenRePath(arg0,arg1,arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.MoveToScreenRePath");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayActRetGUID(IntPtr L)
	{
		try
		{
			// Only two or four values are accepted. Three values, such as a name plus a type,
			// raise the error below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				long o = obj.PlayActRetGUID(arg0);
				// tolua_pushint64 keeps the 64-bit result whole, which a plain Lua number, being a
				// double, cannot do for values above 2^53. StopActByGUID reads it back with
				// tolua_checkint64.
				LuaDLL.tolua_pushint64(L, o);
				return 1;
			}
			else if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				// The type is read as a C# ActType object through CheckObject, not as a plain
				// number.
				MUEngine.ActType arg1 = (MUEngine.ActType)ToLua.CheckObject(L, 3, typeof(MUEngine.ActType));
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				long o = obj.PlayActRetGUID(arg0,arg1,arg2);
				LuaDLL.tolua_pushint64(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.PlayActRetGUID");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayAct(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				object o = obj.PlayAct(arg0);
				// PushObject hands Lua whatever object the entity returned, as one result.
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				// Here the middle argument is an int, not an ActType: the Lua number is cast and
				// truncates toward zero, so 2.9 becomes 2.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				object o = obj.PlayAct(arg0,arg1,arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.PlayAct");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayActWithoutRet(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Same argument shapes as PlayActRetGUID, including the ActType object in the
			// four-value form, but nothing is pushed.
			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				obj.PlayActWithoutRet(arg0);
				return 0;
			}
			else if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				MUEngine.ActType arg1 = (MUEngine.ActType)ToLua.CheckObject(L, 3, typeof(MUEngine.ActType));
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.PlayActWithoutRet(arg0,arg1,arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.PlayActWithoutRet");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreLoadAct(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Two values pass null for the callback; three pass the given function.
			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				obj.PreLoadAct(arg0,null);
				return 0;
			}
			else if (count == 3)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				System.Action arg1 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
				obj.PreLoadAct(arg0,arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.PreLoadAct");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PauseAct(IntPtr L)
	{
		try
		{
			// Takes no arguments; RestartAct below has the same shape.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.PauseAct();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RestartAct(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.RestartAct();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetActLifeTime(IntPtr L)
	{
		try
		{
			// Two values: self and the act name.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			float o = obj.GetActLifeTime(arg0);
			// The float result is pushed as a Lua number, as one return value.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopActByGUID(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// tolua_checkint64 reads the id as a 64-bit integer, the form in which PlayActRetGUID
			// pushes it.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.StopActByGUID(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopAct(IntPtr L)
	{
		try
		{
			// One value calls the no-argument overload. Two values are split by type: a string is
			// checked before a HashSet<string>, so a Lua string always takes the single-name
			// overload.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				obj.StopAct();
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				obj.StopAct(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.Collections.Generic.HashSet<string>>(L, 2))
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				// The set is read with CheckObject as a C# HashSet<string>.
				System.Collections.Generic.HashSet<string> arg0 = (System.Collections.Generic.HashSet<string>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.HashSet<string>));
				obj.StopAct(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.StopAct");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitSoundInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The Lua number is cast to int and truncates toward zero, so 7.8 becomes 7 and -1.5
			// becomes -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.InitSoundInfo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayAudio(IntPtr L)
	{
		try
		{
			// Three values: self, a name and a strict boolean.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.PlayAudio(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopAudio(IntPtr L)
	{
		try
		{
			// Two values: self and the name.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.StopAudio(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InterruptRotation(IntPtr L)
	{
		try
		{
			// With one value the no-argument overload runs. With one extra value, a Quaternion is
			// tried before a Vector3, so the first matching branch wins.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				obj.InterruptRotation();
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Quaternion>(L, 2))
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Quaternion arg0 = ToLua.ToQuaternion(L, 2);
				obj.InterruptRotation(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Vector3>(L, 2))
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				obj.InterruptRotation(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.InterruptRotation");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartSmoothRotation(IntPtr L)
	{
		try
		{
			// The count alone picks the overload. Two or three values read a Quaternion, and four
			// read a Vector3 with a number and a flag. No type is checked, so a vector passed with
			// two values still goes to the Quaternion branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Quaternion arg0 = ToLua.ToQuaternion(L, 2);
				obj.StartSmoothRotation(arg0);
				return 0;
			}
			else if (count == 3)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Quaternion arg0 = ToLua.ToQuaternion(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.StartSmoothRotation(arg0,arg1);
				return 0;
			}
			else if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				obj.StartSmoothRotation(arg0,arg1,arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.StartSmoothRotation");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AbortSmoothRotation(IntPtr L)
	{
		try
		{
			// Takes no arguments.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.AbortSmoothRotation();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PauseAnimation(IntPtr L)
	{
		try
		{
			// Takes no arguments; RestartAnimation below has the same shape.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.PauseAnimation();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RestartAnimation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.RestartAnimation();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeRuntimeController(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The controller is read with CheckObject, so slot 2 has to hold a
			// RuntimeAnimatorController object.
			UnityEngine.RuntimeAnimatorController arg0 = (UnityEngine.RuntimeAnimatorController)ToLua.CheckObject<UnityEngine.RuntimeAnimatorController>(L, 2);
			obj.ChangeRuntimeController(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAnimatorMask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The number is cast to int, truncating any fraction: 3.6 becomes 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetAnimatorMask(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateFlags(IntPtr L)
	{
		try
		{
			// Takes no arguments.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.updateFlags();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCurPosFlags(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			int o = obj.GetCurPosFlags();
			// The int result is pushed with lua_pushinteger.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateLayerTick(IntPtr L)
	{
		try
		{
			// Takes no arguments.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.UpdateLayerTick();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAmimatorBool(IntPtr L)
	{
		try
		{
			// Three values: self, an int cast from the Lua number and a strict boolean.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.SetAmimatorBool(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAnimatorInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// Both arguments are cast to int, so 4.7 becomes 4.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.SetAnimatorInt(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAnimatorFloat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The first argument is cast to int and the second narrowed to float.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.SetAnimatorFloat(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreloadAnim(IntPtr L)
	{
		try
		{
			// Two values pass only the int. With three values, the callback's type picks the
			// overload, and the Action<bool, AnimationClip[]> form is checked before Action<bool>.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.PreloadAnim(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<int, System.Action<bool,UnityEngine.AnimationClip[]>>(L, 2))
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Action<bool,UnityEngine.AnimationClip[]> arg1 = (System.Action<bool,UnityEngine.AnimationClip[]>)ToLua.CheckDelegate<System.Action<bool,UnityEngine.AnimationClip[]>>(L, 3);
				obj.PreloadAnim(arg0,arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<int, System.Action<bool>>(L, 2))
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Action<bool> arg1 = (System.Action<bool>)ToLua.CheckDelegate<System.Action<bool>>(L, 3);
				obj.PreloadAnim(arg0,arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.PreloadAnim");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreloadActorAnim(IntPtr L)
	{
		try
		{
			// Three values: self, an int and a required callback with no parameters.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Action arg1 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
			obj.PreloadActorAnim(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreloadStory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// The callback takes one AnimationClip, so the Lua function is converted to
			// Action<AnimationClip>.
			System.Action<UnityEngine.AnimationClip> arg1 = (System.Action<UnityEngine.AnimationClip>)ToLua.CheckDelegate<System.Action<UnityEngine.AnimationClip>>(L, 3);
			obj.PreloadStory(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StoryPlay(IntPtr L)
	{
		try
		{
			// Three values: self, a name and a number.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.StoryPlay(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StoryPlayInFixedTime(IntPtr L)
	{
		try
		{
			// Same argument shape as StoryPlay: a name and one number.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.StoryPlayInFixedTime(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StoryCrossFadeInFixedTime(IntPtr L)
	{
		try
		{
			// Four values: self, a name and two numbers, each narrowed to float.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			obj.StoryCrossFadeInFixedTime(arg0,arg1,arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayAnimByAnimator(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The number is cast to int before the call.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.PlayAnimByAnimator(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLastPlayAnimName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The string result is pushed with lua_pushstring as one return value.
			string o = obj.GetLastPlayAnimName();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CancelAction(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// actor:CancelAction() calls CancelAction(0.1); a number argument replaces that 0.1.
			if (count == 1)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				obj.CancelAction(0.1f);
				return 0;
			}
			else if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				obj.CancelAction(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.CancelAction");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTriggerHash(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// The int result is pushed as one Lua value.
			int o = obj.GetTriggerHash(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartFootPrint(IntPtr L)
	{
		try
		{
			// Counts 2 and 3 fill in defaults: actor:StartFootPrint(1) calls StartFootPrint(1, "",
			// 10.0), and actor:StartFootPrint(1, "a") calls StartFootPrint(1, "a", 10.0).
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool o = obj.StartFootPrint(arg0,"",10.0f);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 3)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				bool o = obj.StartFootPrint(arg0,arg1,10.0f);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int, string, float>(L, 2))
			{
				// With four values, the type of the last one decides: a number takes the
				// three-parameter overload directly, and that branch is checked before the string
				// form below.
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				bool o = obj.StartFootPrint(arg0,arg1,arg2);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int, string, string>(L, 2))
			{
				// A string in slot 4 selects the four-parameter overload with 10.0 as its number,
				// so actor:StartFootPrint(1, "a", "b") calls StartFootPrint(1, "a", "b", 10.0).
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				bool o = obj.StartFootPrint(arg0,arg1,arg2,10.0f);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 5)
			{
				// Five values give every argument of the four-parameter overload explicitly.
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				bool o = obj.StartFootPrint(arg0,arg1,arg2,arg3);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.StartFootPrint");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeFootPrintSpeed(IntPtr L)
	{
		try
		{
			// Two values: self and one number narrowed to float.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.ChangeFootPrintSpeed(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartAnimationClipControl(IntPtr L)
	{
		try
		{
			// Three values: self, a name and a strict boolean.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.StartAnimationClipControl(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PauseAnimationClipControl(IntPtr L)
	{
		try
		{
			// Takes no arguments. The continue and stop handlers below have the same shape.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.PauseAnimationClipControl();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ContinueAnimationClipControl(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.ContinueAnimationClipControl();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopAnimationClipControl(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.StopAnimationClipControl();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SampleAnimationClip(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// One number, narrowed to float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SampleAnimationClip(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAnimationClipControl(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The boolean result is pushed as one Lua value.
			bool o = obj.IsAnimationClipControl();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAnimationClipPlayPercent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The float result is pushed as a Lua number.
			float o = obj.GetAnimationClipPlayPercent();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAnimationClipLength(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// Two values: self and the name to look up.
			string arg0 = ToLua.CheckString(L, 2);
			float o = obj.GetAnimationClipLength(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAnimationClipName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The name is pushed as one string result.
			string o = obj.GetAnimationClipName();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAnimationClipControlPause(IntPtr L)
	{
		try
		{
			// Takes no arguments and pushes one boolean.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			bool o = obj.IsAnimationClipControlPause();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GhostBegin(IntPtr L)
	{
		try
		{
			// Four values pass three numbers and a null callback; five pass the given callback.
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.GhostBegin(arg0,arg1,arg2,null);
				return 0;
			}
			else if (count == 5)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				System.Action arg3 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 5);
				obj.GhostBegin(arg0,arg1,arg2,arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.GhostBegin");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GhostForceEnd(IntPtr L)
	{
		try
		{
			// Takes no arguments.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.GhostForceEnd();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartJump(IntPtr L)
	{
		try
		{
			// Eight values are required: self, three numbers, a vector and three callbacks, each
			// converted to its own delegate type. A missing callback fails the count check before
			// any conversion.
			ToLua.CheckArgsCount(L, 8);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			UnityEngine.Vector3 arg3 = ToLua.ToVector3(L, 5);
			System.Action<UnityEngine.Vector3,UnityEngine.Vector3,UnityEngine.Vector3> arg4 = (System.Action<UnityEngine.Vector3,UnityEngine.Vector3,UnityEngine.Vector3>)ToLua.CheckDelegate<System.Action<UnityEngine.Vector3,UnityEngine.Vector3,UnityEngine.Vector3>>(L, 6);
			System.Action<UnityEngine.Vector3> arg5 = (System.Action<UnityEngine.Vector3>)ToLua.CheckDelegate<System.Action<UnityEngine.Vector3>>(L, 7);
			System.Action<MUEngine.Entity,int> arg6 = (System.Action<MUEngine.Entity,int>)ToLua.CheckDelegate<System.Action<MUEngine.Entity,int>>(L, 8);
			obj.StartJump(arg0,arg1,arg2,arg3,arg4,arg5,arg6);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeJumpSpeed(IntPtr L)
	{
		try
		{
			// Two values: self and one number.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.ChangeJumpSpeed(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopJumpMove(IntPtr L)
	{
		try
		{
			// Takes no arguments.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.StopJumpMove();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addMoveFlags(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The flag value is cast to int, so a fractional Lua number loses its fraction.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.addMoveFlags(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int rmMoveFlags(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// Same shape as addMoveFlags: one int cast from the Lua number.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.rmMoveFlags(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetID(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The int result is pushed with lua_pushinteger.
			int o = obj.GetID();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddCollider(IntPtr L)
	{
		try
		{
			// Three values: self and two numbers narrowed to float.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.AddCollider(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnableCollider(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// One strict boolean; nil raises an error.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.EnableCollider(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetValid(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// One strict boolean, read the same way as in EnableCollider.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetValid(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCurrentMount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The mount is another MUActorEntity, read from slot 2 with the same type check used
			// for self.
			MUEngine.MUActorEntity arg0 = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 2);
			obj.SetCurrentMount(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveCurrentMount(IntPtr L)
	{
		try
		{
			// Takes no arguments.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.RemoveCurrentMount();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenDy(IntPtr L)
	{
		try
		{
			// Takes no arguments; CloseDy below has the same shape.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.OpenDy();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CloseDy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.CloseDy();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLurk(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// One strict boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetLurk(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SelectTop(IntPtr L)
	{
		// Getters skip the count check and read slot 1 with ToObject, which does not verify the
		// type. o is declared outside the try block so the catch can pass it to toluaL_exception
		// along with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 is nil, the cast yields null and reading the property throws. A value of
			// another type throws at the cast. The catch handles both.
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			bool ret = obj.SelectTop;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SelectTop on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnLoadedAllElements(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			// The delegate is read from the entity and pushed as one value.
			System.Action ret = obj.OnLoadedAllElements;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnLoadedAllElements on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MoveSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			// Float properties such as this one are pushed with lua_pushnumber.
			float ret = obj.MoveSpeed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MoveSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MoveSpeedPercent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			float ret = obj.MoveSpeedPercent;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MoveSpeedPercent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsMoving(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			bool ret = obj.IsMoving;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsMoving on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MoveToFinishCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			System.Action ret = obj.MoveToFinishCallback;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MoveToFinishCallback on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CombatStateMove(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			bool ret = obj.CombatStateMove;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CombatStateMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PlaceType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			// The enum value is pushed with ToLua.Push.
			MUEngine.Place_Type ret = obj.PlaceType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlaceType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NeedCheckPositionWhenPlaceChang(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			bool ret = obj.NeedCheckPositionWhenPlaceChang;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NeedCheckPositionWhenPlaceChang on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CheckHeightType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			// Same pattern as PlaceType: an enum read and pushed with ToLua.Push.
			MUEngine.Check_Height_Type ret = obj.CheckHeightType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CheckHeightType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HeightOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			// Pushed as a Lua number after reading the float property.
			float ret = obj.HeightOffset;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HeightOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ConstHeightOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			// Read and pushed the same way as HeightOffset.
			float ret = obj.ConstHeightOffset;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ConstHeightOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RotateUpVector(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			bool ret = obj.RotateUpVector;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RotateUpVector on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RotateSmooth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			bool ret = obj.RotateSmooth;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RotateSmooth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RotationSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			// The float is pushed as one Lua number.
			float ret = obj.RotationSpeed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RotationSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsRotationSpeedUniform(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			bool ret = obj.IsRotationSpeedUniform;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsRotationSpeedUniform on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RealRotation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			// The Quaternion is pushed with ToLua.Push as one value.
			UnityEngine.Quaternion ret = obj.RealRotation;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RealRotation on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Animator(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			// The entity's Animator is pushed as one object value.
			UnityEngine.Animator ret = obj.Animator;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Animator on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IgnoreMoveAnimation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)o;
			// The last getter: one boolean pushed, with the same nil handling as the others.
			bool ret = obj.IgnoreMoveAnimation;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IgnoreMoveAnimation on a nil value");
		}
	}
}
