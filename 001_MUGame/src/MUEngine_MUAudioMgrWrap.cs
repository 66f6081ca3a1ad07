/// <summary>
/// Exposes MUEngine.MUAudioMgr to Lua through ToLua. Register builds a Lua class table that maps
/// each Lua-visible name to one of the static callbacks below, and also adds a New constructor, a
/// __tostring hook and property accessors. Each callback receives only the raw Lua state pointer
/// and reads its arguments from the Lua stack, where slot 1 holds the manager instance. It forwards
/// those arguments to the matching manager method or property, pushes any result, and returns how
/// many values it pushed. Overloaded methods are chosen purely by counting stack slots, so any
/// trailing Lua arguments that are left out take the fixed defaults written into each branch. The
/// wrapper holds no state of its own; all state lives in the manager object that Lua passes in.
/// </summary>
public class MUEngine_MUAudioMgrWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call between BeginClass and EndClass is attached to the class
	/// table opened here. A registration moved outside that pair would not become part of the
	/// MUAudioMgr class, and scripts can only reach members registered before they run.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class table for MUAudioMgr and names object as its base type.
		L.BeginClass(typeof(MUEngine.MUAudioMgr), typeof(object), null);
		// The string is the name scripts call, and the delegate is the callback it runs. Renaming
		// a C# wrapper method therefore leaves the script API unchanged, but changing the string
		// breaks every Lua caller that uses the old name.
		L.RegFunction("SetAllSilenceSwitch", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.SetAllSilenceSwitch));
		L.RegFunction("AddSound", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.AddSound));
		L.RegFunction("AddMainSound", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.AddMainSound));
		L.RegFunction("AddSoundWithCallback", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.AddSoundWithCallback));
		L.RegFunction("Check3DDistance", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.Check3DDistance));
		L.RegFunction("GetVolumeByType", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.GetVolumeByType));
		L.RegFunction("Update", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.Update));
		L.RegFunction("RemoveSound", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.RemoveSound));
		L.RegFunction("GetSoundCount", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.GetSoundCount));
		L.RegFunction("GetSameEffectSoundNameCount", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.GetSameEffectSoundNameCount));
		L.RegFunction("AddSameEffectSoundName", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.AddSameEffectSoundName));
		L.RegFunction("RemoveSameEffectSoundName", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.RemoveSameEffectSoundName));
		L.RegFunction("StopAudio", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.StopAudio));
		L.RegFunction("PlayAudio", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.PlayAudio));
		L.RegFunction("ResumeAudio", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.ResumeAudio));
		L.RegFunction("ResumeAudioAfterPause", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.ResumeAudioAfterPause));
		L.RegFunction("CreateListenerObj3d", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.CreateListenerObj3d));
		L.RegFunction("GetListnerObj3d", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.GetListnerObj3d));
		L.RegFunction("CreateSpaceAudioRootObj", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.CreateSpaceAudioRootObj));
		L.RegFunction("SwitchListenerFollowCamera", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.SwitchListenerFollowCamera));
		L.RegFunction("SetListenerObj3dPos", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.SetListenerObj3dPos));
		L.RegFunction("StopAudioByType", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.StopAudioByType));
		L.RegFunction("PlayAudioByType", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.PlayAudioByType));
		L.RegFunction("PauseAudioByType", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.PauseAudioByType));
		L.RegFunction("ResumeAudioByType", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.ResumeAudioByType));
		L.RegFunction("SetSoundAttenuation", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.SetSoundAttenuation));
		L.RegFunction("SetSoundVolume", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.SetSoundVolume));
		L.RegFunction("GetAudioClipLength", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.GetAudioClipLength));
		L.RegFunction("PlaySound", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.PlaySound));
		// Lua creates instances with MUAudioMgr.New(). That call is routed to the constructor
		// wrapper, not to a manager method of the same name.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap._CreateMUEngine_MUAudioMgr));
		// Lets Lua's tostring() print a wrapped manager through ToLua's shared helper instead of
		// showing a bare userdata address.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter callback with a setter callback, so scripts read and assign IsMute
		// and the four settings that follow as if they were plain fields of the instance.
		L.RegVar("IsMute", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.get_IsMute), new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.set_IsMute));
		L.RegVar("SwitchEffect", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.get_SwitchEffect), new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.set_SwitchEffect));
		L.RegVar("SwitchBgm", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.get_SwitchBgm), new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.set_SwitchBgm));
		L.RegVar("EffectVolume", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.get_EffectVolume), new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.set_EffectVolume));
		L.RegVar("BgmVolume", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.get_BgmVolume), new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.set_BgmVolume));
		// The setter slot is null, so CurAudioNum can be read from Lua but this wrapper gives it
		// no assignment path.
		L.RegVar("CurAudioNum", new LuaInterface.LuaCSFunction(MUEngine_MUAudioMgrWrap.get_CurAudioNum), null);
		// Closes the MUAudioMgr class table, so any registration for this type has to come before
		// this line.
		L.EndClass();
	}

	/// <summary>
	/// This attribute lets the native Lua runtime call the static method as a C function on
	/// ahead-of-time compiled platforms. Every callback in this class carries it and has the same
	/// signature: it takes the state pointer and returns the number of values pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateMUEngine_MUAudioMgr(System.IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop returns the number of values on the stack, which is the argument count
			// here. The constructor accepts none, so MUAudioMgr.New() builds a manager and
			// MUAudioMgr.New(x) goes to the error branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				MUEngine.MUAudioMgr o = new MUEngine.MUAudioMgr();
				// The new manager is pushed as userdata, and the 1 returned tells Lua that one
				// result is waiting on the stack.
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				// luaL_throw raises a Lua error that names the call. Its return value is stored
				// only so that every path assigns result before the single return.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUEngine.MUAudioMgr.New");
			}
		}
		catch (System.Exception e)
		{
			// An exception thrown by the constructor is turned into a Lua error by
			// toluaL_exception instead of escaping into the native Lua call. Every callback below
			// ends with the same catch for the same reason.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetAllSilenceSwitch(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly two stack values are required: the instance in slot 1, supplied by
			// colon-call syntax, and the flag in slot 2. Any other count fails here before the
			// manager is touched.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Slot 1 is checked as a MUAudioMgr, so a table or a nil there is rejected by the
			// check rather than reaching the cast.
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			bool b = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			muaudioMgr.SetAllSilenceSwitch(b);
			// Returning 0 tells Lua that the call produced no results.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The argument count, which includes the instance, decides how many of the seven AddSound
	/// parameters come from Lua. Counts 3 through 8 are accepted, and each branch reads one more
	/// argument than the branch before it, filling the rest with defaults.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddSound(System.IntPtr L)
	{
		int result;
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Three values means instance, name and parent only. playAfterAdd then defaults to
			// false, is3D to true, the type to AudioType_Max, and both final flags to false. For
			// example, mgr:AddSound(name, go) lands here and adds a 3D sound that has not been
			// started.
			if (count == 3)
			{
				// Each branch reads the instance and the shared leading arguments again rather
				// than hoisting them above the if chain, so every branch stands alone and checks
				// only the slots it uses.
				MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name = LuaInterface.ToLua.CheckString(L, 2);
				// The parent is checked against the GameObject type that is passed in, and the
				// cast then narrows the returned object to that type.
				UnityEngine.GameObject parent = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				UnityEngine.AudioSource o = muaudioMgr.AddSound(name, parent, false, true, MUEngine.AudioType.AudioType_Max, false, false);
				// The AudioSource returned by the manager goes back to Lua as the single result,
				// so the script can later hand it to RemoveSound, PlaySound and the other
				// per-source calls.
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o);
				result = 1;
			}
			else if (count == 4)
			{
				MUEngine.MUAudioMgr muaudioMgr2 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name2 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				// Slot 4 is read as a boolean and replaces the false default for playAfterAdd.
				// Every other default stays as it is in the three-argument branch.
				bool playAfterAdd = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				UnityEngine.AudioSource o2 = muaudioMgr2.AddSound(name2, parent2, playAfterAdd, true, MUEngine.AudioType.AudioType_Max, false, false);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o2);
				result = 1;
			}
			else if (count == 5)
			{
				MUEngine.MUAudioMgr muaudioMgr3 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name3 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent3 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				bool playAfterAdd2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				// From five arguments on, is3D comes from Lua instead of the default true. A
				// caller who wants a 2D sound therefore has to pass playAfterAdd explicitly as
				// well, just to reach this slot.
				bool is3D = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				UnityEngine.AudioSource o3 = muaudioMgr3.AddSound(name3, parent3, playAfterAdd2, is3D, MUEngine.AudioType.AudioType_Max, false, false);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o3);
				result = 1;
			}
			else if (count == 6)
			{
				MUEngine.MUAudioMgr muaudioMgr4 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name4 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent4 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				bool playAfterAdd3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool is3D2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				// The audio type is taken from slot 6 as an AudioType object and unboxed by the
				// cast. It replaces the AudioType_Max default used by the shorter branches.
				MUEngine.AudioType a = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 6, typeof(MUEngine.AudioType));
				UnityEngine.AudioSource o4 = muaudioMgr4.AddSound(name4, parent4, playAfterAdd3, is3D2, a, false, false);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o4);
				result = 1;
			}
			else if (count == 7)
			{
				MUEngine.MUAudioMgr muaudioMgr5 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name5 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent5 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				bool playAfterAdd4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool is3D3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				MUEngine.AudioType a2 = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 6, typeof(MUEngine.AudioType));
				// isForceAdd can only be set from seven arguments upward; every shorter call
				// passes false.
				bool isForceAdd = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				UnityEngine.AudioSource o5 = muaudioMgr5.AddSound(name5, parent5, playAfterAdd4, is3D3, a2, isForceAdd, false);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o5);
				result = 1;
			}
			else if (count == 8)
			{
				MUEngine.MUAudioMgr muaudioMgr6 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name6 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent6 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				bool playAfterAdd5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool is3D4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				MUEngine.AudioType a3 = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 6, typeof(MUEngine.AudioType));
				bool isForceAdd2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				// With eight arguments every parameter comes from Lua and no default remains.
				bool dontDestroyAfterPlay = LuaInterface.LuaDLL.luaL_checkboolean(L, 8);
				UnityEngine.AudioSource o6 = muaudioMgr6.AddSound(name6, parent6, playAfterAdd5, is3D4, a3, isForceAdd2, dontDestroyAfterPlay);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o6);
				result = 1;
			}
			else
			{
				// Any count outside 3 to 8 raises this error, whether it is too few (instance and
				// name only) or too many. Extra arguments are never quietly ignored.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUAudioMgr.AddSound");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same count-based dispatch as AddSound but takes no parent GameObject. Every
	/// argument therefore shifts one slot to the left, and the accepted counts run from 2 to 7.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddMainSound(System.IntPtr L)
	{
		int result;
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// mgr:AddMainSound(name) gives a count of 2 and gets the same defaults as the shortest
			// AddSound branch: not played, 3D, AudioType_Max, and both final flags false.
			if (count == 2)
			{
				MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.AudioSource o = muaudioMgr.AddMainSound(name, false, true, MUEngine.AudioType.AudioType_Max, false, false);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o);
				result = 1;
			}
			else if (count == 3)
			{
				MUEngine.MUAudioMgr muaudioMgr2 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name2 = LuaInterface.ToLua.CheckString(L, 2);
				// playAfterAdd sits in slot 3 here, where AddSound reads it from slot 4.
				bool playAfterAdd = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				UnityEngine.AudioSource o2 = muaudioMgr2.AddMainSound(name2, playAfterAdd, true, MUEngine.AudioType.AudioType_Max, false, false);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o2);
				result = 1;
			}
			else if (count == 4)
			{
				MUEngine.MUAudioMgr muaudioMgr3 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name3 = LuaInterface.ToLua.CheckString(L, 2);
				bool playAfterAdd2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				// A count of 4 is where is3D first comes from Lua for this method, because the
				// parent slot does not exist here.
				bool is3D = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				UnityEngine.AudioSource o3 = muaudioMgr3.AddMainSound(name3, playAfterAdd2, is3D, MUEngine.AudioType.AudioType_Max, false, false);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o3);
				result = 1;
			}
			else if (count == 5)
			{
				MUEngine.MUAudioMgr muaudioMgr4 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name4 = LuaInterface.ToLua.CheckString(L, 2);
				bool playAfterAdd3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				bool is3D2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				// Slot 5 here carries the same AudioType that AddSound reads from slot 6.
				MUEngine.AudioType a = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 5, typeof(MUEngine.AudioType));
				UnityEngine.AudioSource o4 = muaudioMgr4.AddMainSound(name4, playAfterAdd3, is3D2, a, false, false);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o4);
				result = 1;
			}
			else if (count == 6)
			{
				MUEngine.MUAudioMgr muaudioMgr5 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name5 = LuaInterface.ToLua.CheckString(L, 2);
				bool playAfterAdd4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				bool is3D3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				MUEngine.AudioType a2 = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 5, typeof(MUEngine.AudioType));
				// isForceAdd comes from slot 6 from a count of six upward; below that it is false.
				bool isForceAdd = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
				UnityEngine.AudioSource o5 = muaudioMgr5.AddMainSound(name5, playAfterAdd4, is3D3, a2, isForceAdd, false);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o5);
				result = 1;
			}
			else if (count == 7)
			{
				MUEngine.MUAudioMgr muaudioMgr6 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name6 = LuaInterface.ToLua.CheckString(L, 2);
				bool playAfterAdd5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				bool is3D4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				MUEngine.AudioType a3 = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 5, typeof(MUEngine.AudioType));
				bool isForceAdd2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
				// With seven arguments all six manager parameters come from Lua.
				bool dontDestroyAfterPlay = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				UnityEngine.AudioSource o6 = muaudioMgr6.AddMainSound(name6, playAfterAdd5, is3D4, a3, isForceAdd2, dontDestroyAfterPlay);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o6);
				result = 1;
			}
			else
			{
				// Any count outside 2 to 7 fails here.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUAudioMgr.AddMainSound");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Mirrors AddSound for counts 3 to 8, passing null for the callback in each of those branches.
	/// It then adds a nine-argument branch, which is the only way for Lua to supply the callback.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddSoundWithCallback(System.IntPtr L)
	{
		int result;
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 3)
			{
				MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				// Below nine arguments the callback parameter receives null, and the other
				// defaults match those in AddSound.
				UnityEngine.AudioSource o = muaudioMgr.AddSoundWithCallback(name, parent, false, true, MUEngine.AudioType.AudioType_Max, false, false, null);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o);
				result = 1;
			}
			else if (count == 4)
			{
				MUEngine.MUAudioMgr muaudioMgr2 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name2 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				bool playAfterAdd = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				// Only playAfterAdd is taken from Lua at this count; is3D stays true.
				UnityEngine.AudioSource o2 = muaudioMgr2.AddSoundWithCallback(name2, parent2, playAfterAdd, true, MUEngine.AudioType.AudioType_Max, false, false, null);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o2);
				result = 1;
			}
			else if (count == 5)
			{
				MUEngine.MUAudioMgr muaudioMgr3 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name3 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent3 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				bool playAfterAdd2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool is3D = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				UnityEngine.AudioSource o3 = muaudioMgr3.AddSoundWithCallback(name3, parent3, playAfterAdd2, is3D, MUEngine.AudioType.AudioType_Max, false, false, null);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o3);
				result = 1;
			}
			else if (count == 6)
			{
				MUEngine.MUAudioMgr muaudioMgr4 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name4 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent4 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				bool playAfterAdd3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool is3D2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				MUEngine.AudioType a = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 6, typeof(MUEngine.AudioType));
				// The AudioType from slot 6 replaces AudioType_Max, and the callback is still
				// null.
				UnityEngine.AudioSource o4 = muaudioMgr4.AddSoundWithCallback(name4, parent4, playAfterAdd3, is3D2, a, false, false, null);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o4);
				result = 1;
			}
			else if (count == 7)
			{
				MUEngine.MUAudioMgr muaudioMgr5 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name5 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent5 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				bool playAfterAdd4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool is3D3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				MUEngine.AudioType a2 = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 6, typeof(MUEngine.AudioType));
				bool isForceAdd = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				UnityEngine.AudioSource o5 = muaudioMgr5.AddSoundWithCallback(name5, parent5, playAfterAdd4, is3D3, a2, isForceAdd, false, null);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o5);
				result = 1;
			}
			else if (count == 8)
			{
				MUEngine.MUAudioMgr muaudioMgr6 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name6 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent6 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				bool playAfterAdd5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool is3D4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				MUEngine.AudioType a3 = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 6, typeof(MUEngine.AudioType));
				bool isForceAdd2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				bool dontDestroyAfterPlay = LuaInterface.LuaDLL.luaL_checkboolean(L, 8);
				// Eight arguments fill every parameter except the callback.
				UnityEngine.AudioSource o6 = muaudioMgr6.AddSoundWithCallback(name6, parent6, playAfterAdd5, is3D4, a3, isForceAdd2, dontDestroyAfterPlay, null);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o6);
				result = 1;
			}
			else if (count == 9)
			{
				MUEngine.MUAudioMgr muaudioMgr7 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				string name7 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject parent7 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
				bool playAfterAdd6 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool is3D5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				MUEngine.AudioType a4 = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 6, typeof(MUEngine.AudioType));
				bool isForceAdd3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				bool dontDestroyAfterPlay2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 8);
				// CheckDelegate converts the Lua function in slot 9 into a System.Action, giving
				// the manager an ordinary delegate to hold and invoke. Every earlier slot must
				// still be given to reach this one.
				System.Action callback = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 9);
				UnityEngine.AudioSource o7 = muaudioMgr7.AddSoundWithCallback(name7, parent7, playAfterAdd6, is3D5, a4, isForceAdd3, dontDestroyAfterPlay2, callback);
				LuaInterface.ToLua.PushSealed<UnityEngine.AudioSource>(L, o7);
				result = 1;
			}
			else
			{
				// Nine is the maximum count, so a tenth argument also ends up here.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUAudioMgr.AddSoundWithCallback");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes one GameObject and returns to Lua the float that the manager computes for it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Check3DDistance(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			UnityEngine.GameObject distObj = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			float d = muaudioMgr.Check3DDistance(distObj);
			// The float is widened to a Lua number, and returning 1 reports that single result.
			LuaInterface.LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Returns the volume the manager reports for one AudioType as a Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetVolumeByType(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			// The type is read from slot 2 as an AudioType object and unboxed by the cast before
			// it is passed on.
			MUEngine.AudioType type = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 2, typeof(MUEngine.AudioType));
			float d = muaudioMgr.GetVolumeByType(type);
			LuaInterface.LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Calls the manager's Update with nothing but the instance and returns no values to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Update(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			muaudioMgr.Update();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// With two arguments the source is removed and releaseBuffer defaults to true. A third boolean
	/// lets Lua pass false instead.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveSound(System.IntPtr L)
	{
		int result;
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				UnityEngine.AudioSource audio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
				// mgr:RemoveSound(src) takes this branch, so leaving the flag out means true, not
				// false.
				muaudioMgr.RemoveSound(audio, true);
				result = 0;
			}
			else if (count == 3)
			{
				MUEngine.MUAudioMgr muaudioMgr2 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				UnityEngine.AudioSource audio2 = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
				bool releaseBuffer = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				// Only this branch lets the caller keep the buffer, by passing false in slot 3.
				muaudioMgr2.RemoveSound(audio2, releaseBuffer);
				result = 0;
			}
			else
			{
				// Counts other than 2 and 3 fail here.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUAudioMgr.RemoveSound");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Returns the manager's integer count for the given AudioType.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSoundCount(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			MUEngine.AudioType type = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 2, typeof(MUEngine.AudioType));
			int i = muaudioMgr.GetSoundCount(type);
			// lua_pushinteger hands the int back as a Lua integer rather than a float number.
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes one name string and returns the integer count that the manager keeps for it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSameEffectSoundNameCount(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			string sameName = LuaInterface.ToLua.CheckString(L, 2);
			int i = muaudioMgr.GetSameEffectSoundNameCount(sameName);
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards one name string to AddSameEffectSoundName and gives Lua no result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddSameEffectSoundName(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			string sameName = LuaInterface.ToLua.CheckString(L, 2);
			muaudioMgr.AddSameEffectSoundName(sameName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes the same single string as the add call above and forwards it to
	/// RemoveSameEffectSoundName.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveSameEffectSoundName(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			string sameName = LuaInterface.ToLua.CheckString(L, 2);
			muaudioMgr.RemoveSameEffectSoundName(sameName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// With only the instance, bClear defaults to true; a second boolean argument overrides it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopAudio(System.IntPtr L)
	{
		int result;
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				// mgr:StopAudio() passes true, so a caller who wants false has to say so
				// explicitly.
				muaudioMgr.StopAudio(true);
				result = 0;
			}
			else if (count == 2)
			{
				MUEngine.MUAudioMgr muaudioMgr2 = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
				bool bClear = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				muaudioMgr2.StopAudio(bClear);
				result = 0;
			}
			else
			{
				// Counts other than 1 and 2 raise this error.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUAudioMgr.StopAudio");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Calls PlayAudio on the instance and takes no other arguments.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayAudio(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			muaudioMgr.PlayAudio();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes one AudioSource after the instance. ResumeAudioAfterPause below has the same shape and
	/// differs only in which manager method receives the source.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ResumeAudio(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			UnityEngine.AudioSource audio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
			muaudioMgr.ResumeAudio(audio);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ResumeAudioAfterPause(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			UnityEngine.AudioSource audio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
			muaudioMgr.ResumeAudioAfterPause(audio);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Asks the manager to create its listener object and returns nothing to Lua. GetListnerObj3d
	/// below is the wrapper that hands a GameObject back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateListenerObj3d(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			muaudioMgr.CreateListenerObj3d();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetListnerObj3d(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			// The GameObject from the manager is pushed back as the single result.
			UnityEngine.GameObject listnerObj3d = muaudioMgr.GetListnerObj3d();
			LuaInterface.ToLua.PushSealed<UnityEngine.GameObject>(L, listnerObj3d);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards to CreateSpaceAudioRootObj with no arguments and returns no values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateSpaceAudioRootObj(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			muaudioMgr.CreateSpaceAudioRootObj();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Passes one boolean from slot 2 straight through to SwitchListenerFollowCamera.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SwitchListenerFollowCamera(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			bool b = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			muaudioMgr.SwitchListenerFollowCamera(b);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetListenerObj3dPos(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			// The position in slot 2 is converted to a UnityEngine.Vector3 value before it is
			// handed to the manager.
			UnityEngine.Vector3 pos = LuaInterface.ToLua.ToVector3(L, 2);
			muaudioMgr.SetListenerObj3dPos(pos);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards one AudioType to StopAudioByType. The Play, Pause and Resume by-type wrappers below
	/// have the same shape and differ only in the manager method they call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopAudioByType(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			MUEngine.AudioType type = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 2, typeof(MUEngine.AudioType));
			muaudioMgr.StopAudioByType(type);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayAudioByType(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			MUEngine.AudioType type = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 2, typeof(MUEngine.AudioType));
			muaudioMgr.PlayAudioByType(type);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PauseAudioByType(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			MUEngine.AudioType type = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 2, typeof(MUEngine.AudioType));
			muaudioMgr.PauseAudioByType(type);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ResumeAudioByType(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			MUEngine.AudioType type = (MUEngine.AudioType)LuaInterface.ToLua.CheckObject(L, 2, typeof(MUEngine.AudioType));
			muaudioMgr.ResumeAudioByType(type);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Requires exactly five values: the instance, a source, two distances and a near volume.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSoundAttenuation(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			UnityEngine.AudioSource arg1 = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
			// Lua numbers arrive as doubles, so each distance is narrowed to float before the
			// call.
			float farDis = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float middleDis = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// The int cast truncates toward zero, so 2.9 becomes 2 and -0.5 becomes 0. The
			// fractional part of a volume passed from script is discarded.
			int nearVolume = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			muaudioMgr.SetSoundAttenuation(arg1, farDis, middleDis, nearVolume);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes a source and a number and hands them to SetSoundVolume, with the number narrowed from
	/// double to float.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSoundVolume(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			UnityEngine.AudioSource audio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
			float volume = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			muaudioMgr.SetSoundVolume(audio, volume);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Returns the manager's float length for the given source as a Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetAudioClipLength(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			UnityEngine.AudioSource audio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
			float d = muaudioMgr.GetAudioClipLength(audio);
			LuaInterface.LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards one AudioSource to PlaySound and returns nothing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlaySound(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)LuaInterface.ToLua.CheckObject<MUEngine.MUAudioMgr>(L, 1);
			UnityEngine.AudioSource audio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
			muaudioMgr.PlaySound(audio);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The property getters read the receiver with ToObject and a plain cast instead of
	/// CheckObject, so a bad receiver surfaces as an exception inside the try.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsMute(System.IntPtr L)
	{
		// obj is declared before the try so that the catch can pass whatever was read from slot 1
		// to toluaL_exception.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// If slot 1 held nil, the cast yields null and reading the property throws. A receiver
			// of the wrong type makes the cast itself throw. Both cases end in the catch.
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			bool isMute = muaudioMgr.IsMute;
			// The bool is pushed as a Lua boolean and counted as one result.
			LuaInterface.LuaDLL.lua_pushboolean(L, isMute);
			result = 1;
		}
		catch (System.Exception e)
		{
			// The message names the property, so a script error points at the field that was being
			// read.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsMute on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_SwitchEffect(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			// Same pattern as the IsMute getter, applied to the SwitchEffect flag.
			bool switchEffect = muaudioMgr.SwitchEffect;
			LuaInterface.LuaDLL.lua_pushboolean(L, switchEffect);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index SwitchEffect on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_SwitchBgm(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			// Same pattern as the IsMute getter, applied to the SwitchBgm flag.
			bool switchBgm = muaudioMgr.SwitchBgm;
			LuaInterface.LuaDLL.lua_pushboolean(L, switchBgm);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index SwitchBgm on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_EffectVolume(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			float effectVolume = muaudioMgr.EffectVolume;
			// The float volume is widened to a Lua number on push.
			LuaInterface.LuaDLL.lua_pushnumber(L, effectVolume);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index EffectVolume on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_BgmVolume(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			float bgmVolume = muaudioMgr.BgmVolume;
			// The background volume is pushed the same way, as a widened Lua number.
			LuaInterface.LuaDLL.lua_pushnumber(L, bgmVolume);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index BgmVolume on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CurAudioNum(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			int curAudioNum = muaudioMgr.CurAudioNum;
			// CurAudioNum is the only integer property here. It is pushed with lua_pushinteger and
			// is read-only from Lua, as registered above.
			LuaInterface.LuaDLL.lua_pushinteger(L, curAudioNum);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index CurAudioNum on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Each setter reads the receiver from slot 1 and the assigned value from slot 2. It returns 0
	/// because an assignment gives back no Lua value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_IsMute(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			// A value that is not a boolean fails the check, and that failure is reported through
			// the same catch and message.
			bool isMute = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			muaudioMgr.IsMute = isMute;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsMute on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_SwitchEffect(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			// Same pattern as the IsMute setter, storing into SwitchEffect.
			bool switchEffect = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			muaudioMgr.SwitchEffect = switchEffect;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index SwitchEffect on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_SwitchBgm(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			// Same pattern as the IsMute setter, storing into SwitchBgm.
			bool switchBgm = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			muaudioMgr.SwitchBgm = switchBgm;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index SwitchBgm on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_EffectVolume(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			// The assigned number is narrowed from double to float, so digits beyond float
			// precision are rounded before the value reaches EffectVolume.
			float effectVolume = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			muaudioMgr.EffectVolume = effectVolume;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index EffectVolume on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_BgmVolume(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MUEngine.MUAudioMgr muaudioMgr = (MUEngine.MUAudioMgr)obj;
			// As with EffectVolume, the number is narrowed to float before it is assigned to
			// BgmVolume.
			float bgmVolume = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			muaudioMgr.BgmVolume = bgmVolume;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index BgmVolume on a nil value");
		}
		return result;
	}
}
