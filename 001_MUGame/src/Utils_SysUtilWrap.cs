/// <summary>
/// Exposes the static helpers of Utils.SysUtil to Lua as a library table named SysUtil, so Lua
/// scripts can reach time conversion, string, UI layout, raycast, loading-screen and device
/// queries. Register installs every entry into a LuaState. Each callback then runs the same way
/// when Lua calls it: it reads its arguments from the Lua stack by position, converts them to C#
/// types, calls the matching SysUtil member, pushes any results back, and returns how many values
/// it pushed. Several callbacks serve more than one C# overload and choose between them by argument
/// count or argument type. The only state involved is SysUtil's own, such as isDebug and
/// InputPosition, which pass straight through.
/// </summary>
public class Utils_SysUtilWrap
{
	/// <summary>
	/// Binds every callback below to a Lua-visible name. Lua code reaches each callback only
	/// through the name string given here, so the string, not the C# method name, is what scripts
	/// depend on.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginStaticLibs opens the SysUtil table. Every RegFunction and RegVar call between it
		// and EndStaticLibs lands in that table, so any new registration must stay inside the
		// pair.
		L.BeginStaticLibs("SysUtil");
		// Each entry pairs one Lua name with one static callback, wrapped in a LuaCSFunction
		// delegate so the Lua runtime can invoke it with its raw state pointer.
		L.RegFunction("CreateGUID", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.CreateGUID));
		L.RegFunction("DebugBreak", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.DebugBreak));
		L.RegFunction("Assert", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.Assert));
		L.RegFunction("MilliSecToFps", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.MilliSecToFps));
		L.RegFunction("FpsToMilliSec", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.FpsToMilliSec));
		L.RegFunction("TickToMilliSec", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.TickToMilliSec));
		L.RegFunction("MilliSecToTick", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.MilliSecToTick));
		L.RegFunction("MilliSecToSec", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.MilliSecToSec));
		L.RegFunction("SecToMilliSec", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.SecToMilliSec));
		L.RegFunction("GetAddr", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetAddr));
		L.RegFunction("GetTotalMilliSecFromBase", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetTotalMilliSecFromBase));
		L.RegFunction("GetCurUtcHour", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetCurUtcHour));
		// A single name covers both GetMD5Str overloads; the callback picks one at call time by
		// counting arguments.
		L.RegFunction("GetMD5Str", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetMD5Str));
		L.RegFunction("DrawDebugDimension", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.DrawDebugDimension));
		L.RegFunction("DrawDebugBounds", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.DrawDebugBounds));
		L.RegFunction("TransKeyToKeyCode", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.TransKeyToKeyCode));
		L.RegFunction("TransKeyCodeToKey", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.TransKeyCodeToKey));
		L.RegFunction("GetPureStr", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetPureStr));
		L.RegFunction("StrPureEqual", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.StrPureEqual));
		L.RegFunction("DetectEnterKeyInStr", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.DetectEnterKeyInStr));
		L.RegFunction("RmEnterKeyInStr", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.RmEnterKeyInStr));
		// IsEqual is also registered once, but the callback serves a Vector3 overload and a float
		// overload, chosen by the argument types.
		L.RegFunction("IsEqual", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.IsEqual));
		L.RegFunction("IsEqualXZ", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.IsEqualXZ));
		L.RegFunction("CreateEmptyGameObj", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.CreateEmptyGameObj));
		L.RegFunction("RaycastPlane", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.RaycastPlane));
		L.RegFunction("MakeOrientation", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.MakeOrientation));
		L.RegFunction("SplitString", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.SplitString));
		L.RegFunction("GetUISize", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetUISize));
		L.RegFunction("UIContainsScreenPoint", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.UIContainsScreenPoint));
		L.RegFunction("ForceRebuildLayoutImmediate", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.ForceRebuildLayoutImmediate));
		L.RegFunction("GetCanvasSize", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetCanvasSize));
		L.RegFunction("LuaGetUIChild", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.LuaGetUIChild));
		// GetUIChild accepts one to five arguments. Missing trailing arguments are filled with
		// fixed defaults inside the callback, not in Lua.
		L.RegFunction("GetUIChild", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetUIChild));
		L.RegFunction("SetUIMinAnchor", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.SetUIMinAnchor));
		L.RegFunction("SetUIMaxAnchor", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.SetUIMaxAnchor));
		L.RegFunction("AddAutoCloseComponent", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.AddAutoCloseComponent));
		L.RegFunction("AddAutoCloseComponentWithExtraGameobject", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.AddAutoCloseComponentWithExtraGameobject));
		L.RegFunction("SetAutoCloseExtraGameObject", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.SetAutoCloseExtraGameObject));
		L.RegFunction("IsOverUI", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.IsOverUI));
		L.RegFunction("GetUIBounds", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetUIBounds));
		L.RegFunction("Angle_360", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.Angle_360));
		L.RegFunction("Angle2Axis", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.Angle2Axis));
		L.RegFunction("CheckTouchDown", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.CheckTouchDown));
		L.RegFunction("ConverScreenPosition", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.ConverScreenPosition));
		L.RegFunction("Encrypt", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.Encrypt));
		L.RegFunction("Decrypt", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.Decrypt));
		L.RegFunction("StrToUnixTimestamp", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.StrToUnixTimestamp));
		L.RegFunction("GetUIScreenPoint", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetUIScreenPoint));
		L.RegFunction("GetScreenPoint", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetScreenPoint));
		L.RegFunction("GetLocalPointFromScreenPoint", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetLocalPointFromScreenPoint));
		L.RegFunction("GetTargetLocalPointFromScreenPoint", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetTargetLocalPointFromScreenPoint));
		L.RegFunction("StringInsertSeparator", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.StringInsertSeparator));
		L.RegFunction("GetStringLenWithoutColor", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetStringLenWithoutColor));
		L.RegFunction("GetChineseStringLenWithoutColor", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetChineseStringLenWithoutColor));
		L.RegFunction("GetChineseStringWidth", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetChineseStringWidth));
		L.RegFunction("InRectangle", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.InRectangle));
		L.RegFunction("GetLoadingSceneProgressValue", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetLoadingSceneProgressValue));
		L.RegFunction("InitLoadingScene", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.InitLoadingScene));
		L.RegFunction("HideLoadingScene", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.HideLoadingScene));
		L.RegFunction("HideLoadContent", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.HideLoadContent));
		L.RegFunction("SetEasyTouchAvoidAllocUpdate", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.SetEasyTouchAvoidAllocUpdate));
		L.RegFunction("Vibrate", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.Vibrate));
		L.RegFunction("GetMoveDir", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetMoveDir));
		L.RegFunction("RotateAngle", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.RotateAngle));
		L.RegFunction("GetSystemType", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetSystemType));
		L.RegFunction("GetInternetReachability", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetInternetReachability));
		L.RegFunction("GetMacAddressByNetworkInformation", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.GetMacAddressByNetworkInformation));
		// isDebug gets both a getter and a setter, so Lua reads and assignments go straight to the
		// static SysUtil.isDebug field.
		L.RegVar("isDebug", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.get_isDebug), new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.set_isDebug));
		// InputPosition is given a getter and a null setter, so Lua can read it but has no setter
		// to write through.
		L.RegVar("InputPosition", new LuaInterface.LuaCSFunction(Utils_SysUtilWrap.get_InputPosition), null);
		// EndStaticLibs closes the table opened by BeginStaticLibs and has to come after the last
		// registration.
		L.EndStaticLibs();
	}
	
	/// <summary>
	/// MonoPInvokeCallback marks the method as a target that native code may call back into, which
	/// AOT runtimes such as IL2CPP need to produce a native entry point. Every callback in this
	/// class carries the same attribute for the same reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateGUID(System.IntPtr L)
	{
		// result holds the number of values pushed onto the Lua stack; the Lua runtime takes it as
		// the count of return values, so 0 means the Lua call returns nothing.
		int result;
		try
		{
			// CheckArgsCount raises a Lua error unless the stack holds exactly the given number of
			// arguments, here zero.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string s = Utils.SysUtil.CreateGUID();
			// The new GUID string is pushed as a Lua string, which is the single return value.
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (System.Exception exception)
		{
			// Any exception thrown by the argument checks or by SysUtil is turned into a Lua error
			// by toluaL_exception, and its return value becomes the callback's return. The
			// exception therefore does not escape into the native Lua caller.
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Takes no arguments and returns none, so result is 0 on success.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DebugBreak(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Utils.SysUtil.DebugBreak();
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Assert(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly two arguments are required: a boolean in slot 1 and a string in slot 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// luaL_checkboolean raises a Lua error when slot 1 is not a boolean.
			bool condition = LuaInterface.LuaDLL.luaL_checkboolean(L, 1);
			string format = LuaInterface.ToLua.CheckString(L, 2);
			// The assertion itself runs in SysUtil; nothing is pushed back, so the Lua call
			// returns no values.
			Utils.SysUtil.Assert(condition, format);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Converts a millisecond count to an int frame rate and returns it as a Lua integer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MilliSecToFps(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// tolua_checkint64 reads slot 1 as a 64-bit integer. Counts above 2^53 therefore keep
			// precision that a plain Lua double would lose.
			long milliSec = LuaInterface.LuaDLL.tolua_checkint64(L, 1);
			int d = Utils.SysUtil.MilliSecToFps(milliSec);
			// The int result goes back through lua_pushinteger.
			LuaInterface.LuaDLL.lua_pushinteger(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Converts a frame rate to milliseconds and returns the result as a 64-bit value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int FpsToMilliSec(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// luaL_checknumber yields a double, and the int cast truncates toward zero, so 29.97
			// arrives as 29 and -1.5 as -1.
			int fps = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			long num = Utils.SysUtil.FpsToMilliSec(fps);
			// tolua_pushint64 keeps the full 64-bit millisecond value instead of narrowing it to a
			// Lua number.
			LuaInterface.LuaDLL.tolua_pushint64(L, num);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Converts a tick count to milliseconds. Both the input and the output travel as 64-bit
	/// integers so large tick values do not lose digits.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int TickToMilliSec(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			long tick = LuaInterface.LuaDLL.tolua_checkint64(L, 1);
			long num = Utils.SysUtil.TickToMilliSec(tick);
			LuaInterface.LuaDLL.tolua_pushint64(L, num);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Inverse direction of TickToMilliSec, with the same 64-bit handling on both sides.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MilliSecToTick(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			long milliSec = LuaInterface.LuaDLL.tolua_checkint64(L, 1);
			long num = Utils.SysUtil.MilliSecToTick(milliSec);
			LuaInterface.LuaDLL.tolua_pushint64(L, num);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Milliseconds arrive as int64, but the seconds value comes back as a float.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MilliSecToSec(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			long milliSec = LuaInterface.LuaDLL.tolua_checkint64(L, 1);
			float d = Utils.SysUtil.MilliSecToSec(milliSec);
			// lua_pushnumber widens the float to a double, so a float 0.1f shows in Lua as about
			// 0.10000000149, not exactly 0.1.
			LuaInterface.LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Converts seconds to milliseconds and returns the result as int64.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SecToMilliSec(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The Lua double is narrowed to float before conversion, so precision beyond about
			// seven significant digits is lost. For example, 1234567.891 seconds becomes
			// 1234567.875 before SysUtil sees it.
			float sec = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			long num = Utils.SysUtil.SecToMilliSec(sec);
			LuaInterface.LuaDLL.tolua_pushint64(L, num);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Combines an IP string and a port number into one address string through SysUtil.GetAddr.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetAddr(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string ip = LuaInterface.ToLua.CheckString(L, 1);
			// The port is truncated to int, so 8080.0 becomes 8080 and 8080.7 also becomes 8080.
			int port = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string s = Utils.SysUtil.GetAddr(ip, port);
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetTotalMilliSecFromBase(System.IntPtr L)
	{
		int result;
		try
		{
			// Six arguments in fixed order: year, month, day, hour, minute, second. Passing fewer
			// or more raises a Lua error before any of them is read.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			// Each component is truncated to int, so a fractional second such as 30.9 reaches
			// SysUtil as 30.
			int utcYear = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int utcMonth = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int utcDay = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int utcHour = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			int utcMin = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			int utcSec = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			// SysUtil returns the total milliseconds for those six components as a long, which is
			// pushed as int64 to keep its full range.
			long num = Utils.SysUtil.GetTotalMilliSecFromBase(utcYear, utcMonth, utcDay, utcHour, utcMin, utcSec);
			LuaInterface.LuaDLL.tolua_pushint64(L, num);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Returns SysUtil's current UTC hour as a Lua integer. It takes no arguments.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetCurUtcHour(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			int curUtcHour = Utils.SysUtil.GetCurUtcHour();
			LuaInterface.LuaDLL.lua_pushinteger(L, curUtcHour);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetMD5Str(System.IntPtr L)
	{
		int result;
		try
		{
			// GetMD5Str selects its overload by argument count alone. lua_gettop gives the number
			// of arguments on the stack.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				// With one argument, slot 1 must be a System.IO.Stream object; CheckObject raises
				// a Lua error for anything else, a plain Lua string included.
				System.IO.Stream stream = (System.IO.Stream)LuaInterface.ToLua.CheckObject<System.IO.Stream>(L, 1);
				string mD5Str = Utils.SysUtil.GetMD5Str(stream);
				LuaInterface.LuaDLL.lua_pushstring(L, mD5Str);
				result = 1;
			}
			else if (num == 2)
			{
				// With two arguments, the first must be a string and the second a number.
				string s = LuaInterface.ToLua.CheckString(L, 1);
				// The second argument is truncated to int before being handed to the string
				// overload.
				int num2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				string mD5Str2 = Utils.SysUtil.GetMD5Str(s, num2);
				LuaInterface.LuaDLL.lua_pushstring(L, mD5Str2);
				result = 1;
			}
			else
			{
				// Zero arguments, or three or more, end here with a Lua error that names the
				// method.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Utils.SysUtil.GetMD5Str");
			}
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Takes four arguments in order: a position Vector3, a BoundOriginType, a scale Vector3 and a
	/// Color. It draws through SysUtil and returns nothing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DrawDebugDimension(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.Vector3 vector = LuaInterface.ToLua.ToVector3(L, 1);
			// The enum is fetched as an object checked against BoundOriginType and then unboxed by
			// the cast. A Lua value of another type raises an error here.
			Utils.MathUtil.BoundOriginType originType = (Utils.MathUtil.BoundOriginType)LuaInterface.ToLua.CheckObject(L, 2, typeof(Utils.MathUtil.BoundOriginType));
			UnityEngine.Vector3 localScale = LuaInterface.ToLua.ToVector3(L, 3);
			// ToColor reads slot 4 as a UnityEngine.Color.
			UnityEngine.Color color = LuaInterface.ToLua.ToColor(L, 4);
			Utils.SysUtil.DrawDebugDimension(vector, originType, localScale, color);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Takes exactly three arguments: a Bounds, a transform matrix and a Color.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DrawDebugBounds(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Bounds bounds = LuaInterface.ToLua.ToBounds(L, 1);
			// The Matrix4x4 is read through StackTraits' Check delegate, because there is no
			// ToLua.To helper for that type.
			UnityEngine.Matrix4x4 transMatrix = LuaInterface.StackTraits<UnityEngine.Matrix4x4>.Check.Invoke(L, 2);
			UnityEngine.Color color = LuaInterface.ToLua.ToColor(L, 3);
			Utils.SysUtil.DrawDebugBounds(bounds, transMatrix, color);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Maps an integer key value to a UnityEngine.KeyCode. TransKeyCodeToKey below runs the
	/// opposite direction.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int TransKeyToKeyCode(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The key is truncated to int before lookup.
			int key = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.KeyCode kc = Utils.SysUtil.TransKeyToKeyCode(key);
			// ToLua.Push sends the KeyCode back as an enum value that Lua can pass on to other
			// bound methods.
			LuaInterface.ToLua.Push(L, kc);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int TransKeyCodeToKey(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Slot 1 must hold a KeyCode enum value; a bare Lua number fails this type check.
			UnityEngine.KeyCode keyCode = (UnityEngine.KeyCode)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.KeyCode));
			int d = Utils.SysUtil.TransKeyCodeToKey(keyCode);
			// The int key comes back as a Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Passes one string through SysUtil.GetPureStr and returns the resulting string.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetPureStr(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string str = LuaInterface.ToLua.CheckString(L, 1);
			string pureStr = Utils.SysUtil.GetPureStr(str);
			LuaInterface.LuaDLL.lua_pushstring(L, pureStr);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StrPureEqual(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both arguments must be strings; CheckString raises a Lua error for other types.
			string str = LuaInterface.ToLua.CheckString(L, 1);
			string str2 = LuaInterface.ToLua.CheckString(L, 2);
			// The comparison is done by SysUtil.StrPureEqual, and its boolean is returned to Lua.
			bool value = Utils.SysUtil.StrPureEqual(str, str2);
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Returns a boolean from SysUtil.DetectEnterKeyInStr for the single string argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DetectEnterKeyInStr(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string oriStr = LuaInterface.ToLua.CheckString(L, 1);
			bool value = Utils.SysUtil.DetectEnterKeyInStr(oriStr);
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Returns the string that SysUtil.RmEnterKeyInStr produces from the argument. The Lua-side
	/// argument is a Lua string and is left unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RmEnterKeyInStr(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string oriStr = LuaInterface.ToLua.CheckString(L, 1);
			string s = Utils.SysUtil.RmEnterKeyInStr(oriStr);
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsEqual(System.IntPtr L)
	{
		int result;
		try
		{
			// Both IsEqual overloads take two arguments, so the argument types decide. A Vector3
			// pair is tested first, then a pair of numbers.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// CheckTypes only inspects slots 1 and 2 here; the conversions below rely on this test
			// having passed.
			if (num == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, UnityEngine.Vector3>(L, 1))
			{
				UnityEngine.Vector3 vec = LuaInterface.ToLua.ToVector3(L, 1);
				UnityEngine.Vector3 vec2 = LuaInterface.ToLua.ToVector3(L, 2);
				bool value = Utils.SysUtil.IsEqual(vec, vec2);
				LuaInterface.LuaDLL.lua_pushboolean(L, value);
				result = 1;
			}
			else if (num == 2 && LuaInterface.TypeChecker.CheckTypes<float, float>(L, 1))
			{
				// lua_tonumber is used without a further check because CheckTypes already
				// confirmed both slots are numbers. Each value is narrowed to float.
				float f = (float)LuaInterface.LuaDLL.lua_tonumber(L, 1);
				float f2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				bool value2 = Utils.SysUtil.IsEqual(f, f2);
				LuaInterface.LuaDLL.lua_pushboolean(L, value2);
				result = 1;
			}
			else
			{
				// A mixed pair such as a Vector3 and a number, or any count other than two,
				// matches neither branch and raises this error.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Utils.SysUtil.IsEqual");
			}
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Compares two Vector3 values through SysUtil.IsEqualXZ and returns the boolean result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsEqualXZ(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Vector3 v = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 v2 = LuaInterface.ToLua.ToVector3(L, 2);
			bool value = Utils.SysUtil.IsEqualXZ(v, v2);
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Creates a GameObject through SysUtil using the given name string.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateEmptyGameObj(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string text = LuaInterface.ToLua.CheckString(L, 1);
			UnityEngine.GameObject go = Utils.SysUtil.CreateEmptyGameObj(text);
			// PushSealed hands the new GameObject to Lua as an object reference.
			LuaInterface.ToLua.PushSealed<UnityEngine.GameObject>(L, go);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RaycastPlane(System.IntPtr L)
	{
		int result;
		try
		{
			// RaycastPlane dispatches on argument count. The out parameter is counted but never
			// read, so Lua callers pass one extra trailing argument of any value in its place.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				// With three arguments, slot 1 is a Ray and slot 2 a Plane; slot 3 is only the
				// placeholder for the out point.
				UnityEngine.Ray ray = LuaInterface.ToLua.ToRay(L, 1);
				UnityEngine.Plane targetPlane = LuaInterface.StackTraits<UnityEngine.Plane>.Check.Invoke(L, 2);
				UnityEngine.Vector3 d;
				// SysUtil fills the hit point through the out parameter and returns whether the
				// ray hit.
				bool v = Utils.SysUtil.RaycastPlane(ray, targetPlane, out d);
				LuaInterface.LuaDLL.lua_pushboolean(L, v);
				LuaInterface.ToLua.Push(L, d);
				// Two values are returned: the boolean first, then the point, so Lua can write
				// `hit, point = ...`. The point is pushed whatever the boolean says.
				result = 2;
			}
			else if (num == 4)
			{
				// With four arguments, slots 1 and 2 are the origin and direction Vector3s, slot 3
				// the Plane, and slot 4 the placeholder.
				UnityEngine.Vector3 origin = LuaInterface.ToLua.ToVector3(L, 1);
				UnityEngine.Vector3 direction = LuaInterface.ToLua.ToVector3(L, 2);
				UnityEngine.Plane targetPlane2 = LuaInterface.StackTraits<UnityEngine.Plane>.Check.Invoke(L, 3);
				UnityEngine.Vector3 d2;
				bool v2 = Utils.SysUtil.RaycastPlane(origin, direction, targetPlane2, out d2);
				LuaInterface.LuaDLL.lua_pushboolean(L, v2);
				LuaInterface.ToLua.Push(L, d2);
				result = 2;
			}
			else
			{
				// Any count other than three or four ends in this Lua error.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Utils.SysUtil.RaycastPlane");
			}
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// Takes a start and an end Vector3 and returns the Vector3 that SysUtil.MakeOrientation
	/// computes from them.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MakeOrientation(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Vector3 startPos = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 endPos = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 d = Utils.SysUtil.MakeOrientation(startPos, endPos);
			LuaInterface.ToLua.Push(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SplitString(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both the source string and the separator string are required. The split itself is
			// done by SysUtil.SplitString.
			string originalString = LuaInterface.ToLua.CheckString(L, 1);
			string strSplit = LuaInterface.ToLua.CheckString(L, 2);
			string[] value = Utils.SysUtil.SplitString(originalString, strSplit);
			// The resulting string array is pushed through ToLua.Push as an array object, not
			// converted into a Lua table here.
			LuaInterface.ToLua.Push(L, value);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUISize(System.IntPtr L)
	{
		int result;
		try
		{
			// The RectTransform comes first, then a number truncated to int, which selects what
			// SysUtil.GetUISize measures.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform rt = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			int i = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float d = Utils.SysUtil.GetUISize(rt, i);
			// The float size is widened to a Lua number.
			LuaInterface.LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int UIContainsScreenPoint(System.IntPtr L)
	{
		int result;
		try
		{
			// Slot 1 must be a RectTransform and slot 2 a screen position read as Vector2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform rt = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UnityEngine.Vector2 screenPos = LuaInterface.ToLua.ToVector2(L, 2);
			// Returns SysUtil's test of whether the screen point lies within that RectTransform.
			bool value = Utils.SysUtil.UIContainsScreenPoint(rt, screenPos);
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ForceRebuildLayoutImmediate(System.IntPtr L)
	{
		int result;
		try
		{
			// Takes only the RectTransform to rebuild and returns nothing.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.RectTransform rt = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			Utils.SysUtil.ForceRebuildLayoutImmediate(rt);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetCanvasSize(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Works like GetUISize, but for a Canvas: the second argument is truncated to int and
			// passed as the selector.
			UnityEngine.Canvas canvas = (UnityEngine.Canvas)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Canvas));
			int i = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float d = Utils.SysUtil.GetCanvasSize(canvas, i);
			LuaInterface.LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LuaGetUIChild(System.IntPtr L)
	{
		int result;
		try
		{
			// Five arguments are always required here. Slots 4 and 5 are Lua tables handed to
			// SysUtil as LuaTable references, unlike GetUIChild, which takes C# objects.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			UnityEngine.RectTransform parentRT = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			// Slots 2 and 3 must be booleans; a nil there raises a Lua error.
			bool in_activeFilter = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			bool in_includeChild = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			LuaInterface.LuaTable in_luaILWPCondition = LuaInterface.ToLua.CheckLuaTable(L, 4);
			LuaInterface.LuaTable in_luaMatchCondition = LuaInterface.ToLua.CheckLuaTable(L, 5);
			System.Collections.Generic.List<UnityEngine.RectTransform> t = Utils.SysUtil.LuaGetUIChild(parentRT, in_activeFilter, in_includeChild, in_luaILWPCondition, in_luaMatchCondition);
			// The list of matching RectTransforms goes back as one C# List object.
			LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<UnityEngine.RectTransform>>(L, t);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUIChild(System.IntPtr L)
	{
		int result;
		try
		{
			// GetUIChild accepts one to five arguments and fills the omitted ones with true, true,
			// null and null. For example, a call with (rt, false) becomes GetUIChild(rt, false,
			// true, null, null).
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				UnityEngine.RectTransform parentRT = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				// With only the parent given, both boolean options default to true and neither
				// condition is set.
				System.Collections.Generic.List<UnityEngine.RectTransform> list = Utils.SysUtil.GetUIChild(parentRT, true, true, null, null);
				LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<UnityEngine.RectTransform>>(L, list);
				result = 1;
			}
			else if (num == 2)
			{
				UnityEngine.RectTransform parentRT2 = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				bool in_activeFilter = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				System.Collections.Generic.List<UnityEngine.RectTransform> list2 = Utils.SysUtil.GetUIChild(parentRT2, in_activeFilter, true, null, null);
				LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<UnityEngine.RectTransform>>(L, list2);
				result = 1;
			}
			else if (num == 3)
			{
				// With three arguments, both booleans come from Lua while the two conditions stay
				// null.
				UnityEngine.RectTransform parentRT3 = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				bool in_activeFilter2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				bool in_includeChild = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				System.Collections.Generic.List<UnityEngine.RectTransform> list3 = Utils.SysUtil.GetUIChild(parentRT3, in_activeFilter2, in_includeChild, null, null);
				LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<UnityEngine.RectTransform>>(L, list3);
				result = 1;
			}
			else if (num == 4)
			{
				UnityEngine.RectTransform parentRT4 = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				bool in_activeFilter3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				bool in_includeChild2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				// Slot 4 is read as a C# object array through CheckObjectArray.
				object[] in_objILWPCondition = LuaInterface.ToLua.CheckObjectArray(L, 4);
				System.Collections.Generic.List<UnityEngine.RectTransform> list4 = Utils.SysUtil.GetUIChild(parentRT4, in_activeFilter3, in_includeChild2, in_objILWPCondition, null);
				LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<UnityEngine.RectTransform>>(L, list4);
				result = 1;
			}
			else if (num == 5)
			{
				UnityEngine.RectTransform parentRT5 = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				bool in_activeFilter4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				bool in_includeChild3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				object[] in_objILWPCondition2 = LuaInterface.ToLua.CheckObjectArray(L, 4);
				// Slot 5 must be a C# List<RectTransform> object. A plain Lua table fails this
				// check; Lua tables go through LuaGetUIChild.
				System.Collections.Generic.List<UnityEngine.RectTransform> in_objMatchCondition = (System.Collections.Generic.List<UnityEngine.RectTransform>)LuaInterface.ToLua.CheckObject(L, 5, typeof(System.Collections.Generic.List<UnityEngine.RectTransform>));
				System.Collections.Generic.List<UnityEngine.RectTransform> list5 = Utils.SysUtil.GetUIChild(parentRT5, in_activeFilter4, in_includeChild3, in_objILWPCondition2, in_objMatchCondition);
				LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<UnityEngine.RectTransform>>(L, list5);
				result = 1;
			}
			else
			{
				// Zero arguments, or more than five, raise this error.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Utils.SysUtil.GetUIChild");
			}
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetUIMinAnchor(System.IntPtr L)
	{
		int result;
		try
		{
			// Sets the minimum anchor of the RectTransform from a Vector2 and returns nothing.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform rt = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UnityEngine.Vector2 anchor = LuaInterface.ToLua.ToVector2(L, 2);
			Utils.SysUtil.SetUIMinAnchor(rt, anchor);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetUIMaxAnchor(System.IntPtr L)
	{
		int result;
		try
		{
			// Same arguments and shape as SetUIMinAnchor, applied to the maximum anchor.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform rt = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UnityEngine.Vector2 anchor = LuaInterface.ToLua.ToVector2(L, 2);
			Utils.SysUtil.SetUIMaxAnchor(rt, anchor);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AddAutoCloseComponent(System.IntPtr L)
	{
		int result;
		try
		{
			// Three arguments: the target GameObject, a Lua function for the close callback, and a
			// boolean filter flag.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject go = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// CheckDelegate turns the Lua function in slot 2 into a System.Action that SysUtil can
			// store and invoke later from C#.
			System.Action onClose = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 2);
			bool activeFilter = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			Utils.SysUtil.AddAutoCloseComponent(go, onClose, activeFilter);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AddAutoCloseComponentWithExtraGameobject(System.IntPtr L)
	{
		int result;
		try
		{
			// Same as AddAutoCloseComponent, with a fourth GameObject passed to SysUtil as the
			// extra object.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject go = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.Action onClose = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 2);
			bool activeFilter = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			UnityEngine.GameObject extraGameObject = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 4, typeof(UnityEngine.GameObject));
			Utils.SysUtil.AddAutoCloseComponentWithExtraGameobject(go, onClose, activeFilter, extraGameObject);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetAutoCloseExtraGameObject(System.IntPtr L)
	{
		int result;
		try
		{
			// Takes the GameObject that carries the component and the extra GameObject to assign
			// to it.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject go = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject extraGameObject = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			Utils.SysUtil.SetAutoCloseExtraGameObject(go, extraGameObject);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsOverUI(System.IntPtr L)
	{
		int result;
		try
		{
			// Returns SysUtil's boolean for the given RectTransform.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.RectTransform rt = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			bool value = Utils.SysUtil.IsOverUI(rt);
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUIBounds(System.IntPtr L)
	{
		int result;
		try
		{
			// GetUIBounds chooses among three overloads by argument count and by the type of the
			// second argument.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				UnityEngine.RectTransform rt = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				// The null is cast to List so the compiler binds the List overload; a bare null
				// would be ambiguous between the List and RectTransform overloads.
				UnityEngine.Bounds uIBounds = Utils.SysUtil.GetUIBounds(rt, (System.Collections.Generic.List<UnityEngine.RectTransform>)null);
				LuaInterface.ToLua.Push(L, uIBounds);
				result = 1;
			}
			else if (num == 2 && LuaInterface.TypeChecker.CheckTypes<System.Collections.Generic.List<UnityEngine.RectTransform>>(L, 2))
			{
				UnityEngine.RectTransform rt2 = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				// ToObject is used without a further check because CheckTypes already confirmed
				// the type.
				System.Collections.Generic.List<UnityEngine.RectTransform> ignoreRTS = (System.Collections.Generic.List<UnityEngine.RectTransform>)LuaInterface.ToLua.ToObject(L, 2);
				UnityEngine.Bounds uIBounds2 = Utils.SysUtil.GetUIBounds(rt2, ignoreRTS);
				LuaInterface.ToLua.Push(L, uIBounds2);
				result = 1;
			}
			else if (num == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.RectTransform>(L, 2))
			{
				UnityEngine.RectTransform rt3 = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.RectTransform ignoreRT = (UnityEngine.RectTransform)LuaInterface.ToLua.ToObject(L, 2);
				UnityEngine.Bounds uIBounds3 = Utils.SysUtil.GetUIBounds(rt3, ignoreRT);
				LuaInterface.ToLua.Push(L, uIBounds3);
				result = 1;
			}
			else
			{
				// A second argument of any other type, or a count other than one or two, ends in
				// this error.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Utils.SysUtil.GetUIBounds");
			}
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Angle_360(System.IntPtr L)
	{
		int result;
		try
		{
			// Takes two Vector3 values and returns the float angle that SysUtil.Angle_360 computes
			// between them.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Vector3 v = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 v2 = LuaInterface.ToLua.ToVector3(L, 2);
			float d = Utils.SysUtil.Angle_360(v, v2);
			LuaInterface.LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Angle2Axis(System.IntPtr L)
	{
		int result;
		try
		{
			// Same inputs as Angle_360, but SysUtil returns a Vector3, which is pushed as a single
			// value.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Vector3 v = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 v2 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 d = Utils.SysUtil.Angle2Axis(v, v2);
			LuaInterface.ToLua.Push(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckTouchDown(System.IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments and returns SysUtil's touch-down boolean.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			bool value = Utils.SysUtil.CheckTouchDown();
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ConverScreenPosition(System.IntPtr L)
	{
		int result;
		try
		{
			// Takes one Vector2 position and returns the converted Vector2 from SysUtil.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector2 pos = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 v = Utils.SysUtil.ConverScreenPosition(pos);
			LuaInterface.ToLua.Push(L, v);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Encrypt(System.IntPtr L)
	{
		int result;
		try
		{
			// Slot 1 is the value and slot 2 the key, both strings; swapping them still passes the
			// checks but changes the result.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string v = LuaInterface.ToLua.CheckString(L, 1);
			string key = LuaInterface.ToLua.CheckString(L, 2);
			string s = Utils.SysUtil.Encrypt(v, key);
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Decrypt(System.IntPtr L)
	{
		int result;
		try
		{
			// Uses the same argument order as Encrypt: the value first, then the key.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string v = LuaInterface.ToLua.CheckString(L, 1);
			string key = LuaInterface.ToLua.CheckString(L, 2);
			string s = Utils.SysUtil.Decrypt(v, key);
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StrToUnixTimestamp(System.IntPtr L)
	{
		int result;
		try
		{
			// Parses the string through SysUtil and returns the timestamp as an int, so only
			// values that fit in 32 bits can come back.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string target = LuaInterface.ToLua.CheckString(L, 1);
			int num = Utils.SysUtil.StrToUnixTimestamp(target);
			LuaInterface.LuaDLL.lua_pushinteger(L, num);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUIScreenPoint(System.IntPtr L)
	{
		int result;
		try
		{
			// Returns the screen point of a RectTransform as a Vector2.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.RectTransform uiObj = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UnityEngine.Vector2 screenPoint = Utils.SysUtil.GetUIScreenPoint(uiObj);
			LuaInterface.ToLua.Push(L, screenPoint);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetScreenPoint(System.IntPtr L)
	{
		int result;
		try
		{
			// Projects a world-space Vector3 to a Vector2 screen point through SysUtil.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector3 worldPoint = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector2 screenPoint = Utils.SysUtil.GetScreenPoint(worldPoint);
			LuaInterface.ToLua.Push(L, screenPoint);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetLocalPointFromScreenPoint(System.IntPtr L)
	{
		int result;
		try
		{
			// The RectTransform comes first, then the screen point as a Vector2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform uiTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UnityEngine.Vector2 screenPoint = LuaInterface.ToLua.ToVector2(L, 2);
			UnityEngine.Vector2 localPointFromScreenPoint = Utils.SysUtil.GetLocalPointFromScreenPoint(uiTransform, screenPoint);
			LuaInterface.ToLua.Push(L, localPointFromScreenPoint);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetTargetLocalPointFromScreenPoint(System.IntPtr L)
	{
		int result;
		try
		{
			// The order is reversed from GetLocalPointFromScreenPoint: the screen point comes
			// first, read as a Vector3, then the target RectTransform. Swapping them fails the
			// RectTransform check on slot 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Vector3 screenPoint = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.RectTransform targetRT = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.RectTransform));
			UnityEngine.Vector2 targetLocalPoint = Utils.SysUtil.GetTargetLocalPointFromScreenPoint(screenPoint, targetRT);
			LuaInterface.ToLua.Push(L, targetLocalPoint);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StringInsertSeparator(System.IntPtr L)
	{
		int result;
		try
		{
			// The input string comes first, then the separator string; the resulting string is
			// returned.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string input = LuaInterface.ToLua.CheckString(L, 1);
			string separator = LuaInterface.ToLua.CheckString(L, 2);
			string s = Utils.SysUtil.StringInsertSeparator(input, separator);
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetStringLenWithoutColor(System.IntPtr L)
	{
		int result;
		try
		{
			// Returns the int length that SysUtil reports for the string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string in_str = LuaInterface.ToLua.CheckString(L, 1);
			int d = Utils.SysUtil.GetStringLenWithoutColor(in_str);
			LuaInterface.LuaDLL.lua_pushinteger(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetChineseStringLenWithoutColor(System.IntPtr L)
	{
		int result;
		try
		{
			// Same shape as GetStringLenWithoutColor, but the length comes from SysUtil's
			// Chinese-string variant.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string in_str = LuaInterface.ToLua.CheckString(L, 1);
			int d = Utils.SysUtil.GetChineseStringLenWithoutColor(in_str);
			LuaInterface.LuaDLL.lua_pushinteger(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetChineseStringWidth(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string str = LuaInterface.ToLua.CheckString(L, 1);
			// The font size is narrowed from a Lua double to float, and the float width is widened
			// back on return.
			float fontSize = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float d = Utils.SysUtil.GetChineseStringWidth(str, fontSize);
			LuaInterface.LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int InRectangle(System.IntPtr L)
	{
		int result;
		try
		{
			// Five arguments in order: the point, a forward Vector3, then three distances, each
			// narrowed to float.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			UnityEngine.Vector3 pointP = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 forward = LuaInterface.ToLua.ToVector3(L, 2);
			float distanceToCenter = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float distanceToLeftRight = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float distanceToFrontBack = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			// Only the boolean containment result is returned.
			bool value = Utils.SysUtil.InRectangle(pointP, forward, distanceToCenter, distanceToLeftRight, distanceToFrontBack);
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetLoadingSceneProgressValue(System.IntPtr L)
	{
		int result;
		try
		{
			// Returns SysUtil's loading progress as a Lua integer and takes no arguments.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			int loadingSceneProgressValue = Utils.SysUtil.GetLoadingSceneProgressValue();
			LuaInterface.LuaDLL.lua_pushinteger(L, loadingSceneProgressValue);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int InitLoadingScene(System.IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments and returns none; the work happens entirely in
			// SysUtil.InitLoadingScene.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Utils.SysUtil.InitLoadingScene();
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int HideLoadingScene(System.IntPtr L)
	{
		int result;
		try
		{
			// Same shape as InitLoadingScene, calling SysUtil.HideLoadingScene.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Utils.SysUtil.HideLoadingScene();
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int HideLoadContent(System.IntPtr L)
	{
		int result;
		try
		{
			// Same shape again, calling SysUtil.HideLoadContent.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Utils.SysUtil.HideLoadContent();
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetEasyTouchAvoidAllocUpdate(System.IntPtr L)
	{
		int result;
		try
		{
			// Requires exactly one boolean, which is passed on to SysUtil; nothing is returned.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			bool allocUpdate = LuaInterface.LuaDLL.luaL_checkboolean(L, 1);
			Utils.SysUtil.SetEasyTouchAvoidAllocUpdate(allocUpdate);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Vibrate(System.IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments, triggers SysUtil.Vibrate and returns nothing.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Utils.SysUtil.Vibrate();
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetMoveDir(System.IntPtr L)
	{
		int result;
		try
		{
			// GetMoveDir accepts two or three arguments. With two, the screen Z is fixed at 0, so
			// (cam, 1.5) becomes GetMoveDir(cam, 1.5, 0).
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				UnityEngine.Camera referenceCamera = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				// The second argument is narrowed to float before the call.
				float num2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 dir = Utils.SysUtil.GetMoveDir(referenceCamera, num2, 0f);
				LuaInterface.ToLua.Push(L, dir);
				result = 1;
			}
			else if (num == 3)
			{
				UnityEngine.Camera referenceCamera2 = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				float num3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				// A third argument replaces the default 0 as the screen Z.
				float in_screenZ = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				UnityEngine.Vector3 dir2 = Utils.SysUtil.GetMoveDir(referenceCamera2, num3, in_screenZ);
				LuaInterface.ToLua.Push(L, dir2);
				result = 1;
			}
			else
			{
				// Any count other than two or three raises this error.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Utils.SysUtil.GetMoveDir");
			}
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RotateAngle(System.IntPtr L)
	{
		int result;
		try
		{
			// Three arguments: the role GameObject, the reference Camera, and an angle narrowed to
			// float. Nothing is returned.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject roleObj = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			UnityEngine.Camera referenceCamera = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			float angle = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			Utils.SysUtil.RotateAngle(roleObj, referenceCamera, angle);
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSystemType(System.IntPtr L)
	{
		int result;
		try
		{
			// Returns SysUtil's system type string and takes no arguments.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string systemType = Utils.SysUtil.GetSystemType();
			LuaInterface.LuaDLL.lua_pushstring(L, systemType);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetInternetReachability(System.IntPtr L)
	{
		int result;
		try
		{
			// Returns SysUtil's reachability description as a string.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string internetReachability = Utils.SysUtil.GetInternetReachability();
			LuaInterface.LuaDLL.lua_pushstring(L, internetReachability);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetMacAddressByNetworkInformation(System.IntPtr L)
	{
		int result;
		try
		{
			// Returns the string that SysUtil.GetMacAddressByNetworkInformation produces.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string macAddressByNetworkInformation = Utils.SysUtil.GetMacAddressByNetworkInformation();
			LuaInterface.LuaDLL.lua_pushstring(L, macAddressByNetworkInformation);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	/// <summary>
	/// The getter does no argument count check and reads the static field fresh on every Lua
	/// access, so changes made from C# show up at once.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isDebug(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, Utils.SysUtil.isDebug);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_InputPosition(System.IntPtr L)
	{
		int result;
		try
		{
			// Reads SysUtil.InputPosition on every access; no value is cached on the Lua side.
			LuaInterface.ToLua.Push(L, Utils.SysUtil.InputPosition);
			result = 1;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isDebug(System.IntPtr L)
	{
		int result;
		try
		{
			// The assigned value is read from slot 2, and slot 1 is not read here. A non-boolean
			// value raises a Lua error before the field changes.
			bool isDebug = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// Writes straight into the static field, so C# code reading SysUtil.isDebug sees the
			// new value immediately.
			Utils.SysUtil.isDebug = isDebug;
			result = 0;
		}
		catch (System.Exception exception)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, exception);
		}

		return result;
	}
}
