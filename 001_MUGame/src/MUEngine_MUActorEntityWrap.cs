/*
 * Exposes methods of MUEngine.MUActorEntity to Lua scripts through ToLua. Each static callback
 * reads its arguments off the Lua stack, with the entity always in slot 1, converts them to C#
 * values, calls the matching entity method and returns how many results it pushed. Most callbacks
 * fix the argument count with ToLua.CheckArgsCount. ChangeFace, ChangeHairColor,
 * ChangeSelfHoldMeshColor and AddComponentEffect instead read lua_gettop and pick an overload or a
 * default by count. Every body sits in a try block, so a managed exception becomes a Lua error
 * through toluaL_exception. The callbacks keep no state of their own and only act on the entity
 * handed in.
 */
using System;
using LuaInterface;

public partial class MUEngine_MUActorEntityWrap
{
	/// <summary>
	/// The attribute lets AOT builds such as IL2CPP hand this static method to native Lua as a
	/// function pointer, and every callback here carries it. Lua calls it as
	/// entity:HeadFaceToTarget(name, transform): the string from slot 2 and the Transform from slot
	/// 3 go straight to the entity, and the callback returns 0 because it pushes no result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HeadFaceToTarget(IntPtr L)
	{
		try
		{
			// Three counts the entity in slot 1 plus the two real arguments; a Lua call made with
			// the colon syntax fills slot 1 automatically.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 3);
			obj.HeadFaceToTarget(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			// Converts the managed exception into a Lua error so it does not unwind through the
			// native Lua call; the same pattern closes every callback below.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearHeadFaceToTarget(IntPtr L)
	{
		try
		{
			// Only the entity is expected, since ClearHeadFaceToTarget takes no parameters and
			// nothing is pushed back.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.ClearHeadFaceToTarget();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddPlayerComponent(IntPtr L)
	{
		try
		{
			// The entity, one integer and one string; the count check fails before any slot is
			// read if the caller passes more or fewer.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// luaL_checknumber yields a double and the cast to int truncates toward zero, so a Lua
			// value of 2.9 arrives as 2 and -1.5 as -1; every integer parameter in this class is
			// converted the same way.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			obj.AddPlayerComponent(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetReceiveShadow(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetReceiveShadow(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ForceLOD(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The level index is truncated to int like the other numeric arguments, and no range
			// check happens in this wrapper, so any bounds rule lives in ForceLOD itself.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ForceLOD(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLodGroupEnable(IntPtr L)
	{
		try
		{
			// Slot 2 must be a Lua boolean, read with luaL_checkboolean and forwarded unchanged.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetLodGroupEnable(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeFace(IntPtr L)
	{
		try
		{
			// lua_gettop returns how many values the caller passed, entity included, and that
			// count alone selects between the two ChangeFace forms.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				// With only two strings the third ChangeFace parameter is fixed at -1, so
				// entity:ChangeFace(a, b) behaves like entity:ChangeFace(a, b, -1).
				obj.ChangeFace(arg0,arg1,-1);
				return 0;
			}
			else if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				// In the four-value form the caller's number, truncated to int, replaces the -1
				// default.
				int useNameType = (int)LuaDLL.luaL_checknumber(L, 4);
				obj.ChangeFace(arg0,arg1,useNameType);
				return 0;
			}
			// Any other count, such as 2 or 5, matches no form and raises a Lua error carrying
			// this message without calling the entity.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.ChangeFace");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeFaceTex(IntPtr L)
	{
		try
		{
			// Four slots: the entity and three strings, forwarded in slot order 2, 3, 4 to
			// ChangeFaceTex.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			System.String arg2 = ToLua.CheckString(L, 4);
			obj.ChangeFaceTex(arg0,arg1,arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeHairColor(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Two values means the entity plus one Lua table of colors, which CheckStructArray
			// turns into a Color array for the array overload.
			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Color[] arg0 = ToLua.CheckStructArray<UnityEngine.Color>(L, 2);
				obj.ChangeHairColor(arg0);
				return 0;
			}
			else if (count == 5)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				System.String arg2 = ToLua.CheckString(L, 4);
				System.String arg3 = ToLua.CheckString(L, 5);
				obj.ChangeHairColor(arg0,arg1,arg2,arg3);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.ChangeHairColor");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeSelfHoldMeshColor(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Same dispatch as ChangeHairColor: two values select the Color array overload and
			// five select the four-string overload, any other count raises the error below.
			if (count == 2)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				UnityEngine.Color[] arg0 = ToLua.CheckStructArray<UnityEngine.Color>(L, 2);
				obj.ChangeSelfHoldMeshColor(arg0);
				return 0;
			}
			else if (count == 5)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				System.String arg2 = ToLua.CheckString(L, 4);
				System.String arg3 = ToLua.CheckString(L, 5);
				obj.ChangeSelfHoldMeshColor(arg0,arg1,arg2,arg3);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.ChangeSelfHoldMeshColor");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddComponentEffect(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				// The element is read with the non-generic CheckObject and a Type, then cast, so
				// slot 2 must hold an EPlayerElement value.
				MUEngine.EPlayerElement arg0 = (MUEngine.EPlayerElement)ToLua.CheckObject(L, 2, typeof(MUEngine.EPlayerElement));
				System.String arg1 = ToLua.CheckString(L, 3);
				// Without a fourth value the last argument defaults to string.Empty, so a
				// three-value call equals passing an empty string explicitly.
				obj.AddComponentEffect(arg0, arg1, string.Empty);
				return 0;
			}
			else if (count == 4)
			{
				MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
				MUEngine.EPlayerElement arg0=(MUEngine.EPlayerElement)ToLua.CheckObject(L,2,typeof(MUEngine.EPlayerElement));
				System.String arg1 = ToLua.CheckString(L, 3);
				System.String arg2 = ToLua.CheckString(L, 4);
				obj.AddComponentEffect(arg0,arg1,arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUActorEntity.AddComponentEffect");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DelComponentEffect(IntPtr L)
	{
		try
		{
			// DelComponentEffect has no optional form: exactly the entity, an EPlayerElement and a
			// string.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			MUEngine.EPlayerElement arg0 = (MUEngine.EPlayerElement)ToLua.CheckObject(L, 2, typeof(MUEngine.EPlayerElement));
			System.String arg1 = ToLua.CheckString(L, 3);
			obj.DelComponentEffect(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearComponentEffect(IntPtr L)
	{
		try
		{
			// Only the element selector follows the entity; ClearComponentEffect takes no string,
			// unlike the add and delete wrappers.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			MUEngine.EPlayerElement arg0 = (MUEngine.EPlayerElement)ToLua.CheckObject(L, 2, typeof(MUEngine.EPlayerElement));
			obj.ClearComponentEffect(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPlayerComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			MUEngine.EPlayerElement arg0 = (MUEngine.EPlayerElement)ToLua.CheckObject(L, 2, typeof(MUEngine.EPlayerElement));
			// The component for the requested element is pushed with PushObject and the callback
			// returns 1, so Lua receives exactly one result.
			MUEngine.IMUActorElement o = obj.GetPlayerComponent(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetComponentVisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			MUEngine.EPlayerElement arg0 = (MUEngine.EPlayerElement)ToLua.CheckObject(L, 2, typeof(MUEngine.EPlayerElement));
			// Visibility comes from slot 3 as a Lua boolean, after the element selector in slot 2.
			System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.SetComponentVisible(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRenderCanReplaceShader(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The renderer array is pushed as a single value, giving Lua one result.
			UnityEngine.Renderer[] o = obj.GetRenderCanReplaceShader();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemovePlayerComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			MUEngine.EPlayerElement arg0 = (MUEngine.EPlayerElement)ToLua.CheckObject(L, 2, typeof(MUEngine.EPlayerElement));
			obj.RemovePlayerComponent(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeComponentColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// Slot 3 is turned into a UnityEngine.Color with ToColor, between two integer slots
			// that are truncated like the others.
			UnityEngine.Color arg1 = ToLua.ToColor(L, 3);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			obj.ChangeComponentColor(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeComponentColorStr(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// Mirrors ChangeComponentColor, except slot 3 is read as a string instead of a Color.
			System.String arg1 = ToLua.CheckString(L, 3);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			obj.ChangeComponentColorStr(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetLayer(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEffectOrderInLayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The order value is a truncated int from slot 2.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetEffectOrderInLayer(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MountAttachPlayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// Slots 1 and 2 must both be MUActorEntity instances: the first is the entity the call
			// acts on, the second is passed as argument, with a string in slot 3.
			MUEngine.MUActorEntity arg0 = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			obj.MountAttachPlayer(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MountRemovePlayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The second entity is passed to MountRemovePlayer; no string is needed here, unlike
			// MountAttachPlayer.
			MUEngine.MUActorEntity arg0 = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 2);
			obj.MountRemovePlayer(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MountClear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.MountClear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnAttachMount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// As in MountRemovePlayer, slot 2 must be another MUActorEntity.
			MUEngine.MUActorEntity arg0 = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 2);
			obj.OnAttachMount(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetParentMount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// The entity returned by GetParentMount is pushed as the single result.
			MUEngine.MUActorEntity o = obj.GetParentMount();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMoveFlags(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// The flag value is read as a number and truncated to int before SetMoveFlags receives
			// it.
			obj.SetMoveFlags(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMotionAilityFlags(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Int32 o = obj.GetMotionAilityFlags();
			// The flags are pushed with lua_pushinteger, so Lua receives an integer rather than a
			// float.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PauseMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.PauseMove();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RestartMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.RestartMove();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopSlerp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.StopSlerp();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveSlerp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			// CheckDelegate wraps the Lua value in slot 4 as a System.Action and hands it to
			// MoveSlerp along with the Vector3 from slot 2 and the float from slot 3.
			System.Action arg2 = (System.Action)(ToLua.CheckDelegate<System.Action>(L, 4));
			obj.MoveSlerp(arg0,arg1,arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCurveTarget(IntPtr L)
	{
		try
		{
			// Five values: the entity, three Vector3 values and one number.
			ToLua.CheckArgsCount(L, 5);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			UnityEngine.Vector3 arg2=ToLua.ToVector3(L, 4);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			
			// arg3 is passed by ref, so GetCurveTarget may overwrite it; the Vector3 result is
			// pushed first and the float as it stands after the call second, and the callback
			// returns 2, letting Lua write local v, t2 = entity:GetCurveTarget(a, b, c, t).
			UnityEngine.Vector3 o=obj.GetCurveTarget(arg0,arg1,arg2,ref arg3);
			ToLua.Push(L, o);
			LuaDLL.lua_pushnumber(L, arg3);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveLinear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			// Same argument shape as MoveSlerp: a Vector3, a float and a Lua function wrapped as
			// System.Action.
			System.Action arg2 = (System.Action)(ToLua.CheckDelegate<System.Action>(L, 4));
			obj.MoveLinear(arg0,arg1,arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveCurve(IntPtr L)
	{
		try
		{
			// Five includes the entity: two Vector3 values, a float and a delegate follow it.
			ToLua.CheckArgsCount(L, 5);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1=ToLua.ToVector3(L, 3);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Action arg3 = (System.Action)(ToLua.CheckDelegate<System.Action>(L, 5));
			obj.MoveCurve(arg0,arg1,arg2,arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCurveDuration(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Single o = obj.GetCurveDuration();
			// The float duration is pushed with lua_pushnumber as the one result.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SyncCurveSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// Same ref pattern as GetCurveTarget: SyncCurveSpeed may change the float from slot 2,
			// and the returned Vector3 and that float go back to Lua in that order, two results in
			// all.
			UnityEngine.Vector3 o=obj.SyncCurveSpeed(ref arg0);
			ToLua.Push(L, o);
			LuaDLL.lua_pushnumber(L, arg0);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCurveSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			// Takes nothing beyond the entity and pushes one Vector3.
			UnityEngine.Vector3 o=obj.GetCurveSpeed();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}
