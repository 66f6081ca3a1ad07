/*
 * Exposes MUEngine.MUActorEntity to Lua through tolua. Register builds a class table whose base is
 * Entity and binds each Lua-visible name to a static callback that receives the raw Lua state
 * pointer. Every callback follows one path: check the argument count, fetch the receiver from
 * stack slot 1 as an MUActorEntity, read any further arguments, call the engine method, push
 * results, and return how many values were pushed. Managed exceptions are caught in each callback
 * and turned into Lua errors by toluaL_exception, so they never unwind through the native Lua
 * stack. Register must have run on a state before scripts on it can call any of these names.
 */
using System;
using LuaInterface;

public partial class MUEngine_MUActorEntityWrap
{
	/// <summary>
	/// Installs the class table on the given state. Each RegFunction pairs a Lua name with a
	/// callback, and each RegVar pairs a property name with a getter and an optional setter.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing Entity as the base lets Lua look up members not registered here in Entity's
		// table. Every RegFunction and RegVar up to EndClass lands in this class table, so the
		// order BeginClass, registrations, EndClass has to hold.
		L.BeginClass(typeof(MUEngine.MUActorEntity), typeof(MUEngine.Entity), null);
		// Lua resolves these names case-sensitively by exact string, so the first argument is the
		// name scripts must use. It need not match the C# method name in style or spelling.
		L.RegFunction("GetMoveDir", new LuaCSFunction(GetMoveDir));
		L.RegFunction("GetMovePath", new LuaCSFunction(GetMovePath));
		L.RegFunction("GetCurMovePath", new LuaCSFunction(GetCurMovePath));
		L.RegFunction("GetMoveTargetPos", new LuaCSFunction(GetMoveTargetPos));
		L.RegFunction("CheckPositionPlaceType", new LuaCSFunction(CheckPositionPlaceType));
		L.RegFunction("CheckPositionForFly", new LuaCSFunction(CheckPositionForFly));
		L.RegFunction("CheckSurfacePosition", new LuaCSFunction(CheckSurfacePosition));
		L.RegFunction("CheckAndSetPosition", new LuaCSFunction(CheckAndSetPosition));
		L.RegFunction("CheckPosition", new LuaCSFunction(CheckPosition));
		L.RegFunction("DoLoadedAllElements", new LuaCSFunction(DoLoadedAllElements));
		L.RegFunction("Pause", new LuaCSFunction(Pause));
		L.RegFunction("Update", new LuaCSFunction(Update));
		L.RegFunction("Restart", new LuaCSFunction(Restart));
		L.RegFunction("Destroy", new LuaCSFunction(Destroy));
		L.RegFunction("HeadFaceToTarget", new LuaCSFunction(HeadFaceToTarget));
		L.RegFunction("ClearHeadFaceToTarget", new LuaCSFunction(ClearHeadFaceToTarget));
		L.RegFunction("AddPlayerComponent", new LuaCSFunction(AddPlayerComponent));
		L.RegFunction("SetReceiveShadow", new LuaCSFunction(SetReceiveShadow));
		L.RegFunction("ForceLOD", new LuaCSFunction(ForceLOD));
		L.RegFunction("SetLodGroupEnable", new LuaCSFunction(SetLodGroupEnable));
		L.RegFunction("ChangeFace", new LuaCSFunction(ChangeFace));
		L.RegFunction("ChangeFaceTex", new LuaCSFunction(ChangeFaceTex));
		L.RegFunction("ChangeHairColor", new LuaCSFunction(ChangeHairColor));
		L.RegFunction("ChangeSelfHoldMeshColor", new LuaCSFunction(ChangeSelfHoldMeshColor));
		L.RegFunction("AddComponentEffect", new LuaCSFunction(AddComponentEffect));
		L.RegFunction("DelComponentEffect", new LuaCSFunction(DelComponentEffect));
		L.RegFunction("ClearComponentEffect", new LuaCSFunction(ClearComponentEffect));
		L.RegFunction("GetPlayerComponent", new LuaCSFunction(GetPlayerComponent));
		L.RegFunction("SetComponentVisible", new LuaCSFunction(SetComponentVisible));
		L.RegFunction("GetRenderCanReplaceShader", new LuaCSFunction(GetRenderCanReplaceShader));
		L.RegFunction("RemovePlayerComponent", new LuaCSFunction(RemovePlayerComponent));
		L.RegFunction("ChangeComponentColor", new LuaCSFunction(ChangeComponentColor));
		L.RegFunction("ChangeComponentColorStr", new LuaCSFunction(ChangeComponentColorStr));
		L.RegFunction("SetLayer", new LuaCSFunction(SetLayer));
		L.RegFunction("SetEffectOrderInLayer", new LuaCSFunction(SetEffectOrderInLayer));
		L.RegFunction("MountAttachPlayer", new LuaCSFunction(MountAttachPlayer));
		L.RegFunction("MountRemovePlayer", new LuaCSFunction(MountRemovePlayer));
		L.RegFunction("MountClear", new LuaCSFunction(MountClear));
		L.RegFunction("OnAttachMount", new LuaCSFunction(OnAttachMount));
		L.RegFunction("GetParentMount", new LuaCSFunction(GetParentMount));
		L.RegFunction("SetMoveFlags", new LuaCSFunction(SetMoveFlags));
		L.RegFunction("GetMotionAilityFlags", new LuaCSFunction(GetMotionAilityFlags));
		L.RegFunction("PauseMove", new LuaCSFunction(PauseMove));
		L.RegFunction("RestartMove", new LuaCSFunction(RestartMove));
		L.RegFunction("StopSlerp", new LuaCSFunction(StopSlerp));
		L.RegFunction("MoveSlerp", new LuaCSFunction(MoveSlerp));
		L.RegFunction("GetCurveTarget", new LuaCSFunction(GetCurveTarget));
		L.RegFunction("MoveLinear", new LuaCSFunction(MoveLinear));
		L.RegFunction("MoveCurve", new LuaCSFunction(MoveCurve));
		L.RegFunction("GetCurveDuration", new LuaCSFunction(GetCurveDuration));
		L.RegFunction("SyncCurveSpeed", new LuaCSFunction(SyncCurveSpeed));
		L.RegFunction("GetCurveSpeed", new LuaCSFunction(GetCurveSpeed));
		L.RegFunction("PauseCurveMove", new LuaCSFunction(PauseCurveMove));
		L.RegFunction("ResumeCurveMove", new LuaCSFunction(ResumeCurveMove));
		L.RegFunction("RotateAngle", new LuaCSFunction(RotateAngle));
		L.RegFunction("MoveDir", new LuaCSFunction(MoveDir));
		L.RegFunction("StopMoveDir", new LuaCSFunction(StopMoveDir));
		L.RegFunction("OnJumpEnd", new LuaCSFunction(OnJumpEnd));
		L.RegFunction("MoveStraight", new LuaCSFunction(MoveStraight));
		L.RegFunction("MoveStraightByTime", new LuaCSFunction(MoveStraightByTime));
		L.RegFunction("MoveTo", new LuaCSFunction(MoveTo));
		L.RegFunction("MoveClose", new LuaCSFunction(MoveClose));
		L.RegFunction("StopMove", new LuaCSFunction(StopMove));
		L.RegFunction("MoveToScreenAndGetNear", new LuaCSFunction(MoveToScreenAndGetNear));
		L.RegFunction("ScreenToWorldPos", new LuaCSFunction(ScreenToWorldPos));
		L.RegFunction("GetNearestPoint", new LuaCSFunction(GetNearestPoint));
		L.RegFunction("FollowServerPos", new LuaCSFunction(FollowServerPos));
		L.RegFunction("MoveToPath", new LuaCSFunction(MoveToPath));
		L.RegFunction("MoveToPathCallback", new LuaCSFunction(MoveToPathCallback));
		L.RegFunction("CopyHumanPath", new LuaCSFunction(CopyHumanPath));
		L.RegFunction("AdjustActorRotation", new LuaCSFunction(AdjustActorRotation));
		L.RegFunction("MoveToCallBack", new LuaCSFunction(MoveToCallBack));
		L.RegFunction("MoveToRePath", new LuaCSFunction(MoveToRePath));
		L.RegFunction("MoveToScreen", new LuaCSFunction(MoveToScreen));
		L.RegFunction("MoveToScreenCallback", new LuaCSFunction(MoveToScreenCallback));
		L.RegFunction("MoveToScreenRePath", new LuaCSFunction(MoveToScreenRePath));
		L.RegFunction("PlayActRetGUID", new LuaCSFunction(PlayActRetGUID));
		L.RegFunction("PlayAct", new LuaCSFunction(PlayAct));
		L.RegFunction("PlayActWithoutRet", new LuaCSFunction(PlayActWithoutRet));
		L.RegFunction("PreLoadAct", new LuaCSFunction(PreLoadAct));
		L.RegFunction("PauseAct", new LuaCSFunction(PauseAct));
		L.RegFunction("RestartAct", new LuaCSFunction(RestartAct));
		L.RegFunction("GetActLifeTime", new LuaCSFunction(GetActLifeTime));
		L.RegFunction("StopActByGUID", new LuaCSFunction(StopActByGUID));
		L.RegFunction("StopAct", new LuaCSFunction(StopAct));
		L.RegFunction("InitSoundInfo", new LuaCSFunction(InitSoundInfo));
		L.RegFunction("PlayAudio", new LuaCSFunction(PlayAudio));
		L.RegFunction("StopAudio", new LuaCSFunction(StopAudio));
		L.RegFunction("InterruptRotation", new LuaCSFunction(InterruptRotation));
		L.RegFunction("StartSmoothRotation", new LuaCSFunction(StartSmoothRotation));
		L.RegFunction("AbortSmoothRotation", new LuaCSFunction(AbortSmoothRotation));
		L.RegFunction("PauseAnimation", new LuaCSFunction(PauseAnimation));
		L.RegFunction("RestartAnimation", new LuaCSFunction(RestartAnimation));
		L.RegFunction("ChangeRuntimeController", new LuaCSFunction(ChangeRuntimeController));
		L.RegFunction("SetAnimatorMask", new LuaCSFunction(SetAnimatorMask));
		// Registered in lower camel case, unlike most names here, so scripts must call updateFlags
		// with exactly this casing. The same applies to addMoveFlags and rmMoveFlags further down.
		L.RegFunction("updateFlags", new LuaCSFunction(updateFlags));
		L.RegFunction("GetCurPosFlags", new LuaCSFunction(GetCurPosFlags));
		L.RegFunction("UpdateLayerTick", new LuaCSFunction(UpdateLayerTick));
		// The Lua name is spelled SetAmimatorBool, and scripts must use that exact spelling.
		// Correcting it here would break every script call that uses the current name.
		L.RegFunction("SetAmimatorBool", new LuaCSFunction(SetAmimatorBool));
		L.RegFunction("SetAnimatorInt", new LuaCSFunction(SetAnimatorInt));
		L.RegFunction("SetAnimatorFloat", new LuaCSFunction(SetAnimatorFloat));
		L.RegFunction("PreloadAnim", new LuaCSFunction(PreloadAnim));
		L.RegFunction("PreloadActorAnim", new LuaCSFunction(PreloadActorAnim));
		L.RegFunction("PreloadStory", new LuaCSFunction(PreloadStory));
		L.RegFunction("StoryPlay", new LuaCSFunction(StoryPlay));
		L.RegFunction("StoryPlayInFixedTime", new LuaCSFunction(StoryPlayInFixedTime));
		L.RegFunction("StoryCrossFadeInFixedTime", new LuaCSFunction(StoryCrossFadeInFixedTime));
		L.RegFunction("PlayAnimByAnimator", new LuaCSFunction(PlayAnimByAnimator));
		L.RegFunction("GetLastPlayAnimName", new LuaCSFunction(GetLastPlayAnimName));
		L.RegFunction("CancelAction", new LuaCSFunction(CancelAction));
		L.RegFunction("GetTriggerHash", new LuaCSFunction(GetTriggerHash));
		L.RegFunction("StartFootPrint", new LuaCSFunction(StartFootPrint));
		L.RegFunction("ChangeFootPrintSpeed", new LuaCSFunction(ChangeFootPrintSpeed));
		L.RegFunction("StartAnimationClipControl", new LuaCSFunction(StartAnimationClipControl));
		L.RegFunction("PauseAnimationClipControl", new LuaCSFunction(PauseAnimationClipControl));
		L.RegFunction("ContinueAnimationClipControl", new LuaCSFunction(ContinueAnimationClipControl));
		L.RegFunction("StopAnimationClipControl", new LuaCSFunction(StopAnimationClipControl));
		L.RegFunction("SampleAnimationClip", new LuaCSFunction(SampleAnimationClip));
		L.RegFunction("IsAnimationClipControl", new LuaCSFunction(IsAnimationClipControl));
		L.RegFunction("GetAnimationClipPlayPercent", new LuaCSFunction(GetAnimationClipPlayPercent));
		L.RegFunction("GetAnimationClipLength", new LuaCSFunction(GetAnimationClipLength));
		L.RegFunction("GetAnimationClipName", new LuaCSFunction(GetAnimationClipName));
		L.RegFunction("IsAnimationClipControlPause", new LuaCSFunction(IsAnimationClipControlPause));
		L.RegFunction("GhostBegin", new LuaCSFunction(GhostBegin));
		L.RegFunction("GhostForceEnd", new LuaCSFunction(GhostForceEnd));
		L.RegFunction("StartJump", new LuaCSFunction(StartJump));
		L.RegFunction("ChangeJumpSpeed", new LuaCSFunction(ChangeJumpSpeed));
		L.RegFunction("StopJumpMove", new LuaCSFunction(StopJumpMove));
		L.RegFunction("addMoveFlags", new LuaCSFunction(addMoveFlags));
		L.RegFunction("rmMoveFlags", new LuaCSFunction(rmMoveFlags));
		L.RegFunction("GetID", new LuaCSFunction(GetID));
		L.RegFunction("AddCollider", new LuaCSFunction(AddCollider));
		L.RegFunction("EnableCollider", new LuaCSFunction(EnableCollider));
		L.RegFunction("SetValid", new LuaCSFunction(SetValid));
		L.RegFunction("SetCurrentMount", new LuaCSFunction(SetCurrentMount));
		L.RegFunction("RemoveCurrentMount", new LuaCSFunction(RemoveCurrentMount));
		L.RegFunction("OpenDy", new LuaCSFunction(OpenDy));
		L.RegFunction("CloseDy", new LuaCSFunction(CloseDy));
		L.RegFunction("SetLurk", new LuaCSFunction(SetLurk));
		// New is the Lua-side constructor and routes to the zero-argument wrapper below.
		// __tostring is the metamethod Lua's tostring uses, handled by tolua's shared op_ToString.
		L.RegFunction("New", _CreateMUEngine_MUActorEntity);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// A RegVar makes the name read and written as a field from Lua, for example
		// actor.MoveSpeed = 5. Each access goes through the paired getter or setter callback.
		L.RegVar("SelectTop", new LuaCSFunction(get_SelectTop), new LuaCSFunction(set_SelectTop));
		L.RegVar("OnLoadedAllElements", new LuaCSFunction(get_OnLoadedAllElements), new LuaCSFunction(set_OnLoadedAllElements));
		L.RegVar("MoveSpeed", new LuaCSFunction(get_MoveSpeed), new LuaCSFunction(set_MoveSpeed));
		L.RegVar("MoveSpeedPercent", new LuaCSFunction(get_MoveSpeedPercent), new LuaCSFunction(set_MoveSpeedPercent));
		// A null setter leaves the property readable but gives it no write path from Lua.
		// IsMoving, MoveToFinishCallback, RealRotation, Animator, IsReceiveShadow and
		// CSMountEntity are registered this way.
		L.RegVar("IsMoving", new LuaCSFunction(get_IsMoving), null);
		L.RegVar("MoveToFinishCallback", new LuaCSFunction(get_MoveToFinishCallback), null);
		L.RegVar("CombatStateMove", new LuaCSFunction(get_CombatStateMove), new LuaCSFunction(set_CombatStateMove));
		L.RegVar("PlaceType", new LuaCSFunction(get_PlaceType), new LuaCSFunction(set_PlaceType));
		L.RegVar("NeedCheckPositionWhenPlaceChang", new LuaCSFunction(get_NeedCheckPositionWhenPlaceChang), new LuaCSFunction(set_NeedCheckPositionWhenPlaceChang));
		L.RegVar("CheckHeightType", new LuaCSFunction(get_CheckHeightType), new LuaCSFunction(set_CheckHeightType));
		L.RegVar("HeightOffset", new LuaCSFunction(get_HeightOffset), new LuaCSFunction(set_HeightOffset));
		L.RegVar("ConstHeightOffset", new LuaCSFunction(get_ConstHeightOffset), new LuaCSFunction(set_ConstHeightOffset));
		L.RegVar("RotateUpVector", new LuaCSFunction(get_RotateUpVector), new LuaCSFunction(set_RotateUpVector));
		L.RegVar("RotateSmooth", new LuaCSFunction(get_RotateSmooth), new LuaCSFunction(set_RotateSmooth));
		L.RegVar("RotationSpeed", new LuaCSFunction(get_RotationSpeed), new LuaCSFunction(set_RotationSpeed));
		L.RegVar("IsRotationSpeedUniform", new LuaCSFunction(get_IsRotationSpeedUniform), new LuaCSFunction(set_IsRotationSpeedUniform));
		L.RegVar("RealRotation", new LuaCSFunction(get_RealRotation), null);
		L.RegVar("Animator", new LuaCSFunction(get_Animator), null);
		L.RegVar("IgnoreMoveAnimation", new LuaCSFunction(get_IgnoreMoveAnimation), new LuaCSFunction(set_IgnoreMoveAnimation));
		L.RegVar("AnimationSpeed", new LuaCSFunction(get_AnimationSpeed), new LuaCSFunction(set_AnimationSpeed));
		L.RegVar("OnAniEvent", new LuaCSFunction(get_OnAniEvent), new LuaCSFunction(set_OnAniEvent));
		L.RegVar("IsReceiveShadow", new LuaCSFunction(get_IsReceiveShadow), null);
		L.RegVar("ClientDetour", new LuaCSFunction(get_ClientDetour), new LuaCSFunction(set_ClientDetour));
		L.RegVar("OnUserMoveCurve", new LuaCSFunction(get_OnUserMoveCurve), new LuaCSFunction(set_OnUserMoveCurve));
		L.RegVar("OnUserStopCurve", new LuaCSFunction(get_OnUserStopCurve), new LuaCSFunction(set_OnUserStopCurve));
		L.RegVar("OnCloseToGround", new LuaCSFunction(get_OnCloseToGround), new LuaCSFunction(set_OnCloseToGround));
		L.RegVar("OnUserMoveTo", new LuaCSFunction(get_OnUserMoveTo), new LuaCSFunction(set_OnUserMoveTo));
		L.RegVar("OnUserStopMove", new LuaCSFunction(get_OnUserStopMove), new LuaCSFunction(set_OnUserStopMove));
		L.RegVar("OnUserBeginMove", new LuaCSFunction(get_OnUserBeginMove), new LuaCSFunction(set_OnUserBeginMove));
		L.RegVar("OnUserJumpTo", new LuaCSFunction(get_OnUserJumpTo), new LuaCSFunction(set_OnUserJumpTo));
		L.RegVar("OnCollision", new LuaCSFunction(get_OnCollision), new LuaCSFunction(set_OnCollision));
		L.RegVar("CSMountEntity", new LuaCSFunction(get_CSMountEntity), null);
		// Closes the class table opened by BeginClass. Registrations made after this point would
		// not belong to MUActorEntity.
		L.EndClass();
	}

	/// <summary>
	/// Backs MUActorEntity.New from Lua. It accepts only an empty argument list: New() pushes one
	/// new userdata and returns 1, while New(anything) raises an error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateMUEngine_MUActorEntity(IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of values on this call's stack, which is the number of
			// arguments Lua passed.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				MUEngine.MUActorEntity obj = new MUEngine.MUActorEntity();
				// PushObject wraps the new instance as userdata carrying the MUActorEntity class
				// metatable. That metatable is what lets scripts call the functions registered
				// above on the result.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error with this message. The int it returns only
				// satisfies the callback's signature.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUEngine.MUActorEntity.New");
			}
		}
		catch (Exception e)
		{
			// Converts the managed exception into a Lua error. Without this catch, an exception
			// would try to cross the native boundary of the Lua call.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the actor's movement direction to Lua as a single Vector3 value. The argument list
	/// holds only the receiver.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMoveDir(IntPtr L)
	{
		try
		{
			// The count includes the receiver, so a colon call actor:GetMoveDir() passes exactly
			// 1. Any extra argument makes the check raise a Lua error.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua type error if slot 1 is not an MUActorEntity. Calling with
			// a dot instead of a colon, which omits self, fails here or at the count check.
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 o = obj.GetMoveDir();
			// Push for Vector3 converts the struct into tolua's Lua-side vector value rather than
			// a userdata handle.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the List&lt;Vector3&gt; returned by GetMovePath back to Lua. The returned value is
	/// the one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMovePath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Collections.Generic.List<UnityEngine.Vector3> o = obj.GetMovePath();
			// PushSealed tags the userdata with the static List<Vector3> type, so Lua sees that
			// type's registered members.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as GetMovePath but returns GetCurMovePath's list, so the two calls can give
	/// scripts different lists.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCurMovePath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			System.Collections.Generic.List<UnityEngine.Vector3> o = obj.GetCurMovePath();
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns GetMoveTargetPos as one Vector3 result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMoveTargetPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 o = obj.GetMoveTargetPos();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Wraps a method with two ref parameters. Lua has no by-reference arguments, so any values the
	/// call writes back are returned as extra results after the bool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckPositionPlaceType(IntPtr L)
	{
		try
		{
			// Three slots: receiver, position and place type.
			ToLua.CheckArgsCount(L, 3);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			// The third argument must already be a Place_Type enum value on the Lua side. A plain
			// number fails this typed check before the cast runs.
			MUEngine.Place_Type arg1 = (MUEngine.Place_Type)ToLua.CheckObject(L, 3, typeof(MUEngine.Place_Type));
			// arg0 and arg1 are local copies, and the method may overwrite them through ref. The
			// pushes below send the post-call values back to Lua, not the ones the script passed
			// in.
			bool o = obj.CheckPositionPlaceType(ref arg0, ref arg1);
			LuaDLL.lua_pushboolean(L, o);
			ToLua.Push(L, arg0);
			// Casting to Enum selects tolua's Enum push overload, so Lua receives the enum value
			// rather than a bare integer.
			ToLua.Push(L, (Enum)arg1);
			// Returns three results in push order. For example, ok, pos, place =
			// actor:CheckPositionPlaceType(p, t) receives the bool, then the possibly adjusted
			// position, then the place type.
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the bool from CheckPositionForFly plus the position as it stands after the call
	/// through ref, giving two results: ok, pos = actor:CheckPositionForFly(p).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckPositionForFly(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			bool o = obj.CheckPositionForFly(ref arg0);
			LuaDLL.lua_pushboolean(L, o);
			ToLua.Push(L, arg0);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same two-result pattern for CheckSurfacePosition: the bool first, then the ref position
	/// after the call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckSurfacePosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			bool o = obj.CheckSurfacePosition(ref arg0);
			LuaDLL.lua_pushboolean(L, o);
			ToLua.Push(L, arg0);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same two-result pattern, but the call is made through the Entity type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckAndSetPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			// The cast binds the call to the member as declared on Entity. A virtual override on
			// the runtime type would still run, but a member hidden with new on MUActorEntity
			// would be bypassed.
			bool o = ((MUEngine.Entity)obj).CheckAndSetPosition(ref arg0);
			LuaDLL.lua_pushboolean(L, o);
			ToLua.Push(L, arg0);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Unlike CheckAndSetPosition, this calls CheckPosition on the MUActorEntity type directly. It
	/// returns the bool and the ref-updated position.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			bool o = obj.CheckPosition(ref arg0);
			LuaDLL.lua_pushboolean(L, o);
			ToLua.Push(L, arg0);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only the receiver and pushes nothing, so it returns 0 and the Lua call yields no
	/// values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DoLoadedAllElements(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			obj.DoLoadedAllElements();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls Pause through Entity. The base-type cast decides which declaration is bound, as with
	/// CheckAndSetPosition.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Pause(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			((MUEngine.Entity)obj).Pause();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls Update through MUEngine.Implement.MUBaseComponent, so the member is resolved as
	/// declared on that type. It returns no values to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			((MUEngine.Implement.MUBaseComponent)obj).Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls Restart through Entity and returns no values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Restart(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			((MUEngine.Entity)obj).Restart();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls Destroy through MUEngine.Implement.ObjectRes and returns no values. The Lua userdata
	/// for the actor stays on the Lua side; this callback does not clear or release it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MUEngine.MUActorEntity obj = (MUEngine.MUActorEntity)ToLua.CheckObject<MUEngine.MUActorEntity>(L, 1);
			((MUEngine.Implement.ObjectRes)obj).Destroy();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
