/*
 * Exposes AnimationCurveUtil.GetAnimationCurve to Lua as a function in a static table that takes
 * one EasingFunctionType and returns the matching UnityEngine.AnimationCurve.
 */
using System;
using LuaInterface;

public class AnimationCurveUtilWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("AnimationCurveUtil");
		L.RegFunction("GetAnimationCurve", GetAnimationCurve);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAnimationCurve(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			EasingFunctionType arg0 = (EasingFunctionType)ToLua.CheckObject(L, 1, typeof(EasingFunctionType));
			UnityEngine.AnimationCurve o = AnimationCurveUtil.GetAnimationCurve(arg0);
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch(Exception e)
		{
			// Any C# exception is turned into a Lua error raised in the calling script. This
			// includes a wrong argument count or type.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
