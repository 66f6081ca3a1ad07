/*
 * Exposes MUEngine.MUCamera to Lua scripts through the ToLua binding layer. Register declares the
 * class, its base type, and every method and property name a script may use, each bound to one
 * static callback in this class. Every callback reads the camera from Lua stack slot 1 and its
 * arguments from the slots after it, forwards them to the camera, pushes any result, and returns
 * how many values it pushed. Overloaded methods are told apart only by argument count from
 * lua_gettop, never by argument type. Each callback catches any C# exception and hands it to
 * toluaL_exception, which raises it as a Lua error. Register has to run against a LuaState before
 * scripts can reach MUCamera by name.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds only static members and no state of its own, so the callbacks share nothing between calls
/// beyond what lives on the camera object itself.
/// </summary>
public class MUEngine_MUCameraWrap
{
	/// <summary>
	/// Lua can reach only the names registered here; a public C# member of MUCamera that is left
	/// out of this list stays invisible to scripts. Each string is the name seen in Lua, and the
	/// delegate is the callback that runs for it.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing MUCameraInstAgent as the base type chains this class to that type's
		// registration, so a lookup that misses here continues on the base class. All
		// registrations below must come before EndClass.
		L.BeginClass(typeof(MUEngine.MUCamera), typeof(MUEngine.MUCameraInstAgent));
		// Scripts call these with colon syntax, as in cam:LateUpdate(), which puts the camera in
		// slot 1. That is why every argument count checked in the callbacks includes the camera
		// itself.
		L.RegFunction("LateUpdate", LateUpdate);
		L.RegFunction("CacheValue", CacheValue);
		L.RegFunction("CacheValueOffset", CacheValueOffset);
		L.RegFunction("ForceSetEnterSceneParam", ForceSetEnterSceneParam);
		L.RegFunction("SetCullingMask", SetCullingMask);
		L.RegFunction("EnterScene", EnterScene);
		L.RegFunction("SetShift", SetShift);
		L.RegFunction("SmoothRadius", SmoothRadius);
		L.RegFunction("SmoothY", SmoothY);
		L.RegFunction("SmoothAngle", SmoothAngle);
		L.RegFunction("InterruptSmooth", InterruptSmooth);
		L.RegFunction("Shake", Shake);
		L.RegFunction("IsPosVisible", IsPosVisible);
		L.RegFunction("IsPosZVisible", IsPosZVisible);
		L.RegFunction("IsAABBVisible", IsAABBVisible);
		L.RegFunction("WorldToViewportPoint", WorldToViewportPoint);
		L.RegFunction("LookAt", LookAt);
		L.RegFunction("LookAtPos", LookAtPos);
		L.RegFunction("ChangeLookAt", ChangeLookAt);
		L.RegFunction("DisableMoveCameras", DisableMoveCameras);
		L.RegFunction("ResetToDefault", ResetToDefault);
		L.RegFunction("EnterZoom", EnterZoom);
		L.RegFunction("PlayIntroAnimation", PlayIntroAnimation);
		L.RegFunction("Update", Update);
		L.RegFunction("Pinch", Pinch);
		L.RegFunction("PinchOut", PinchOut);
		L.RegFunction("PinchIn", PinchIn);
		L.RegFunction("PinchEnd", PinchEnd);
		L.RegFunction("Swipe", Swipe);
		L.RegFunction("OnSwipeEnd", OnSwipeEnd);
		L.RegFunction("OnSwipeStart", OnSwipeStart);
		L.RegFunction("SetCameraToStage", SetCameraToStage);
		L.RegFunction("GetCurCameraStage", GetCurCameraStage);
		L.RegFunction("GetStageByStartingDistance", GetStageByStartingDistance);
		L.RegFunction("SetCameraParam", SetCameraParam);
		L.RegFunction("RevertCameraParam", RevertCameraParam);
		L.RegFunction("BeginCameraMove", BeginCameraMove);
		L.RegFunction("AddCameraPosition", AddCameraPosition);
		L.RegFunction("EndCameraMove", EndCameraMove);
		L.RegFunction("BeginCameraFollow", BeginCameraFollow);
		L.RegFunction("EndCameraFollow", EndCameraFollow);
		L.RegFunction("EnableUpdate", EnableUpdate);
		L.RegFunction("SetCameraParamEx", SetCameraParamEx);
		L.RegFunction("EnterFightCameraSetting", EnterFightCameraSetting);
		L.RegFunction("SetFightTarget", SetFightTarget);
		L.RegFunction("SetCameraSmoothMove", SetCameraSmoothMove);
		L.RegFunction("SetVHSSpeed", SetVHSSpeed);
		L.RegFunction("SetCameraMoveSpeed", SetCameraMoveSpeed);
		L.RegFunction("GetDirection", GetDirection);
		// New is the constructor entry, so MUCamera.New() from Lua runs _CreateMUEngine_MUCamera.
		L.RegFunction("New", _CreateMUEngine_MUCamera);
		// Makes tostring(cam) in Lua go through ToLua's shared op_ToString helper rather than
		// through a callback in this class.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// A null getter or setter makes a field one-way. LightFaceEffect, GameObject, TargetHeight
		// and LookAtTarget can only be read, and OffsetSmooth can only be written.
		L.RegVar("LightFaceEffect", get_LightFaceEffect, null);
		// OnMainCameraReseted, OnMainCameraPosChange, OnCameraSwipeFinished and
		// OnCameraPinchFinished hold delegates. Their setters turn a Lua function into the
		// matching C# Action type.
		L.RegVar("OnMainCameraReseted", get_OnMainCameraReseted, set_OnMainCameraReseted);
		L.RegVar("OnMainCameraPosChange", get_OnMainCameraPosChange, set_OnMainCameraPosChange);
		L.RegVar("Camera", get_Camera, set_Camera);
		L.RegVar("MoveCamera", get_MoveCamera, set_MoveCamera);
		L.RegVar("Position", get_Position, set_Position);
		L.RegVar("LocalPosition", get_LocalPosition, set_LocalPosition);
		L.RegVar("GameObject", get_GameObject, null);
		L.RegVar("Rotation", get_Rotation, set_Rotation);
		L.RegVar("Fov", get_Fov, set_Fov);
		L.RegVar("Near", get_Near, set_Near);
		L.RegVar("Far", get_Far, set_Far);
		L.RegVar("TargetHeight", get_TargetHeight, null);
		L.RegVar("TargetHeightDefault", get_TargetHeightDefault, set_TargetHeightDefault);
		L.RegVar("Radius", get_Radius, set_Radius);
		L.RegVar("MaxRadius", get_MaxRadius, set_MaxRadius);
		L.RegVar("Y", get_Y, set_Y);
		L.RegVar("YOffset", get_YOffset, set_YOffset);
		L.RegVar("Angle", get_Angle, set_Angle);
		L.RegVar("Offset", get_Offset, set_Offset);
		L.RegVar("OffsetSmooth", null, set_OffsetSmooth);
		L.RegVar("EnableTouch", get_EnableTouch, set_EnableTouch);
		L.RegVar("EnableControl", get_EnableControl, set_EnableControl);
		L.RegVar("OnCameraSwipeFinished", get_OnCameraSwipeFinished, set_OnCameraSwipeFinished);
		L.RegVar("OnCameraPinchFinished", get_OnCameraPinchFinished, set_OnCameraPinchFinished);
		L.RegVar("LookAtTarget", get_LookAtTarget, null);
		L.RegVar("LookAtOffset", get_LookAtOffset, set_LookAtOffset);
		L.RegVar("IsSmooth", get_IsSmooth, set_IsSmooth);
		L.RegVar("CamIdx", get_CamIdx, set_CamIdx);
		// Closes the class table that BeginClass opened. Registrations placed after this call
		// would not belong to MUCamera.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native-callable LuaCSFunction, which AOT
	/// platforms need in order to hand a function pointer to the Lua runtime.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMUEngine_MUCamera(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack. A dot call such as
			// MUCamera.New() leaves none, so zero is the only count this constructor accepts.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				MUEngine.MUCamera o = new MUEngine.MUCamera();
				// PushObject wraps the new C# reference as Lua userdata, so the script receives a
				// handle to the camera rather than a copy of it.
				ToLua.PushObject(L, (object)o);
				// The returned count tells Lua how many stack values are results. Here the single
				// result is the new camera.
				return 1;
			}
			// Any argument count other than zero raises a Lua error with this message instead of
			// building a camera.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUEngine.MUCamera.New");
		}
		catch (Exception e)
		{
			// Turns the C# exception into a Lua error, so the exception does not unwind through
			// native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LateUpdate(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly one value is present. A dot call
			// such as cam.LateUpdate() with no receiver fails here.
			ToLua.CheckArgsCount(L, 1);
			// The call after this line goes through an MUBaseComponent-typed reference. Under C#
			// rules, a virtual override on MUCamera would still run, but a method that merely
			// hides the base one would not.
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			((MUEngine.Implement.MUBaseComponent)mUCamera).LateUpdate();
			// Returning 0 means nothing was pushed, so the Lua call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CacheValue(IntPtr L)
	{
		try
		{
			// Four slots: the camera, then val, val2 and ignoreSmoothWhenSpaceLt in that order,
			// all numbers.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// luaL_checknumber raises a Lua error for a non-numeric argument. The Lua double is
			// narrowed to float, so a value such as 0.1 arrives as the nearest float, not the
			// exact double.
			float val = (float)LuaDLL.luaL_checknumber(L, 2);
			float val2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float ignoreSmoothWhenSpaceLt = (float)LuaDLL.luaL_checknumber(L, 4);
			mUCamera.CacheValue(val, val2, ignoreSmoothWhenSpaceLt);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CacheValueOffset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// ToVector3 reads slot 2 as a Lua Vector3 value and builds the Unity struct passed to
			// CacheValueOffset.
			UnityEngine.Vector3 ofs = ToLua.ToVector3(L, 2);
			mUCamera.CacheValueOffset(ofs);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ForceSetEnterSceneParam(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// Slots 2 and 3 are read with luaL_checkboolean, so they must be Lua booleans. A
			// number such as 1 is not accepted in place of true.
			bool hasLastPosition = LuaDLL.luaL_checkboolean(L, 2);
			bool ignoreSmoothWhenSpaceLt = LuaDLL.luaL_checkboolean(L, 3);
			mUCamera.ForceSetEnterSceneParam(hasLastPosition, ignoreSmoothWhenSpaceLt);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCullingMask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// The cast truncates toward zero, so a Lua value of 5.9 becomes mask 5. Bit masks
			// should be passed as whole numbers.
			int mask = (int)LuaDLL.luaL_checknumber(L, 2);
			// bExclude is forwarded unchanged, so how the mask is applied is decided inside
			// SetCullingMask.
			bool bExclude = LuaDLL.luaL_checkboolean(L, 3);
			mUCamera.SetCullingMask(mask, bExclude);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnterScene(IntPtr L)
	{
		try
		{
			// Only the camera is expected here; EnterScene takes no arguments from Lua.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			mUCamera.EnterScene();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetShift(IntPtr L)
	{
		try
		{
			// SetShift, SmoothRadius, SmoothY and SmoothAngle share this layout: val in slot 2,
			// val2 in slot 3, smoothTime in slot 4. For example, cam:SetShift(1, 2, 0.5) passes
			// val=1, val2=2, smoothTime=0.5.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			float val = (float)LuaDLL.luaL_checknumber(L, 2);
			float val2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float smoothTime = (float)LuaDLL.luaL_checknumber(L, 4);
			mUCamera.SetShift(val, val2, smoothTime);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SmoothRadius(IntPtr L)
	{
		try
		{
			// Same four-slot layout as SetShift. Any missing argument makes CheckArgsCount fail
			// before the camera is touched.
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			float val = (float)LuaDLL.luaL_checknumber(L, 2);
			float val2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float smoothTime = (float)LuaDLL.luaL_checknumber(L, 4);
			mUCamera.SmoothRadius(val, val2, smoothTime);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SmoothY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			float val = (float)LuaDLL.luaL_checknumber(L, 2);
			float val2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float smoothTime = (float)LuaDLL.luaL_checknumber(L, 4);
			mUCamera.SmoothY(val, val2, smoothTime);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SmoothAngle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			float val = (float)LuaDLL.luaL_checknumber(L, 2);
			float val2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float smoothTime = (float)LuaDLL.luaL_checknumber(L, 4);
			mUCamera.SmoothAngle(val, val2, smoothTime);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InterruptSmooth(IntPtr L)
	{
		try
		{
			// Takes no arguments besides the camera and forwards straight to InterruptSmooth.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			mUCamera.InterruptSmooth();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Shake(IntPtr L)
	{
		try
		{
			// Five slots: the camera, then speed, offset, holdTime and speedPerSecond, read in
			// that order and all narrowed to float.
			ToLua.CheckArgsCount(L, 5);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			float speed = (float)LuaDLL.luaL_checknumber(L, 2);
			float offset = (float)LuaDLL.luaL_checknumber(L, 3);
			float holdTime = (float)LuaDLL.luaL_checknumber(L, 4);
			float speedPerSecond = (float)LuaDLL.luaL_checknumber(L, 5);
			mUCamera.Shake(speed, offset, holdTime, speedPerSecond);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsPosVisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// The Vector3 point comes from slot 2. The boolean result is pushed below as a Lua
			// boolean.
			UnityEngine.Vector3 pt = ToLua.ToVector3(L, 2);
			bool b = mUCamera.IsPosVisible(pt);
			LuaDLL.lua_pushboolean(L, b);
			// One result is returned: the boolean that lua_pushboolean left on the stack.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsPosZVisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			UnityEngine.Vector3 pt = ToLua.ToVector3(L, 2);
			bool b = mUCamera.IsPosZVisible(pt);
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsAABBVisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// ToBounds turns the Lua Bounds value in slot 2 into a UnityEngine.Bounds for the
			// visibility test.
			UnityEngine.Bounds b = ToLua.ToBounds(L, 2);
			bool b2 = mUCamera.IsAABBVisible(b);
			LuaDLL.lua_pushboolean(L, b2);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WorldToViewportPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			UnityEngine.Vector3 worldPoint = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 v = mUCamera.WorldToViewportPoint(worldPoint);
			// ToLua.Push sends the Vector3 back as a Lua Vector3 value, and the callback returns 1
			// for that single result.
			ToLua.Push(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LookAt(IntPtr L)
	{
		try
		{
			// LookAt is overloaded, and the branch is chosen by count alone. Two values call
			// LookAt(Entity); three values call LookAt(Vector3, Vector3).
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				// With two values, slot 2 must be an Entity. Passing only a Vector3 gives two
				// values as well, so CheckObject<Entity> rejects it with a Lua error.
				MUEngine.Entity target = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 2);
				mUCamera.LookAt(target);
				return 0;
			}
			if (num == 3)
			{
				MUEngine.MUCamera mUCamera2 = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				UnityEngine.Vector3 target2 = ToLua.ToVector3(L, 2);
				// The second Vector3 in slot 3 becomes the look offset of the position-based
				// overload.
				UnityEngine.Vector3 lookoffset = ToLua.ToVector3(L, 3);
				mUCamera2.LookAt(target2, lookoffset);
				return 0;
			}
			// Any other count, including a dot call with no receiver, ends here with a Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUCamera.LookAt");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LookAtPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// Unlike LookAt, LookAtPos takes a position only. Exactly the camera and one Vector3
			// must be given.
			UnityEngine.Vector3 target = ToLua.ToVector3(L, 2);
			mUCamera.LookAtPos(target);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeLookAt(IntPtr L)
	{
		try
		{
			// Two values call ChangeLookAt(target); three add a numeric lerp in slot 3. In both
			// branches slot 2 must be an Entity.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				MUEngine.Entity target = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 2);
				mUCamera.ChangeLookAt(target);
				return 0;
			}
			if (num == 3)
			{
				MUEngine.MUCamera mUCamera2 = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				MUEngine.Entity target2 = (MUEngine.Entity)ToLua.CheckObject<MUEngine.Entity>(L, 2);
				// lerp is narrowed to float and forwarded unchanged. The range it should fall in
				// is decided by ChangeLookAt itself.
				float lerp = (float)LuaDLL.luaL_checknumber(L, 3);
				mUCamera2.ChangeLookAt(target2, lerp);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUCamera.ChangeLookAt");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DisableMoveCameras(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The following call is made through the MUCameraInstAgent base type, so it runs the
			// DisableMoveCameras reachable on that type.
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			((MUEngine.MUCameraInstAgent)mUCamera).DisableMoveCameras();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResetToDefault(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// As with DisableMoveCameras, ResetToDefault is invoked through the MUCameraInstAgent
			// reference on the next line.
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			((MUEngine.MUCameraInstAgent)mUCamera).ResetToDefault();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnterZoom(IntPtr L)
	{
		try
		{
			// One number calls EnterZoom(zoomInRadius). Two numbers add zoomSmoothTime, for
			// example cam:EnterZoom(5, 0.3).
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				float zoomInRadius = (float)LuaDLL.luaL_checknumber(L, 2);
				mUCamera.EnterZoom(zoomInRadius);
				return 0;
			}
			if (num == 3)
			{
				MUEngine.MUCamera mUCamera2 = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				float zoomInRadius2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float zoomSmoothTime = (float)LuaDLL.luaL_checknumber(L, 3);
				mUCamera2.EnterZoom(zoomInRadius2, zoomSmoothTime);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUCamera.EnterZoom");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayIntroAnimation(IntPtr L)
	{
		try
		{
			// No arguments are passed on; the camera runs its intro animation with its own
			// settings.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			mUCamera.PlayIntroAnimation();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Like LateUpdate, the next call goes through an MUBaseComponent-typed reference, so
			// only a virtual override on MUCamera replaces the base behaviour.
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			((MUEngine.Implement.MUBaseComponent)mUCamera).Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Pinch(IntPtr L)
	{
		try
		{
			// Pinch takes no values from Lua. PinchOut and PinchIn below each take one number.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			mUCamera.Pinch();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PinchOut(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// Slot 2 is the single numeric amount handed to PinchOut, narrowed to float.
			float val = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.PinchOut(val);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PinchIn(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// Mirrors PinchOut, forwarding one float taken from slot 2.
			float val = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.PinchIn(val);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PinchEnd(IntPtr L)
	{
		try
		{
			// Takes no arguments besides the camera and forwards straight to PinchEnd.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			mUCamera.PinchEnd();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Swipe(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// ToVector2 reads slot 2 as a Lua Vector2, the screen-space position given to Swipe.
			UnityEngine.Vector2 pos = ToLua.ToVector2(L, 2);
			mUCamera.Swipe(pos);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnSwipeEnd(IntPtr L)
	{
		try
		{
			// OnSwipeEnd takes no position, unlike OnSwipeStart and Swipe.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			mUCamera.OnSwipeEnd();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnSwipeStart(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// Takes the same Vector2 layout as Swipe.
			UnityEngine.Vector2 pos = ToLua.ToVector2(L, 2);
			mUCamera.OnSwipeStart(pos);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCameraToStage(IntPtr L)
	{
		try
		{
			// One number calls SetCameraToStage(stage). Adding a boolean calls the isUseMaxDis
			// overload instead.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				// The stage is truncated toward zero, so 2.0 and 2.7 both select stage 2.
				int stage = (int)LuaDLL.luaL_checknumber(L, 2);
				mUCamera.SetCameraToStage(stage);
				return 0;
			}
			if (num == 3)
			{
				MUEngine.MUCamera mUCamera2 = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				int stage2 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool isUseMaxDis = LuaDLL.luaL_checkboolean(L, 3);
				mUCamera2.SetCameraToStage(stage2, isUseMaxDis);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUCamera.SetCameraToStage");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetCurCameraStage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			int curCameraStage = mUCamera.GetCurCameraStage();
			// lua_pushinteger returns the stage as a Lua integer rather than a float.
			LuaDLL.lua_pushinteger(L, curCameraStage);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetStageByStartingDistance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// The distance is a float. The stage chosen for it comes back as an integer through
			// lua_pushinteger.
			float dis = (float)LuaDLL.luaL_checknumber(L, 2);
			int stageByStartingDistance = mUCamera.GetStageByStartingDistance(dis);
			LuaDLL.lua_pushinteger(L, stageByStartingDistance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCameraParam(IntPtr L)
	{
		try
		{
			// Nine slots: the camera, smoothY, smoothAngle and smoothRadius in slots 2 to 4, a
			// Vector3 shift in slot 5, then shiftSmoothTime, cameraDirection, targetHeight and fov
			// in slots 6 to 9.
			ToLua.CheckArgsCount(L, 9);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			float smoothY = (float)LuaDLL.luaL_checknumber(L, 2);
			float smoothAngle = (float)LuaDLL.luaL_checknumber(L, 3);
			float smoothRadius = (float)LuaDLL.luaL_checknumber(L, 4);
			UnityEngine.Vector3 shift = ToLua.ToVector3(L, 5);
			float shiftSmoothTime = (float)LuaDLL.luaL_checknumber(L, 6);
			float cameraDirection = (float)LuaDLL.luaL_checknumber(L, 7);
			float targetHeight = (float)LuaDLL.luaL_checknumber(L, 8);
			float fov = (float)LuaDLL.luaL_checknumber(L, 9);
			mUCamera.SetCameraParam(smoothY, smoothAngle, smoothRadius, shift, shiftSmoothTime, cameraDirection, targetHeight, fov);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RevertCameraParam(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// The one numeric argument is forwarded unchanged as smoothTimeFactor.
			float smoothTimeFactor = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.RevertCameraParam(smoothTimeFactor);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BeginCameraMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// Takes no arguments besides the camera and forwards straight to BeginCameraMove.
			mUCamera.BeginCameraMove();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddCameraPosition(IntPtr L)
	{
		try
		{
			// Seven slots: x, y and z as separate numbers in slots 2 to 4, an offset Vector3 in
			// slot 5, then speed and smoothCoefficient in slots 6 and 7.
			ToLua.CheckArgsCount(L, 7);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			float x = (float)LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaDLL.luaL_checknumber(L, 4);
			UnityEngine.Vector3 offset = ToLua.ToVector3(L, 5);
			float speed = (float)LuaDLL.luaL_checknumber(L, 6);
			float smoothCoefficient = (float)LuaDLL.luaL_checknumber(L, 7);
			mUCamera.AddCameraPosition(x, y, z, offset, speed, smoothCoefficient);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EndCameraMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// The single numeric argument is forwarded as the duration given to EndCameraMove.
			float duration = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.EndCameraMove(duration);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BeginCameraFollow(IntPtr L)
	{
		try
		{
			// Each extra argument selects the next overload. One value calls BeginCameraFollow(),
			// two add angle, three add pitch, four add radius, and five add smoothTimeFactor. For
			// example, cam:BeginCameraFollow(45, 30) has three values, so angle=45 and pitch=30.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				mUCamera.BeginCameraFollow();
				return 0;
			}
			if (num == 2)
			{
				MUEngine.MUCamera mUCamera2 = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				float angle = (float)LuaDLL.luaL_checknumber(L, 2);
				mUCamera2.BeginCameraFollow(angle);
				return 0;
			}
			if (num == 3)
			{
				MUEngine.MUCamera mUCamera3 = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				float angle2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float pitch = (float)LuaDLL.luaL_checknumber(L, 3);
				mUCamera3.BeginCameraFollow(angle2, pitch);
				return 0;
			}
			if (num == 4)
			{
				MUEngine.MUCamera mUCamera4 = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				float angle3 = (float)LuaDLL.luaL_checknumber(L, 2);
				float pitch2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float radius = (float)LuaDLL.luaL_checknumber(L, 4);
				mUCamera4.BeginCameraFollow(angle3, pitch2, radius);
				return 0;
			}
			if (num == 5)
			{
				MUEngine.MUCamera mUCamera5 = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				float angle4 = (float)LuaDLL.luaL_checknumber(L, 2);
				float pitch3 = (float)LuaDLL.luaL_checknumber(L, 3);
				float radius2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float smoothTimeFactor = (float)LuaDLL.luaL_checknumber(L, 5);
				mUCamera5.BeginCameraFollow(angle4, pitch3, radius2, smoothTimeFactor);
				return 0;
			}
			// A dot call with no receiver, or six or more values, matches no branch and raises
			// this error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUCamera.BeginCameraFollow");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EndCameraFollow(IntPtr L)
	{
		try
		{
			// Takes no arguments besides the camera and forwards straight to EndCameraFollow.
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			mUCamera.EndCameraFollow();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnableUpdate(IntPtr L)
	{
		try
		{
			// Two values call EnableUpdate(bool). Three add a numeric time in slot 3, for example
			// cam:EnableUpdate(false, 1.5).
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				bool enableUpdate = LuaDLL.luaL_checkboolean(L, 2);
				mUCamera.EnableUpdate(enableUpdate);
				return 0;
			}
			if (num == 3)
			{
				MUEngine.MUCamera mUCamera2 = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
				bool enableUpdate2 = LuaDLL.luaL_checkboolean(L, 2);
				float time = (float)LuaDLL.luaL_checknumber(L, 3);
				mUCamera2.EnableUpdate(enableUpdate2, time);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUCamera.EnableUpdate");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCameraParamEx(IntPtr L)
	{
		try
		{
			// Twelve slots. Booleans sit in slot 2 (isSet) and slot 7 (isShift); every other slot
			// after the camera is a number. Putting a number where a boolean belongs raises an
			// error from luaL_checkboolean.
			ToLua.CheckArgsCount(L, 12);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			bool isSet = LuaDLL.luaL_checkboolean(L, 2);
			float smoothY = (float)LuaDLL.luaL_checknumber(L, 3);
			float smoothAngle = (float)LuaDLL.luaL_checknumber(L, 4);
			float smoothRadius = (float)LuaDLL.luaL_checknumber(L, 5);
			float smoothRadiusMin = (float)LuaDLL.luaL_checknumber(L, 6);
			bool isShift = LuaDLL.luaL_checkboolean(L, 7);
			// shiftX and shiftZ come as two separate numbers here, whereas SetCameraParam takes
			// its shift as one Vector3.
			float shiftX = (float)LuaDLL.luaL_checknumber(L, 8);
			float shiftZ = (float)LuaDLL.luaL_checknumber(L, 9);
			float shiftSmoothTime = (float)LuaDLL.luaL_checknumber(L, 10);
			float cameraDirection = (float)LuaDLL.luaL_checknumber(L, 11);
			float targetHeight = (float)LuaDLL.luaL_checknumber(L, 12);
			mUCamera.SetCameraParamEx(isSet, smoothY, smoothAngle, smoothRadius, smoothRadiusMin, isShift, shiftX, shiftZ, shiftSmoothTime, cameraDirection, targetHeight);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnterFightCameraSetting(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// The flag must be a Lua boolean and is forwarded unchanged to
			// EnterFightCameraSetting.
			bool isEnter = LuaDLL.luaL_checkboolean(L, 2);
			mUCamera.EnterFightCameraSetting(isEnter);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetFightTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// Slot 2 must hold a UnityEngine.Transform; CheckObject raises a Lua error for any
			// other type.
			UnityEngine.Transform target = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			mUCamera.SetFightTarget(target);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCameraSmoothMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			float smoothY = (float)LuaDLL.luaL_checknumber(L, 2);
			float smoothAngle = (float)LuaDLL.luaL_checknumber(L, 3);
			float smoothRadius = (float)LuaDLL.luaL_checknumber(L, 4);
			// Five slots: the camera and four numbers, forwarded in the order shown.
			float stageCameraDefualtRotation = (float)LuaDLL.luaL_checknumber(L, 5);
			mUCamera.SetCameraSmoothMove(smoothY, smoothAngle, smoothRadius, stageCameraDefualtRotation);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetVHSSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// Three numbers: offsetX, offsetY and pushScreenSpeed.
			float offsetX = (float)LuaDLL.luaL_checknumber(L, 2);
			float offsetY = (float)LuaDLL.luaL_checknumber(L, 3);
			float pushScreenSpeed = (float)LuaDLL.luaL_checknumber(L, 4);
			mUCamera.SetVHSSpeed(offsetX, offsetY, pushScreenSpeed);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCameraMoveSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// Three numbers, one each for horizontal, vertical and wheel speed, forwarded as
			// floats.
			float horizontal = (float)LuaDLL.luaL_checknumber(L, 2);
			float vertical = (float)LuaDLL.luaL_checknumber(L, 3);
			float wheel = (float)LuaDLL.luaL_checknumber(L, 4);
			mUCamera.SetCameraMoveSpeed(horizontal, vertical, wheel);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetDirection(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)ToLua.CheckObject<MUEngine.MUCamera>(L, 1);
			// The single number is passed to GetDirection, and the Vector3 it returns is pushed
			// back as one result.
			float f = (float)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 direction = mUCamera.GetDirection(f);
			ToLua.Push(L, direction);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LightFaceEffect(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass it to toluaL_exception. The
		// supplied message names the property for the case where the receiver is nil.
		object obj = null;
		try
		{
			// ToObject does no type check. If slot 1 holds another type, the cast below throws
			// InvalidCastException. A null obj passes the cast, and the member access then throws
			// NullReferenceException. The catch raises either one as a Lua error.
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			LightFaceEffect lightFaceEffect = mUCamera.LightFaceEffect;
			// The cast selects the UnityEngine.Object overload of Push for the component value.
			ToLua.Push(L, (UnityEngine.Object)lightFaceEffect);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index LightFaceEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnMainCameraReseted(IntPtr L)
	{
		object obj = null;
		try
		{
			// Getters are called by the Lua indexing machinery, so slot 1 is the camera. No
			// argument count is checked here.
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			Action<UnityEngine.Camera> onMainCameraReseted = mUCamera.OnMainCameraReseted;
			// The stored delegate is pushed back to Lua as it is, whether it was set from Lua or
			// from C#.
			ToLua.Push(L, onMainCameraReseted);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnMainCameraReseted on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnMainCameraPosChange(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			Action<UnityEngine.Vector3> onMainCameraPosChange = mUCamera.OnMainCameraPosChange;
			ToLua.Push(L, onMainCameraPosChange);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnMainCameraPosChange on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Camera(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Camera is read through the MUCameraInstAgent type. PushSealed is used because
			// UnityEngine.Camera is a sealed class.
			UnityEngine.Camera camera = ((MUEngine.MUCameraInstAgent)mUCamera).Camera;
			ToLua.PushSealed(L, camera);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Camera on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MoveCamera(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// MoveCamera is a separate Camera reference from Camera above and is pushed the same
			// way.
			UnityEngine.Camera moveCamera = mUCamera.MoveCamera;
			ToLua.PushSealed(L, moveCamera);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index MoveCamera on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Position(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Position is read through MUCameraInstAgent, like Camera and YOffset.
			UnityEngine.Vector3 position = ((MUEngine.MUCameraInstAgent)mUCamera).Position;
			ToLua.Push(L, position);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Position on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LocalPosition(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// LocalPosition is read from MUCamera directly and returned to Lua as a Vector3 value.
			UnityEngine.Vector3 localPosition = mUCamera.LocalPosition;
			ToLua.Push(L, localPosition);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index LocalPosition on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GameObject(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// GameObject is read-only from Lua. Register gives it no setter.
			UnityEngine.GameObject gameObject = mUCamera.GameObject;
			ToLua.PushSealed(L, gameObject);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index GameObject on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Rotation(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// The rotation is returned as a Lua Quaternion value.
			UnityEngine.Quaternion rotation = mUCamera.Rotation;
			ToLua.Push(L, rotation);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Rotation on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Fov(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float fov = mUCamera.Fov;
			// lua_pushnumber widens the float to a Lua double, so a script may see digits beyond
			// those it assigned, for example 0.1 becomes 0.100000001….
			LuaDLL.lua_pushnumber(L, fov);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Fov on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Near(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float near = mUCamera.Near;
			LuaDLL.lua_pushnumber(L, near);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Near on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Far(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float far = mUCamera.Far;
			LuaDLL.lua_pushnumber(L, far);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Far on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TargetHeight(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// TargetHeight has no setter in Register. Scripts change TargetHeightDefault instead.
			float targetHeight = mUCamera.TargetHeight;
			LuaDLL.lua_pushnumber(L, targetHeight);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index TargetHeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TargetHeightDefault(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float targetHeightDefault = mUCamera.TargetHeightDefault;
			LuaDLL.lua_pushnumber(L, targetHeightDefault);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index TargetHeightDefault on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Radius(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Radius and MaxRadius are each pushed as plain numbers.
			float radius = mUCamera.Radius;
			LuaDLL.lua_pushnumber(L, radius);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Radius on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MaxRadius(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float maxRadius = mUCamera.MaxRadius;
			LuaDLL.lua_pushnumber(L, maxRadius);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index MaxRadius on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Y(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float y = mUCamera.Y;
			LuaDLL.lua_pushnumber(L, y);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Y on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_YOffset(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// YOffset goes through MUCameraInstAgent for both reading and writing.
			float yOffset = ((MUEngine.MUCameraInstAgent)mUCamera).YOffset;
			LuaDLL.lua_pushnumber(L, yOffset);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index YOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Angle(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float angle = mUCamera.Angle;
			LuaDLL.lua_pushnumber(L, angle);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Angle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Offset(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Offset is readable, but OffsetSmooth, registered beside it, has no getter.
			UnityEngine.Vector3 offset = mUCamera.Offset;
			ToLua.Push(L, offset);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Offset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EnableTouch(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Returned as a Lua boolean, so scripts can test it directly in conditions.
			bool enableTouch = mUCamera.EnableTouch;
			LuaDLL.lua_pushboolean(L, enableTouch);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index EnableTouch on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EnableControl(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			bool enableControl = mUCamera.EnableControl;
			LuaDLL.lua_pushboolean(L, enableControl);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index EnableControl on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnCameraSwipeFinished(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Pushes the current swipe-finished callback as a Lua value, whether it was set from
			// Lua or from C#.
			Action onCameraSwipeFinished = mUCamera.OnCameraSwipeFinished;
			ToLua.Push(L, onCameraSwipeFinished);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnCameraSwipeFinished on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnCameraPinchFinished(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			Action onCameraPinchFinished = mUCamera.OnCameraPinchFinished;
			ToLua.Push(L, onCameraPinchFinished);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnCameraPinchFinished on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LookAtTarget(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			MUEngine.Entity lookAtTarget = mUCamera.LookAtTarget;
			// LookAtTarget is pushed with PushObject as a general userdata reference. Register
			// gives it no setter, so scripts change it through LookAt or ChangeLookAt.
			ToLua.PushObject(L, (object)lookAtTarget);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index LookAtTarget on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LookAtOffset(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float lookAtOffset = mUCamera.LookAtOffset;
			LuaDLL.lua_pushnumber(L, lookAtOffset);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index LookAtOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsSmooth(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			bool isSmooth = mUCamera.IsSmooth;
			LuaDLL.lua_pushboolean(L, isSmooth);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsSmooth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CamIdx(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			int camIdx = mUCamera.CamIdx;
			// CamIdx is an int and is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, camIdx);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index CamIdx on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnMainCameraReseted(IntPtr L)
	{
		object obj = null;
		try
		{
			// For an assignment such as cam.OnMainCameraReseted = fn, the camera is in slot 1 and
			// the new value in slot 2.
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// CheckDelegate converts the Lua value in slot 2 into Action<Camera>, raising an error
			// if it cannot.
			Action<UnityEngine.Camera> onMainCameraReseted = (Action<UnityEngine.Camera>)(object)ToLua.CheckDelegate<Action<UnityEngine.Camera>>(L, 2);
			// The property is assigned with = rather than +=.
			mUCamera.OnMainCameraReseted = onMainCameraReseted;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnMainCameraReseted on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnMainCameraPosChange(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			Action<UnityEngine.Vector3> onMainCameraPosChange = (Action<UnityEngine.Vector3>)(object)ToLua.CheckDelegate<Action<UnityEngine.Vector3>>(L, 2);
			mUCamera.OnMainCameraPosChange = onMainCameraPosChange;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnMainCameraPosChange on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Camera(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// The new Camera in slot 2 is checked against typeof(UnityEngine.Camera) before being
			// stored through the MUCameraInstAgent type.
			UnityEngine.Camera camera = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			((MUEngine.MUCameraInstAgent)mUCamera).Camera = camera;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Camera on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_MoveCamera(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Same check as the Camera setter, but the value is stored in MoveCamera on MUCamera
			// itself.
			UnityEngine.Camera moveCamera = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			mUCamera.MoveCamera = moveCamera;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index MoveCamera on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Position(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Slot 2 is read as a Vector3, then written through the MUCameraInstAgent Position
			// property.
			UnityEngine.Vector3 position = ToLua.ToVector3(L, 2);
			((MUEngine.MUCameraInstAgent)mUCamera).Position = position;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Position on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_LocalPosition(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			UnityEngine.Vector3 localPosition = ToLua.ToVector3(L, 2);
			mUCamera.LocalPosition = localPosition;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index LocalPosition on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Rotation(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// ToQuaternion reads the Lua Quaternion value in slot 2.
			UnityEngine.Quaternion rotation = ToLua.ToQuaternion(L, 2);
			mUCamera.Rotation = rotation;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Rotation on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Fov(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// luaL_checknumber rejects a non-number here. The double is narrowed to float before
			// Fov is set.
			float fov = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.Fov = fov;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Fov on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Near(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float near = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.Near = near;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Near on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Far(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float far = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.Far = far;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Far on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_TargetHeightDefault(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// TargetHeightDefault is writable even though TargetHeight is read-only.
			float targetHeightDefault = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.TargetHeightDefault = targetHeightDefault;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index TargetHeightDefault on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Radius(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float radius = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.Radius = radius;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Radius on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_MaxRadius(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float maxRadius = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.MaxRadius = maxRadius;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index MaxRadius on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Y(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float y = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.Y = y;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Y on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_YOffset(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Checked as a number, narrowed to float, then written through the MUCameraInstAgent
			// YOffset property.
			float yOffset = (float)LuaDLL.luaL_checknumber(L, 2);
			((MUEngine.MUCameraInstAgent)mUCamera).YOffset = yOffset;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index YOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Angle(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			float angle = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.Angle = angle;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Angle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Offset(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			UnityEngine.Vector3 offset = ToLua.ToVector3(L, 2);
			mUCamera.Offset = offset;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Offset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OffsetSmooth(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// OffsetSmooth is write-only from Lua. Scripts read Offset instead.
			UnityEngine.Vector3 offsetSmooth = ToLua.ToVector3(L, 2);
			mUCamera.OffsetSmooth = offsetSmooth;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OffsetSmooth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EnableTouch(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Slot 2 must be a Lua boolean; luaL_checkboolean raises an error for other types.
			bool enableTouch = LuaDLL.luaL_checkboolean(L, 2);
			mUCamera.EnableTouch = enableTouch;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index EnableTouch on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EnableControl(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			bool enableControl = LuaDLL.luaL_checkboolean(L, 2);
			mUCamera.EnableControl = enableControl;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index EnableControl on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnCameraSwipeFinished(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Converts the Lua value into a plain Action and assigns it with =, as the other
			// delegate setters do.
			Action onCameraSwipeFinished = (Action)(object)ToLua.CheckDelegate<Action>(L, 2);
			mUCamera.OnCameraSwipeFinished = onCameraSwipeFinished;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnCameraSwipeFinished on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnCameraPinchFinished(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			Action onCameraPinchFinished = (Action)(object)ToLua.CheckDelegate<Action>(L, 2);
			mUCamera.OnCameraPinchFinished = onCameraPinchFinished;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnCameraPinchFinished on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_LookAtOffset(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// LookAtOffset is a single float, unlike the Vector3 offset accepted by LookAt.
			float lookAtOffset = (float)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.LookAtOffset = lookAtOffset;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index LookAtOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsSmooth(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// Slot 2 must be a Lua boolean.
			bool isSmooth = LuaDLL.luaL_checkboolean(L, 2);
			mUCamera.IsSmooth = isSmooth;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsSmooth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CamIdx(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUEngine.MUCamera mUCamera = (MUEngine.MUCamera)obj;
			// The cast truncates toward zero, so assigning 1.9 from Lua stores 1 in CamIdx.
			int camIdx = (int)LuaDLL.luaL_checknumber(L, 2);
			mUCamera.CamIdx = camIdx;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index CamIdx on a nil value");
		}
	}
}
