using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

/// <summary>
/// Static Lua bindings for MUEngine.MUGameScene. Register publishes each callback below under a Lua
/// name. Each callback reads its arguments from the Lua stack, where index 1 is always the scene
/// object itself. It then calls the matching scene member and pushes any results back. Errors
/// raised in C# are converted into Lua errors inside each callback, so exceptions do not unwind
/// through the native Lua frames.
/// </summary>
public class MUEngine_MUGameSceneWrap
{
	/// <summary>
	/// Register must run while the LuaState is being set up, before any script touches MUGameScene.
	/// BeginClass names MUBaseScene as the base, so members registered for that type stay reachable
	/// from a scene object. Every RegFunction and RegVar between BeginClass and EndClass attaches
	/// to this class, so a new binding has to be added before the EndClass call.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MUEngine.MUGameScene), typeof(MUEngine.MUBaseScene), null);
		// Lua sees each method exactly under the name given here, including case. GetPositionFlags
		// and getPositionFlags are therefore two distinct functions, and renaming an entry breaks
		// every script that calls the old name.
		L.RegFunction("GetHeight", GetHeight);
		L.RegFunction("GetDetourHeight", GetDetourHeight);
		L.RegFunction("NearSurface", NearSurface);
		L.RegFunction("CheckPositonByRayCast", CheckPositonByRayCast);
		L.RegFunction("GetNearPosition", GetNearPosition);
		L.RegFunction("GetIntersectTerrainPos", GetIntersectTerrainPos);
		L.RegFunction("GetPositionFlags", GetPositionFlags);
		L.RegFunction("GetPathsNew", GetPathsNew);
		L.RegFunction("ChangeTerrain", ChangeTerrain);
		L.RegFunction("GetPaths", GetPaths);
		L.RegFunction("GetFlagPath", GetFlagPath);
		L.RegFunction("GetPath", GetPath);
		L.RegFunction("getNearestPoint", getNearestPoint);
		L.RegFunction("GetRaycast", GetRaycast);
		L.RegFunction("IsPositionWalkable", IsPositionWalkable);
		L.RegFunction("IsDetourAStar", IsDetourAStar);
		L.RegFunction("ClearTileData", ClearTileData);
		L.RegFunction("AddTileData", AddTileData);
		L.RegFunction("AddEffect", AddEffect);
		L.RegFunction("AddEntity", AddEntity);
		L.RegFunction("AddEntityElement", AddEntityElement);
		L.RegFunction("AddActor", AddActor);
		L.RegFunction("SetHero", SetHero);
		L.RegFunction("GetEntityByID", GetEntityByID);
		L.RegFunction("GetEntityByGameObject", GetEntityByGameObject);
		L.RegFunction("DelEntity", DelEntity);
		L.RegFunction("GetBornPoint", GetBornPoint);
		L.RegFunction("AddBackgroundMusic", AddBackgroundMusic);
		L.RegFunction("RemoveBackgroundMusic", RemoveBackgroundMusic);
		L.RegFunction("OpenRain", OpenRain);
		L.RegFunction("CloseRain", CloseRain);
		L.RegFunction("UpdateSkyBoxColor", UpdateSkyBoxColor);
		L.RegFunction("StartChangeWeather", StartChangeWeather);
		L.RegFunction("ShowAllTerrainAsTemp", ShowAllTerrainAsTemp);
		L.RegFunction("ShowTempTerrainAt", ShowTempTerrainAt);
		L.RegFunction("ClearTempTerrain", ClearTempTerrain);
		L.RegFunction("PickupEntitys", PickupEntitys);
		L.RegFunction("PickupNearestEntity", PickupNearestEntity);
		L.RegFunction("PickupActors", PickupActors);
		L.RegFunction("PickupNearestActor", PickupNearestActor);
		L.RegFunction("LateUpdate", LateUpdate);
		L.RegFunction("GetLightmapChanger", GetLightmapChanger);
		L.RegFunction("SetLMBeginChange", SetLMBeginChange);
		L.RegFunction("getHeightByType", getHeightByType);
		L.RegFunction("getPositionFlags", getPositionFlags);
		L.RegFunction("SetHeadScreenSize", SetHeadScreenSize);
		L.RegFunction("SetDamageScreenSize", SetDamageScreenSize);
		// New maps to the constructor wrapper. __tostring uses the library's default string
		// conversion, so printing a scene in Lua does not fail.
		L.RegFunction("New", _CreateMUEngine_MUGameScene);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Hero is the only variable registered with a setter. Every other RegVar passes null for
		// the setter, so scripts can read those values but cannot assign them through this class.
		L.RegVar("Hero", get_Hero, set_Hero);
		L.RegVar("CameraEnableCurFrame", get_CameraEnableCurFrame, null);
		L.RegVar("CameraCurFrame", get_CameraCurFrame, null);
		L.RegVar("CameraPosCurFrame", get_CameraPosCurFrame, null);
		L.RegVar("CameraForwardCurFrame", get_CameraForwardCurFrame, null);
		L.RegVar("UIHeadSet", get_UIHeadSet, null);
		L.RegVar("UIDamageSet", get_UIDamageSet, null);
		L.RegVar("UIHeadScreenWidth", get_UIHeadScreenWidth, null);
		L.RegVar("UIHeadScreenHeight", get_UIHeadScreenHeight, null);
		L.RegVar("UIDamageScreenWidth", get_UIDamageScreenWidth, null);
		L.RegVar("UIDamageScreenHeight", get_UIDamageScreenHeight, null);
		L.RegVar("HaveTarget", get_HaveTarget, null);
		L.RegVar("CameraTargetPosCurFrame", get_CameraTargetPosCurFrame, null);
		L.RegVar("HeadFovScale", get_HeadFovScale, null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks each static callback as a native entry point that Lua can call.
	/// Every callback in this class returns the number of values it pushed, and Lua hands that many
	/// results back to the script.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateMUEngine_MUGameScene(IntPtr L)
	{
		try
		{
			// lua_gettop counts the values on the stack. A plain MUGameScene.New() gives zero
			// here, and any argument at all is rejected with a Lua error rather than silently
			// ignored.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				MUEngine.MUGameScene obj = new MUEngine.MUGameScene();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUEngine.MUGameScene.New");
			}
		}
		catch (Exception e)
		{
			// Any exception from the constructor becomes a Lua error at the call site. The script
			// sees a normal Lua error, not a crash.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHeight(IntPtr L)
	{
		try
		{
			// The count includes the scene at index 1, and overloads are chosen purely by arity. A
			// count of 2 means one Vector3; 3 means a Vector3 plus an integer; 4 means three
			// separate numbers. No types are probed before a branch is chosen.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				float o = obj.GetHeight(arg0);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 3)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				// The cast truncates the Lua number toward zero, so 2.9 arrives as 2 and -1.5 as
				// -1. A fractional value is accepted here and does not raise an error.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				float o = obj.GetHeight(arg0, arg1);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 4)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				// In this form the position comes as three loose numbers at indexes 2 to 4, not as
				// a Vector3. Each number is narrowed from double to float before the call.
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float o = obj.GetHeight(arg0, arg1, arg2);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.GetHeight");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDetourHeight(IntPtr L)
	{
		try
		{
			// Exactly three stack slots are required: the scene, an IDetourSender object, then a
			// Vector3. Any other count raises a Lua error before anything is read, and CheckObject
			// raises one if index 2 has the wrong type.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			MUEngine.IDetourSender arg0 = (MUEngine.IDetourSender)ToLua.CheckObject<MUEngine.IDetourSender>(L, 2);
			Vector3 arg1 = ToLua.ToVector3(L, 3);
			float o = obj.GetDetourHeight(arg0, arg1);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int NearSurface(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				// arg0 is a local copy of the Lua vector passed by ref. Whatever the scene writes
				// into it reaches the script only because it is pushed again after the boolean.
				// Scripts therefore receive two results, the boolean first and the vector second,
				// as in local ok, p = scene:NearSurface(p).
				bool o = obj.NearSurface(ref arg0);
				LuaDLL.lua_pushboolean(L, o);
				ToLua.Push(L, arg0);
				return 2;
			}
			else if (count == 3)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				// The integer at index 3 is truncated like every other integer argument in this
				// class. The result layout is the same as the two-slot branch.
				bool o = obj.NearSurface(ref arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				ToLua.Push(L, arg0);
				return 2;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.NearSurface");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckPositonByRayCast(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				// This follows the same two-result pattern as NearSurface. The script gets the
				// boolean and then the possibly updated copy of the position; the original Lua
				// vector is not modified in place.
				bool o = obj.CheckPositonByRayCast(ref arg0);
				LuaDLL.lua_pushboolean(L, o);
				ToLua.Push(L, arg0);
				return 2;
			}
			else if (count == 3)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				bool o = obj.CheckPositonByRayCast(ref arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				ToLua.Push(L, arg0);
				return 2;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.CheckPositonByRayCast");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNearPosition(IntPtr L)
	{
		try
		{
			// Four arities, each adding one more integer. With 2 slots only the position is
			// passed; 3, 4 and 5 slots append one, two or three integers read from index 3 onward.
			// Every branch returns the boolean followed by the updated position.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				bool o = obj.GetNearPosition(ref arg0);
				LuaDLL.lua_pushboolean(L, o);
				ToLua.Push(L, arg0);
				return 2;
			}
			else if (count == 3)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				bool o = obj.GetNearPosition(ref arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				ToLua.Push(L, arg0);
				return 2;
			}
			else if (count == 4)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				bool o = obj.GetNearPosition(ref arg0, arg1, arg2);
				LuaDLL.lua_pushboolean(L, o);
				ToLua.Push(L, arg0);
				return 2;
			}
			else if (count == 5)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				int arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				bool o = obj.GetNearPosition(ref arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushboolean(L, o);
				ToLua.Push(L, arg0);
				return 2;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.GetNearPosition");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetIntersectTerrainPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			Vector3 arg1 = ToLua.ToVector3(L, 3);
			// Only the second vector is passed by ref and pushed back; the first is input only.
			// The two results are the boolean and the updated second vector, so a script must not
			// expect its first vector to change.
			bool o = obj.GetIntersectTerrainPos(arg0, ref arg1);
			LuaDLL.lua_pushboolean(L, o);
			ToLua.Push(L, arg1);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPositionFlags(IntPtr L)
	{
		try
		{
			// The scene at index 1 and a Vector3 at index 2 are the only arguments. A single
			// integer is returned.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			int o = obj.GetPositionFlags(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPathsNew(IntPtr L)
	{
		try
		{
			// Five slots are required, although index 4 is never read. The out list still takes a
			// position in the Lua call and comes back as the second result after the integer.
			// Scripts therefore pass any placeholder between the end point and the IDetourSender,
			// which sits at index 5.
			ToLua.CheckArgsCount(L, 5);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			Vector3 arg1 = ToLua.ToVector3(L, 3);
			// The list starts as null. Whatever the scene assigns through the out parameter,
			// including null, is exactly what is pushed as the second result.
			List<UnityEngine.Vector3> arg2 = null;
			MUEngine.IDetourSender arg3 = (MUEngine.IDetourSender)ToLua.CheckObject<MUEngine.IDetourSender>(L, 5);
			int o = obj.GetPathsNew(arg0, arg1, out arg2, arg3);
			LuaDLL.lua_pushinteger(L, o);
			ToLua.PushSealed(L, arg2);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChangeTerrain(IntPtr L)
	{
		try
		{
			// This takes an integer and two strings at indexes 2 to 4. It pushes nothing and
			// returns 0 because the scene call yields no value.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			string arg2 = ToLua.CheckString(L, 4);
			obj.ChangeTerrain(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPaths(IntPtr L)
	{
		try
		{
			// Arities 5 and 6 differ only by a trailing float at index 6. In both, index 4 is an
			// unread slot for the out parameter, and the nested list of Vector3 lists returns as
			// the second result after the integer.
			int count = LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				List<List<UnityEngine.Vector3>> arg2 = null;
				MUEngine.IDetourSender arg3 = (MUEngine.IDetourSender)ToLua.CheckObject<MUEngine.IDetourSender>(L, 5);
				int o = obj.GetPaths(arg0, arg1, out arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushSealed(L, arg2);
				return 2;
			}
			else if (count == 6)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				List<List<UnityEngine.Vector3>> arg2 = null;
				MUEngine.IDetourSender arg3 = (MUEngine.IDetourSender)ToLua.CheckObject<MUEngine.IDetourSender>(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				int o = obj.GetPaths(arg0, arg1, out arg2, arg3, arg4);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushSealed(L, arg2);
				return 2;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.GetPaths");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetFlagPath(IntPtr L)
	{
		try
		{
			// Arity decides both the overload and the shape of the result. Forms with 4 and 5
			// slots take two Vector3s plus the unread out slot at index 4, and return an integer
			// and a list. The 6-slot form returns a single Vector3 array, so scripts switching
			// forms get one result instead of two.
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				List<UnityEngine.Vector3> arg2 = null;
				int o = obj.GetFlagPath(arg0, arg1, out arg2);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushSealed(L, arg2);
				return 2;
			}
			else if (count == 5)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				List<UnityEngine.Vector3> arg2 = null;
				// In the 5-slot form the extra integer sits at index 5, after the unread out slot
				// at index 4, not directly after the end point.
				int arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				int o = obj.GetFlagPath(arg0, arg1, out arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushSealed(L, arg2);
				return 2;
			}
			else if (count == 6)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				// Here indexes 2 to 5 are four separate floats and index 6 is an integer. No
				// Vector3 is read in this branch, even though the other branches take vectors.
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				int arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
				Vector3[] o = obj.GetFlagPath(arg0, arg1, arg2, arg3, arg4);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.GetFlagPath");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPath(IntPtr L)
	{
		try
		{
			// Same layout as GetPaths but with a flat list. The 4-slot form omits the
			// IDetourSender, 5 adds it at index 5, and 6 adds a float at index 6. In every branch
			// index 4 is an unread out slot, and the integer and the list come back as two
			// results.
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				List<UnityEngine.Vector3> arg2 = null;
				int o = obj.GetPath(arg0, arg1, out arg2);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushSealed(L, arg2);
				return 2;
			}
			else if (count == 5)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				List<UnityEngine.Vector3> arg2 = null;
				MUEngine.IDetourSender arg3 = (MUEngine.IDetourSender)ToLua.CheckObject<MUEngine.IDetourSender>(L, 5);
				int o = obj.GetPath(arg0, arg1, out arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushSealed(L, arg2);
				return 2;
			}
			else if (count == 6)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				List<Vector3> arg2 = null;
				MUEngine.IDetourSender arg3 = (MUEngine.IDetourSender)ToLua.CheckObject<MUEngine.IDetourSender>(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				int o = obj.GetPath(arg0, arg1, out arg2, arg3, arg4);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushSealed(L, arg2);
				return 2;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.GetPath");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getNearestPoint(IntPtr L)
	{
		try
		{
			// Four slots are required, with index 3 unread because the out Vector3 has no input
			// value; the IDetourSender is at index 4. Only the out point is pushed, so the script
			// gets one result.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			Vector3 arg1;
			MUEngine.IDetourSender arg2 = (MUEngine.IDetourSender)ToLua.CheckObject<MUEngine.IDetourSender>(L, 4);
			obj.getNearestPoint(arg0, out arg1, arg2);
			ToLua.Push(L, arg1);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRaycast(IntPtr L)
	{
		try
		{
			// Six slots: the scene, an IDetourSender, two Vector3 inputs, and two unread
			// placeholders at indexes 5 and 6 for the out vectors. The script gets three results:
			// the boolean, then the two out vectors in declaration order.
			ToLua.CheckArgsCount(L, 6);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			MUEngine.IDetourSender arg0 = (MUEngine.IDetourSender)ToLua.CheckObject<MUEngine.IDetourSender>(L, 2);
			Vector3 arg1 = ToLua.ToVector3(L, 3);
			Vector3 arg2 = ToLua.ToVector3(L, 4);
			Vector3 arg3;
			Vector3 arg4;
			bool o = obj.GetRaycast(arg0, arg1, arg2, out arg3, out arg4);
			LuaDLL.lua_pushboolean(L, o);
			ToLua.Push(L, arg3);
			ToLua.Push(L, arg4);
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsPositionWalkable(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Both overloads take three slots, so the type at index 2 decides. CheckTypes tests
			// indexes 2 and 3 together, and the integer form is tried first: a number selects it,
			// while an IDetourSender object falls through to the second branch. Because the types
			// are already checked, the branches read with lua_tonumber and ToObject instead of the
			// raising Check variants.
			if (count == 3 && TypeChecker.CheckTypes<int, Vector3>(L, 2))
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				bool o = obj.IsPositionWalkable(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<MUEngine.IDetourSender, Vector3>(L, 2))
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				MUEngine.IDetourSender arg0 = (MUEngine.IDetourSender)ToLua.ToObject(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				bool o = obj.IsPositionWalkable(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.IsPositionWalkable");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsDetourAStar(IntPtr L)
	{
		try
		{
			// Only the scene is accepted. Any extra argument raises a Lua error instead of being
			// ignored.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			bool o = obj.IsDetourAStar();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearTileData(IntPtr L)
	{
		try
		{
			// This pushes nothing. Like every CheckArgsCount callback here, a wrong argument count
			// fails before the scene is called.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			obj.ClearTileData();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddTileData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			// CheckObject<TileData> raises a Lua error if index 2 is not a TileData. That check
			// happens before the scene is touched.
			MUEngine.TileData arg0 = (MUEngine.TileData)ToLua.CheckObject<MUEngine.TileData>(L, 2);
			obj.AddTileData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddEffect(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The 4-slot form takes a string, a Vector3 and a Quaternion. Forms with 5 and 6 slots
			// append one or two floats at indexes 5 and 6. Every form returns the Entity from the
			// scene as its single result.
			if (count == 4)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				Quaternion arg2 = ToLua.ToQuaternion(L, 4);
				MUEngine.Entity o = obj.AddEffect(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				Quaternion arg2 = ToLua.ToQuaternion(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				MUEngine.Entity o = obj.AddEffect(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				Quaternion arg2 = ToLua.ToQuaternion(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				MUEngine.Entity o = obj.AddEffect(arg0, arg1, arg2, arg3, arg4);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.AddEffect");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddEntity(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With only the scene, a new Entity is returned. With two slots the type at index 2
			// picks the overload, and Entity is tested before string. Passing an existing Entity
			// pushes nothing, while passing a string returns an Entity, so the number of results
			// depends on the argument type.
			if (count == 1)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				MUEngine.Entity o = obj.AddEntity();
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<MUEngine.Entity>(L, 2))
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				MUEngine.Entity arg0 = (MUEngine.Entity)ToLua.ToObject(L, 2);
				obj.AddEntity(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				MUEngine.Entity o = obj.AddEntity(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.AddEntity");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddEntityElement(IntPtr L)
	{
		try
		{
			// Exactly one string after the scene is required. The element is pushed back as a
			// single result.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			MUEngine.IMUActorElement o = obj.AddEntityElement(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddActor(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Arity alone chooses the overload: the scene alone, or the scene and a string. Both
			// forms return an MUActorEntity.
			if (count == 1)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				MUEngine.MUActorEntity o = obj.AddActor();
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				MUEngine.MUActorEntity o = obj.AddActor(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.AddActor");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetHero(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			// Index 2 must be an Entity, or a Lua error is raised. The Hero property setter
			// further down is a separate route: it assigns the property directly rather than
			// calling this method.
			MUEngine.Entity arg0 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 2);
			obj.SetHero(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEntityByID(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			// The id is truncated to an int before lookup, so 12.7 looks up 12.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			MUEngine.Entity o = obj.GetEntityByID(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEntityByGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			// The non-generic CheckObject is used with an explicit GameObject Type. A value of
			// another type at index 2 raises a Lua error.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			MUEngine.Entity o = obj.GetEntityByGameObject(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DelEntity(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Entity is tested before int at index 2, so the numeric-id overload runs only when
			// index 2 is not an Entity. Both forms push nothing.
			if (count == 2 && TypeChecker.CheckTypes<MUEngine.Entity>(L, 2))
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				MUEngine.Entity arg0 = (MUEngine.Entity)ToLua.ToObject(L, 2);
				obj.DelEntity(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<int>(L, 2))
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				obj.DelEntity(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.DelEntity");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBornPoint(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With no extra argument the parameterless overload runs; with one, index 2 is
			// truncated to an int. Both forms push a single Vector3.
			if (count == 1)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				UnityEngine.Vector3 o = obj.GetBornPoint();
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 o = obj.GetBornPoint(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.GetBornPoint");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddBackgroundMusic(IntPtr L)
	{
		try
		{
			// Exactly one string after the scene is required; the call pushes nothing.
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.AddBackgroundMusic(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveBackgroundMusic(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			obj.RemoveBackgroundMusic();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OpenRain(IntPtr L)
	{
		try
		{
			// Takes one or two floats after the scene. The two-float form passes them to the scene
			// in the order they were given.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				obj.OpenRain(arg0);
				return 0;
			}
			else if (count == 3)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.OpenRain(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.OpenRain");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CloseRain(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			obj.CloseRain();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateSkyBoxColor(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The float at index 2 and the integer at index 3 are read in both forms. The 4-slot
			// form adds a boolean at index 4, read with luaL_checkboolean.
			if (count == 3)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				obj.UpdateSkyBoxColor(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				obj.UpdateSkyBoxColor(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.UpdateSkyBoxColor");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartChangeWeather(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			// The value at index 2 is truncated to an int before the scene sees it.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.StartChangeWeather(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ShowAllTerrainAsTemp(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// When present, index 2 goes through CheckDelegate. That turns the Lua value into a
			// System.Action the scene can invoke later.
			if (count == 1)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				obj.ShowAllTerrainAsTemp();
				return 0;
			}
			else if (count == 2)
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				System.Action arg0 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 2);
				obj.ShowAllTerrainAsTemp(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.ShowAllTerrainAsTemp");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ShowTempTerrainAt(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Four overloads, split by arity and by the type at index 2. With two slots,
			// List<Vector3> is tested before Vector3. With three slots, Vector3 plus Action is
			// tested before List<Vector3> plus Action. The first matching check wins, so the
			// branch order matters when editing.
			if (count == 2 && TypeChecker.CheckTypes<List<Vector3>>(L, 2))
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				System.Collections.Generic.List<UnityEngine.Vector3> arg0 = (System.Collections.Generic.List<UnityEngine.Vector3>)ToLua.ToObject(L, 2);
				obj.ShowTempTerrainAt(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<Vector3>(L, 2))
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				obj.ShowTempTerrainAt(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<Vector3, System.Action>(L, 2))
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				// ToObject is used here rather than CheckDelegate because CheckTypes has already
				// accepted index 3 as an Action.
				System.Action arg1 = (System.Action)ToLua.ToObject(L, 3);
				obj.ShowTempTerrainAt(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<List<Vector3>, System.Action>(L, 2))
			{
				MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
				System.Collections.Generic.List<UnityEngine.Vector3> arg0 = (System.Collections.Generic.List<UnityEngine.Vector3>)ToLua.ToObject(L, 2);
				System.Action arg1 = (System.Action)ToLua.ToObject(L, 3);
				obj.ShowTempTerrainAt(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUGameScene.ShowTempTerrainAt");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearTempTerrain(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			obj.ClearTempTerrain();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PickupEntitys(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			// The Ray is read from index 2, and index 3 must be a managed List<Entity> the script
			// already holds. Nothing is pushed. Since the list is the same object the script
			// passed in, anything the scene adds to it is visible to the script after the call.
			Ray arg0 = ToLua.ToRay(L, 2);
			System.Collections.Generic.List<MUEngine.Entity> arg1 = (System.Collections.Generic.List<MUEngine.Entity>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<MUEngine.Entity>));
			obj.PickupEntitys(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PickupNearestEntity(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			// For a Ray at index 2 this returns one Entity as a single result; no list argument is
			// used.
			Ray arg0 = ToLua.ToRay(L, 2);
			MUEngine.Entity o = obj.PickupNearestEntity(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PickupActors(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			// Same contract as PickupEntitys, but index 3 must be a List<MUActorEntity>. Anything
			// the scene puts into that list is visible to the script afterward.
			Ray arg0 = ToLua.ToRay(L, 2);
			System.Collections.Generic.List<MUEngine.MUActorEntity> arg1 = (System.Collections.Generic.List<MUEngine.MUActorEntity>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<MUEngine.MUActorEntity>));
			obj.PickupActors(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PickupNearestActor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			// Returns a single MUActorEntity for the Ray at index 2.
			Ray arg0 = ToLua.ToRay(L, 2);
			MUEngine.MUActorEntity o = obj.PickupNearestActor(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LateUpdate(IntPtr L)
	{
		try
		{
			// Only the scene is accepted. The call goes through a cast to
			// MUEngine.Implement.MUBaseComponent, so it binds to the LateUpdate visible on that
			// type.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			((MUEngine.Implement.MUBaseComponent)obj).LateUpdate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLightmapChanger(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			// The LightmapChanger is pushed with the generic Push as this call's only result.
			LightmapChanger o = obj.GetLightmapChanger();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLMBeginChange(IntPtr L)
	{
		try
		{
			// Requires a boolean at index 2 and then two floats at indexes 3 and 4, in that order.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			obj.SetLMBeginChange(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getHeightByType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			// Index 5 is checked against the Check_Height_Type type with the non-generic
			// CheckObject, then unboxed by the cast. The three floats before it are the position
			// components.
			MUEngine.Check_Height_Type arg3 = (MUEngine.Check_Height_Type)ToLua.CheckObject(L, 5, typeof(MUEngine.Check_Height_Type));
			float o = obj.getHeightByType(arg0, arg1, arg2, arg3);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getPositionFlags(IntPtr L)
	{
		try
		{
			// Lower-case counterpart of GetPositionFlags that takes the position as three loose
			// floats. Both versions push an integer.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			int o = obj.getPositionFlags(arg0, arg1, arg2);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetHeadScreenSize(IntPtr L)
	{
		try
		{
			// The matching UIHeadScreenWidth and UIHeadScreenHeight variables are registered
			// without setters, so Lua cannot assign them directly. This call is the route this
			// class offers for changing them.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.SetHeadScreenSize(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetDamageScreenSize(IntPtr L)
	{
		try
		{
			// Same shape as SetHeadScreenSize: two floats after the scene. The UIDamageScreen
			// variables are likewise registered read-only.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)ToLua.CheckObject<MUEngine.MUGameScene>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.SetDamageScreenSize(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Hero(IntPtr L)
	{
		// o is declared outside the try so the catch can hand it to toluaL_exception along with
		// the nil-value message. If a script reads Hero on nil, o is null, the cast yields null,
		// and the property access throws into that catch.
		object o = null;

		try
		{
			// Getters read index 1 with ToObject and no type check. An object of another type
			// surfaces as an InvalidCastException from the cast and is reported through the same
			// catch.
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			MUEngine.Entity ret = obj.Hero;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Hero on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CameraEnableCurFrame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			bool ret = obj.CameraEnableCurFrame;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraEnableCurFrame on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CameraCurFrame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			UnityEngine.Camera ret = obj.CameraCurFrame;
			// The Camera is pushed with PushSealed, while get_Hero pushes its Entity with
			// PushObject.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraCurFrame on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CameraPosCurFrame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			UnityEngine.Vector3 ret = obj.CameraPosCurFrame;
			// Vector3 is a struct, so the script receives a copy. Changing it in Lua does not
			// change the value held by the scene.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraPosCurFrame on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CameraForwardCurFrame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			UnityEngine.Vector3 ret = obj.CameraForwardCurFrame;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraForwardCurFrame on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UIHeadSet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			bool ret = obj.UIHeadSet;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UIHeadSet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UIDamageSet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			bool ret = obj.UIDamageSet;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UIDamageSet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UIHeadScreenWidth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			float ret = obj.UIHeadScreenWidth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UIHeadScreenWidth on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UIHeadScreenHeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			float ret = obj.UIHeadScreenHeight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UIHeadScreenHeight on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UIDamageScreenWidth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			float ret = obj.UIDamageScreenWidth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UIDamageScreenWidth on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UIDamageScreenHeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			float ret = obj.UIDamageScreenHeight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UIDamageScreenHeight on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_HaveTarget(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			bool ret = obj.HaveTarget;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HaveTarget on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CameraTargetPosCurFrame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			UnityEngine.Vector3 ret = obj.CameraTargetPosCurFrame;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraTargetPosCurFrame on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_HeadFovScale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			// Like the other float getters, the value is pushed as a Lua number, so scripts see it
			// as a double.
			float ret = obj.HeadFovScale;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HeadFovScale on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Hero(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MUEngine.MUGameScene obj = (MUEngine.MUGameScene)o;
			// The new value must be an Entity at index 2, checked with CheckObject. The scene at
			// index 1 is not type-checked, same as the getters, so a nil scene reaches the catch
			// with o still null.
			MUEngine.Entity arg0 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 2);
			obj.Hero = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Hero on a nil value");
		}
	}
}
