/*
 * Exposes MUGame.LuaAliyun to Lua scripts through tolua. Register builds a Lua class table whose
 * entries point at the static callbacks below. Each callback reads its arguments from the Lua
 * stack, converts them with ToLua/LuaDLL checks, calls the matching C# member and pushes any
 * string result back. For instance methods, slot 1 holds the LuaAliyun object. Overloads are
 * chosen by the argument count from lua_gettop, and omitted trailing parameters get fixed
 * defaults. Every callback catches managed exceptions and turns them into Lua errors through
 * toluaL_exception.
 */
using System;
using LuaInterface;

public class MUGame_LuaAliyunWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the registration, so every RegFunction and RegVar between
	/// them lands on the LuaAliyun class table, declared with object as its base type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MUGame.LuaAliyun), typeof(object), null);
		// The string keys are the names Lua scripts call; renaming one breaks Lua callers even
		// when the C# callback is unchanged.
		L.RegFunction("GetInstance", new LuaCSFunction(MUGame_LuaAliyunWrap.GetInstance));
		L.RegFunction("SetBucket", new LuaCSFunction(MUGame_LuaAliyunWrap.SetBucket));
		L.RegFunction("GetBucket", new LuaCSFunction(MUGame_LuaAliyunWrap.GetBucket));
		L.RegFunction("InitOverseas", new LuaCSFunction(MUGame_LuaAliyunWrap.InitOverseas));
		L.RegFunction("Init", new LuaCSFunction(MUGame_LuaAliyunWrap.Init));
		L.RegFunction("DownOverrideFile", new LuaCSFunction(MUGame_LuaAliyunWrap.DownOverrideFile));
		L.RegFunction("DownloadFile", new LuaCSFunction(MUGame_LuaAliyunWrap.DownloadFile));
		L.RegFunction("UploadFileOverseas", new LuaCSFunction(MUGame_LuaAliyunWrap.UploadFileOverseas));
		L.RegFunction("UploadFile", new LuaCSFunction(MUGame_LuaAliyunWrap.UploadFile));
		L.RegFunction("DeleteFile", new LuaCSFunction(MUGame_LuaAliyunWrap.DeleteFile));
		L.RegFunction("DeleteFileList", new LuaCSFunction(MUGame_LuaAliyunWrap.DeleteFileList));
		L.RegFunction("AbortTask", new LuaCSFunction(MUGame_LuaAliyunWrap.AbortTask));
		L.RegFunction("AbortAllTasks", new LuaCSFunction(MUGame_LuaAliyunWrap.AbortAllTasks));
		// "New" maps to the constructor wrapper, so Lua creates a fresh instance with
		// LuaAliyun.New(), distinct from calling GetInstance.
		L.RegFunction("New", new LuaCSFunction(MUGame_LuaAliyunWrap._CreateMUGame_LuaAliyun));
		// __tostring routes tostring() on an instance through the generic ToLua string conversion.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter with a setter, making each bucket name readable and assignable
		// from Lua as if it were a field, e.g. obj.BucketName_Check = "x".
		L.RegVar("BucketName_NoCheck", new LuaCSFunction(MUGame_LuaAliyunWrap.get_BucketName_NoCheck), new LuaCSFunction(MUGame_LuaAliyunWrap.set_BucketName_NoCheck));
		L.RegVar("BucketName_Check", new LuaCSFunction(MUGame_LuaAliyunWrap.get_BucketName_Check), new LuaCSFunction(MUGame_LuaAliyunWrap.set_BucketName_Check));
		L.EndClass();
	}

	/// <summary>
	/// Accepts only zero arguments: any argument, even an explicit nil, makes the stack count
	/// nonzero and leads to the error branch instead of construction. The returned int is the
	/// number of values pushed on the Lua stack, 1 for the new object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMUGame_LuaAliyun(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop gives the count of arguments on the stack, which selects the constructor
			// form.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				MUGame.LuaAliyun o = new MUGame.LuaAliyun();
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUGame.LuaAliyun.New");
			}
		}
		catch (Exception e)
		{
			// Any C# exception is converted into a Lua error here instead of propagating across
			// the native boundary.
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetInstance(IntPtr L)
	{
		int result;
		try
		{
			// A count of zero means GetInstance is called with dot syntax,
			// LuaAliyun.GetInstance(); calling it with a colon passes the table as argument 1 and
			// fails this check.
			ToLua.CheckArgsCount(L, 0);
			// The object from GetInstance is pushed as the single result, hence the return of 1.
			MUGame.LuaAliyun luaAliyun = MUGame.LuaAliyun.GetInstance();
			ToLua.PushObject(L, luaAliyun);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetBucket(IntPtr L)
	{
		int result;
		try
		{
			// Three slots: self, bucket name and url. Colon syntax, obj:SetBucket(name, url),
			// fills slot 1; a dot call without the object shifts every argument and the
			// CheckObject on slot 1 fails.
			ToLua.CheckArgsCount(L, 3);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
			string bucketName = ToLua.CheckString(L, 2);
			string url = ToLua.CheckString(L, 3);
			luaAliyun.SetBucket(bucketName, url);
			// Returns 0, so Lua receives no values from SetBucket.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetBucket(IntPtr L)
	{
		int result;
		try
		{
			// Two slots: self and the bucket name to look up; the result of GetBucket is pushed as
			// one string.
			ToLua.CheckArgsCount(L, 2);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
			string bucketName = ToLua.CheckString(L, 2);
			string bucket = luaAliyun.GetBucket(bucketName);
			LuaDLL.lua_pushstring(L, bucket);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InitOverseas(IntPtr L)
	{
		int result;
		try
		{
			// Two Lua forms. Five slots (self plus four) pass supportFolder as false; six slots
			// read a sixth boolean. Any other count, e.g. four, goes to the error branch.
			int num = LuaDLL.lua_gettop(L);
			if (num == 5)
			{
				MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string bucketName = ToLua.CheckString(L, 2);
				string url = ToLua.CheckString(L, 3);
				string accessKeyID = ToLua.CheckString(L, 4);
				// The port arrives as a Lua number (a double), and the cast truncates toward zero,
				// so 8080.7 becomes 8080; no range check is made here.
				int port = (int)LuaDLL.luaL_checknumber(L, 5);
				// The five-slot form fixes the last parameter to false.
				luaAliyun.InitOverseas(bucketName, url, accessKeyID, port, false);
				result = 0;
			}
			else if (num == 6)
			{
				MUGame.LuaAliyun luaAliyun2 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string bucketName2 = ToLua.CheckString(L, 2);
				string url2 = ToLua.CheckString(L, 3);
				string accessKeyID2 = ToLua.CheckString(L, 4);
				int port2 = (int)LuaDLL.luaL_checknumber(L, 5);
				bool supportFolder = LuaDLL.luaL_checkboolean(L, 6);
				luaAliyun2.InitOverseas(bucketName2, url2, accessKeyID2, port2, supportFolder);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUGame.LuaAliyun.InitOverseas");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		int result;
		try
		{
			// Only one form: exactly self plus bucket name, url, access key id and port. Unlike
			// InitOverseas there is no optional sixth flag.
			ToLua.CheckArgsCount(L, 5);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
			string bucketName = ToLua.CheckString(L, 2);
			string url = ToLua.CheckString(L, 3);
			string accessKeyID = ToLua.CheckString(L, 4);
			// Same truncating port conversion as InitOverseas.
			int port = (int)LuaDLL.luaL_checknumber(L, 5);
			luaAliyun.Init(bucketName, url, accessKeyID, port);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DownOverrideFile(IntPtr L)
	{
		int result;
		try
		{
			// Three forms by count. Three slots pass null for both callbacks, four add a progress
			// handler, and five add a MUGame.DownloadCallback. Callbacks are positional, so
			// supplying the DownloadCallback requires a value in slot 4 as well.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string remoteFilePath = ToLua.CheckString(L, 2);
				string toLocalFilePath = ToLua.CheckString(L, 3);
				// The string returned by DownOverrideFile is pushed as the single Lua result in
				// every form.
				string arg = luaAliyun.DownOverrideFile(remoteFilePath, toLocalFilePath, null, null);
				LuaDLL.lua_pushstring(L, arg);
				result = 1;
			}
			else if (num == 4)
			{
				MUGame.LuaAliyun luaAliyun2 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string remoteFilePath2 = ToLua.CheckString(L, 2);
				string toLocalFilePath2 = ToLua.CheckString(L, 3);
				// CheckDelegate converts the value in slot 4 into an EventHandler of Aliyun.OSS
				// StreamTransferProgressArgs, so a Lua function given here is wrapped as that C#
				// delegate.
				EventHandler<Aliyun.OSS.StreamTransferProgressArgs> progressCallback = (EventHandler<Aliyun.OSS.StreamTransferProgressArgs>)ToLua.CheckDelegate<EventHandler<Aliyun.OSS.StreamTransferProgressArgs>>(L, 4);
				string arg2 = luaAliyun2.DownOverrideFile(remoteFilePath2, toLocalFilePath2, progressCallback, null);
				LuaDLL.lua_pushstring(L, arg2);
				result = 1;
			}
			else if (num == 5)
			{
				MUGame.LuaAliyun luaAliyun3 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string remoteFilePath3 = ToLua.CheckString(L, 2);
				string toLocalFilePath3 = ToLua.CheckString(L, 3);
				EventHandler<Aliyun.OSS.StreamTransferProgressArgs> progressCallback2 = (EventHandler<Aliyun.OSS.StreamTransferProgressArgs>)ToLua.CheckDelegate<EventHandler<Aliyun.OSS.StreamTransferProgressArgs>>(L, 4);
				// Slot 5 is converted to MUGame.DownloadCallback the same way and passed as the
				// last argument.
				MUGame.DownloadCallback downloadCallback = (MUGame.DownloadCallback)ToLua.CheckDelegate<MUGame.DownloadCallback>(L, 5);
				string arg3 = luaAliyun3.DownOverrideFile(remoteFilePath3, toLocalFilePath3, progressCallback2, downloadCallback);
				LuaDLL.lua_pushstring(L, arg3);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUGame.LuaAliyun.DownOverrideFile");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DownloadFile(IntPtr L)
	{
		int result;
		try
		{
			// Mirrors DownOverrideFile's three argument forms exactly and differs only in the
			// LuaAliyun method it calls; keep the two in step when changing either.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string remoteFilePath = ToLua.CheckString(L, 2);
				string toLocalFilePath = ToLua.CheckString(L, 3);
				string arg = luaAliyun.DownloadFile(remoteFilePath, toLocalFilePath, null, null);
				LuaDLL.lua_pushstring(L, arg);
				result = 1;
			}
			else if (num == 4)
			{
				MUGame.LuaAliyun luaAliyun2 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string remoteFilePath2 = ToLua.CheckString(L, 2);
				string toLocalFilePath2 = ToLua.CheckString(L, 3);
				EventHandler<Aliyun.OSS.StreamTransferProgressArgs> progressCallback = (EventHandler<Aliyun.OSS.StreamTransferProgressArgs>)ToLua.CheckDelegate<EventHandler<Aliyun.OSS.StreamTransferProgressArgs>>(L, 4);
				string arg2 = luaAliyun2.DownloadFile(remoteFilePath2, toLocalFilePath2, progressCallback, null);
				LuaDLL.lua_pushstring(L, arg2);
				result = 1;
			}
			else if (num == 5)
			{
				MUGame.LuaAliyun luaAliyun3 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string remoteFilePath3 = ToLua.CheckString(L, 2);
				string toLocalFilePath3 = ToLua.CheckString(L, 3);
				EventHandler<Aliyun.OSS.StreamTransferProgressArgs> progressCallback2 = (EventHandler<Aliyun.OSS.StreamTransferProgressArgs>)ToLua.CheckDelegate<EventHandler<Aliyun.OSS.StreamTransferProgressArgs>>(L, 4);
				MUGame.DownloadCallback downloadCallback = (MUGame.DownloadCallback)ToLua.CheckDelegate<MUGame.DownloadCallback>(L, 5);
				string arg3 = luaAliyun3.DownloadFile(remoteFilePath3, toLocalFilePath3, progressCallback2, downloadCallback);
				LuaDLL.lua_pushstring(L, arg3);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUGame.LuaAliyun.DownloadFile");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UploadFileOverseas(IntPtr L)
	{
		int result;
		try
		{
			// Five forms, from 3 to 7 slots. Omitted trailing values default to:
			// autoDeleteWhenDone true, progress callback null, OnPutObject null, final flag false.
			// For example obj:UploadFileOverseas(a, b, false) has 4 slots and passes (a, b, false,
			// null, null, false).
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string localFileName = ToLua.CheckString(L, 2);
				string uploadFileName = ToLua.CheckString(L, 3);
				// With only the two names given, autoDeleteWhenDone defaults to true, not false.
				string arg = luaAliyun.UploadFileOverseas(localFileName, uploadFileName, true, null, null, false);
				LuaDLL.lua_pushstring(L, arg);
				result = 1;
			}
			else if (num == 4)
			{
				MUGame.LuaAliyun luaAliyun2 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string localFileName2 = ToLua.CheckString(L, 2);
				string uploadFileName2 = ToLua.CheckString(L, 3);
				bool autoDeleteWhenDone = LuaDLL.luaL_checkboolean(L, 4);
				string arg2 = luaAliyun2.UploadFileOverseas(localFileName2, uploadFileName2, autoDeleteWhenDone, null, null, false);
				LuaDLL.lua_pushstring(L, arg2);
				result = 1;
			}
			else if (num == 5)
			{
				MUGame.LuaAliyun luaAliyun3 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string localFileName3 = ToLua.CheckString(L, 2);
				string uploadFileName3 = ToLua.CheckString(L, 3);
				bool autoDeleteWhenDone2 = LuaDLL.luaL_checkboolean(L, 4);
				// The progress handler sits in slot 5 here, one slot later than in the download
				// wrappers, because slot 4 is the boolean.
				EventHandler<Aliyun.OSS.StreamTransferProgressArgs> progressCallback = (EventHandler<Aliyun.OSS.StreamTransferProgressArgs>)ToLua.CheckDelegate<EventHandler<Aliyun.OSS.StreamTransferProgressArgs>>(L, 5);
				string arg3 = luaAliyun3.UploadFileOverseas(localFileName3, uploadFileName3, autoDeleteWhenDone2, progressCallback, null, false);
				LuaDLL.lua_pushstring(L, arg3);
				result = 1;
			}
			else if (num == 6)
			{
				MUGame.LuaAliyun luaAliyun4 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string localFileName4 = ToLua.CheckString(L, 2);
				string uploadFileName4 = ToLua.CheckString(L, 3);
				bool autoDeleteWhenDone3 = LuaDLL.luaL_checkboolean(L, 4);
				EventHandler<Aliyun.OSS.StreamTransferProgressArgs> progressCallback2 = (EventHandler<Aliyun.OSS.StreamTransferProgressArgs>)ToLua.CheckDelegate<EventHandler<Aliyun.OSS.StreamTransferProgressArgs>>(L, 5);
				// Slot 6 is converted to the Aliyun.OSS.Helper.OnPutObject delegate type and
				// passed after the progress handler.
				Aliyun.OSS.Helper.OnPutObject onPutObject = (Aliyun.OSS.Helper.OnPutObject)ToLua.CheckDelegate<Aliyun.OSS.Helper.OnPutObject>(L, 6);
				string arg4 = luaAliyun4.UploadFileOverseas(localFileName4, uploadFileName4, autoDeleteWhenDone3, progressCallback2, onPutObject, false);
				LuaDLL.lua_pushstring(L, arg4);
				result = 1;
			}
			else if (num == 7)
			{
				MUGame.LuaAliyun luaAliyun5 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string localFileName5 = ToLua.CheckString(L, 2);
				string uploadFileName5 = ToLua.CheckString(L, 3);
				bool autoDeleteWhenDone4 = LuaDLL.luaL_checkboolean(L, 4);
				EventHandler<Aliyun.OSS.StreamTransferProgressArgs> progressCallback3 = (EventHandler<Aliyun.OSS.StreamTransferProgressArgs>)ToLua.CheckDelegate<EventHandler<Aliyun.OSS.StreamTransferProgressArgs>>(L, 5);
				Aliyun.OSS.Helper.OnPutObject onPutObject2 = (Aliyun.OSS.Helper.OnPutObject)ToLua.CheckDelegate<Aliyun.OSS.Helper.OnPutObject>(L, 6);
				// Only the seven-slot form lets Lua set the final boolean; every shorter form
				// passes false.
				bool flag = LuaDLL.luaL_checkboolean(L, 7);
				string arg5 = luaAliyun5.UploadFileOverseas(localFileName5, uploadFileName5, autoDeleteWhenDone4, progressCallback3, onPutObject2, flag);
				LuaDLL.lua_pushstring(L, arg5);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUGame.LuaAliyun.UploadFileOverseas");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UploadFile(IntPtr L)
	{
		int result;
		try
		{
			// Takes the same first five slots as UploadFileOverseas but has no seventh flag, so
			// its forms stop at six slots; a seven-slot call reaches the error branch.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string localFileName = ToLua.CheckString(L, 2);
				string uploadFileName = ToLua.CheckString(L, 3);
				// As in UploadFileOverseas, autoDeleteWhenDone defaults to true when only the two
				// names are given.
				string arg = luaAliyun.UploadFile(localFileName, uploadFileName, true, null, null);
				LuaDLL.lua_pushstring(L, arg);
				result = 1;
			}
			else if (num == 4)
			{
				MUGame.LuaAliyun luaAliyun2 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string localFileName2 = ToLua.CheckString(L, 2);
				string uploadFileName2 = ToLua.CheckString(L, 3);
				bool autoDeleteWhenDone = LuaDLL.luaL_checkboolean(L, 4);
				string arg2 = luaAliyun2.UploadFile(localFileName2, uploadFileName2, autoDeleteWhenDone, null, null);
				LuaDLL.lua_pushstring(L, arg2);
				result = 1;
			}
			else if (num == 5)
			{
				MUGame.LuaAliyun luaAliyun3 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string localFileName3 = ToLua.CheckString(L, 2);
				string uploadFileName3 = ToLua.CheckString(L, 3);
				bool autoDeleteWhenDone2 = LuaDLL.luaL_checkboolean(L, 4);
				EventHandler<Aliyun.OSS.StreamTransferProgressArgs> progressCallback = (EventHandler<Aliyun.OSS.StreamTransferProgressArgs>)ToLua.CheckDelegate<EventHandler<Aliyun.OSS.StreamTransferProgressArgs>>(L, 5);
				string arg3 = luaAliyun3.UploadFile(localFileName3, uploadFileName3, autoDeleteWhenDone2, progressCallback, null);
				LuaDLL.lua_pushstring(L, arg3);
				result = 1;
			}
			else if (num == 6)
			{
				MUGame.LuaAliyun luaAliyun4 = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
				string localFileName4 = ToLua.CheckString(L, 2);
				string uploadFileName4 = ToLua.CheckString(L, 3);
				bool autoDeleteWhenDone3 = LuaDLL.luaL_checkboolean(L, 4);
				EventHandler<Aliyun.OSS.StreamTransferProgressArgs> progressCallback2 = (EventHandler<Aliyun.OSS.StreamTransferProgressArgs>)ToLua.CheckDelegate<EventHandler<Aliyun.OSS.StreamTransferProgressArgs>>(L, 5);
				Aliyun.OSS.Helper.OnPutObject onPutObject = (Aliyun.OSS.Helper.OnPutObject)ToLua.CheckDelegate<Aliyun.OSS.Helper.OnPutObject>(L, 6);
				string arg4 = luaAliyun4.UploadFile(localFileName4, uploadFileName4, autoDeleteWhenDone3, progressCallback2, onPutObject);
				LuaDLL.lua_pushstring(L, arg4);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: MUGame.LuaAliyun.UploadFile");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DeleteFile(IntPtr L)
	{
		int result;
		try
		{
			// Exactly three slots: self, remote path and an OnDeleteObject delegate. The delegate
			// is required because there is no shorter form.
			ToLua.CheckArgsCount(L, 3);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
			string remoteFilePath = ToLua.CheckString(L, 2);
			Aliyun.OSS.Helper.OnDeleteObject onDeleteObject = (Aliyun.OSS.Helper.OnDeleteObject)ToLua.CheckDelegate<Aliyun.OSS.Helper.OnDeleteObject>(L, 3);
			luaAliyun.DeleteFile(remoteFilePath, onDeleteObject);
			// Lua receives no return values from this call.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DeleteFileList(IntPtr L)
	{
		int result;
		try
		{
			// Four slots: self, a remote path, the list of paths and an OnDeleteObjects delegate,
			// with no optional forms.
			ToLua.CheckArgsCount(L, 4);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
			string remotePath = ToLua.CheckString(L, 2);
			// Slot 3 is read with CheckObject as an IList<string>, so the caller passes an object
			// of that C# type rather than relying on a conversion here.
			System.Collections.Generic.IList<string> remoteFilePathList = (System.Collections.Generic.IList<string>)ToLua.CheckObject<System.Collections.Generic.IList<string>>(L, 3);
			Aliyun.OSS.Helper.OnDeleteObjects onDeleteObjects = (Aliyun.OSS.Helper.OnDeleteObjects)ToLua.CheckDelegate<Aliyun.OSS.Helper.OnDeleteObjects>(L, 4);
			luaAliyun.DeleteFileList(remotePath, remoteFilePathList, onDeleteObjects);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AbortTask(IntPtr L)
	{
		int result;
		try
		{
			// Two slots: self and the string handed to AbortTask.
			ToLua.CheckArgsCount(L, 2);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
			string originFileName = ToLua.CheckString(L, 2);
			luaAliyun.AbortTask(originFileName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AbortAllTasks(IntPtr L)
	{
		int result;
		try
		{
			// Only self; any extra argument fails the count check.
			ToLua.CheckArgsCount(L, 1);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)ToLua.CheckObject<MUGame.LuaAliyun>(L, 1);
			luaAliyun.AbortAllTasks();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Reads slot 1 with ToObject instead of CheckObject, so a nil or missing receiver is not
	/// rejected up front. The cast then yields null, the property access throws, and the catch
	/// reports it with the nil-index message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BucketName_NoCheck(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)obj;
			string bucketName_NoCheck = luaAliyun.BucketName_NoCheck;
			LuaDLL.lua_pushstring(L, bucketName_NoCheck);
			result = 1;
		}
		catch (Exception e)
		{
			// obj is declared before the try so the catch can pass whatever was read from slot 1
			// together with the message.
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index BucketName_NoCheck on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Same pattern as the NoCheck getter, reading BucketName_Check instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BucketName_Check(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)obj;
			string bucketName_Check = luaAliyun.BucketName_Check;
			LuaDLL.lua_pushstring(L, bucketName_Check);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index BucketName_Check on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Setter for obj.BucketName_NoCheck = value: slot 1 holds the object and slot 2 the assigned
	/// value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_BucketName_NoCheck(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)obj;
			// The value is checked before assignment, so a failed check throws before the property
			// is touched and leaves it unchanged.
			string bucketName_NoCheck = ToLua.CheckString(L, 2);
			luaAliyun.BucketName_NoCheck = bucketName_NoCheck;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index BucketName_NoCheck on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Mirrors the NoCheck setter for BucketName_Check, with the same nil-receiver handling in its
	/// catch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_BucketName_Check(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MUGame.LuaAliyun luaAliyun = (MUGame.LuaAliyun)obj;
			string bucketName_Check = ToLua.CheckString(L, 2);
			luaAliyun.BucketName_Check = bucketName_Check;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index BucketName_Check on a nil value");
		}
		return result;
	}
}
