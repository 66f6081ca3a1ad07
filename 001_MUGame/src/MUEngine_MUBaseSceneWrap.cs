/// <summary>
/// Exposes the engine's scene class to Lua through ToLua. Register builds a Lua class table that
/// maps names to the static callbacks below. Each callback reads its arguments from the Lua stack,
/// calls the matching scene member and pushes any results back. Instance callbacks treat stack slot
/// 1 as the scene, while the static terrain query starts its own arguments at slot 1. Overloads are
/// picked by argument count and, where counts tie, by a runtime type test. Every callback returns
/// how many values it pushed and turns any C# exception into a Lua error, so Register must run
/// against a state before Lua code can use the type.
/// </summary>
public class MUEngine_MUBaseSceneWrap
{
    /// <summary>
    /// Every RegFunction and RegVar call must sit between BeginClass and EndClass so the entry
    /// lands on this class's table; the order among them does not matter.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        // Passing ComponentObject as the base type lets lookups of names not registered here fall
        // through to the base class's bindings; the null third argument leaves no extra metatable.
        L.BeginClass(typeof(MUEngine.MUBaseScene), typeof(MUEngine.Implement.ComponentObject),null);
        L.RegFunction("GetPlayingEffectNum", GetPlayingEffectNum);
        L.RegFunction("LoadScene", LoadScene);
        L.RegFunction("LoadNavMesh", LoadNavMesh);
        L.RegFunction("PreLoadScene", PreLoadScene);
        L.RegFunction("ExGetFlags", ExGetFlags);
        // Lua names are case sensitive, so the lowercase instance query and the capitalised static
        // query are two separate entries with different signatures.
        L.RegFunction("getIntersectTerrainPos", getIntersectTerrainPos);
        L.RegFunction("GetIntersectTerrainPos", GetIntersectTerrainPos);
        L.RegFunction("Update", Update);
        L.RegFunction("CameraLateUpdate", CameraLateUpdate);
        L.RegFunction("AddLateUpdatComponet", AddLateUpdatComponet);
        L.RegFunction("RmLateUpdatComponet", RmLateUpdatComponet);
        L.RegFunction("LateUpdate", LateUpdate);
        // Lua code constructs with Scene.New(), which reaches only the parameterless constructor.
        L.RegFunction("New", _CreateMUEngine_MUBaseScene);
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        // Entries registered with both accessors can be read and written from Lua; those with a
        // null setter, such as Camera, Terrain and CurSceneName, are read-only there.
        L.RegVar("mRayDistance", get_mRayDistance, set_mRayDistance);
        L.RegVar("tBeginTime", get_tBeginTime, set_tBeginTime);
        L.RegVar("Camera", get_Camera, null);
        L.RegVar("Terrain", get_Terrain, null);
        // The setters for these callback members assign the delegate outright, so setting one from
        // Lua replaces any handler already stored rather than adding to it.
        L.RegVar("OnEnterScene", get_OnEnterScene, set_OnEnterScene);
        L.RegVar("OnEnterSceneWithName", get_OnEnterSceneWithName, set_OnEnterSceneWithName);
        L.RegVar("OnDynamicLoadedOk", get_OnDynamicLoadedOk, set_OnDynamicLoadedOk);
        L.RegVar("OnLeaveScene", get_OnLeaveScene, set_OnLeaveScene);
        L.RegVar("OnPrintTimeTemp", get_OnPrintTimeTemp, set_OnPrintTimeTemp);
        L.RegVar("OnHideEntityGroup", get_OnHideEntityGroup, set_OnHideEntityGroup);
        L.RegVar("LightFaceEffect", get_LightFaceEffect, null);
        L.RegVar("MainLightFace", get_MainLightFace, null);
        L.RegVar("CurSceneName", get_CurSceneName, null);
        L.RegVar("IsChunkSceneXY", get_IsChunkSceneXY, set_IsChunkSceneXY);
        L.EndClass();
    }

    /// <summary>
    /// The attribute lets ahead-of-time compiled platforms hand this static method to native Lua as
    /// a C function; every callback in this class carries it for the same reason.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int _CreateMUEngine_MUBaseScene(System.IntPtr L)
    {
        try
        {
            // lua_gettop counts the values Lua passed; Scene.New() gives zero.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                MUEngine.MUBaseScene obj = new MUEngine.MUBaseScene();
                LuaInterface.ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                // Any other count, for example Scene.New(1), raises a Lua error with this text
                // instead of ignoring the extra argument.
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MUEngine.MUBaseScene.New");
            }
        }
        catch (System.Exception e)
        {
            // Converts an exception thrown by the constructor into a Lua error; the returned value
            // is what the C function contract expects.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetPlayingEffectNum(System.IntPtr L)
    {
        try
        {
            // Only self is allowed: scene:GetPlayingEffectNum() passes the scene in slot 1 through
            // colon syntax, whereas scene.GetPlayingEffectNum() passes nothing and fails here.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // CheckObject raises a Lua error if slot 1 is not a scene, so the cast cannot fail on
            // a wrong type.
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
            int o = obj.GetPlayingEffectNum();
            // The count is pushed as a Lua integer, and returning 1 tells Lua one result is on the
            // stack.
            LuaInterface.LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int LoadScene(System.IntPtr L)
    {
        try
        {
            // The count includes self, so the number of real arguments is count minus one.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // For example, scene:LoadScene("a") gives count 2 and calls the one-string overload,
            // while scene:LoadScene("a", "b", true) gives count 4 and calls the three-argument
            // overload.
            if (count == 2)
            {
                MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                obj.LoadScene(arg0);
                // Nothing is pushed, so the Lua call returns no values.
                return 0;
            }
            else if (count == 3)
            {
                MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                string arg1 = LuaInterface.ToLua.CheckString(L, 3);
                obj.LoadScene(arg0, arg1);
                return 0;
            }
            else if (count == 4)
            {
                MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                string arg1 = LuaInterface.ToLua.CheckString(L, 3);
                // luaL_checkboolean raises a Lua error unless slot 4 holds a real boolean, so nil
                // or a number is rejected rather than read as false.
                bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
                obj.LoadScene(arg0, arg1, arg2);
                return 0;
            }
            else if (count == 5)
            {
                MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                string arg1 = LuaInterface.ToLua.CheckString(L, 3);
                bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
                bool arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
                obj.LoadScene(arg0, arg1, arg2, arg3);
                return 0;
            }
            else
            {
                // Reached when no argument follows self or when more than four do.
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUBaseScene.LoadScene");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int LoadNavMesh(System.IntPtr L)
    {
        try
        {
            // Exactly self plus one path string is accepted; any other count raises a Lua error
            // before the scene is touched.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.LoadNavMesh(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int PreLoadScene(System.IntPtr L)
    {
        try
        {
            // Same shape as LoadNavMesh: self plus one string, nothing returned.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.PreLoadScene(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int ExGetFlags(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
            // ToVector3 converts the Lua vector at slot 2 into a Unity struct, passed by value to
            // ExGetFlags.
            UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
            int o = obj.ExGetFlags(arg0);
            // The flags come back to Lua as a single integer result.
            LuaInterface.LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int getIntersectTerrainPos(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 3);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
            // The second argument must be an object implementing IDetourSender; CheckObject raises
            // a Lua error for anything else.
            MUEngine.IDetourSender arg0 = (MUEngine.IDetourSender)LuaInterface.ToLua.CheckObject<MUEngine.IDetourSender>(L, 2);
            UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
            // Lua has no by-reference parameters, so the vector that the call may update is pushed
            // after the boolean as a second result, and a caller writes local ok, pos =
            // scene:getIntersectTerrainPos(sender, pos).
            bool o = obj.getIntersectTerrainPos(arg0,ref arg1);
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            LuaInterface.ToLua.Push(L, arg1);
            return 2;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }    

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetIntersectTerrainPos(System.IntPtr L)
    {
        try
        {
            // This method is static, so no scene sits on the stack: slot 1 is already the first
            // real argument, and the counts below equal the C# parameter counts, as in
            // Scene.GetIntersectTerrainPos(ray, a, b).
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // Three arguments always select the Ray overload; both vectors are by reference and
            // come back as the second and third results.
            if (count == 3)
            {
                UnityEngine.Ray arg0 = LuaInterface.ToLua.ToRay(L, 1);
                UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
                UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
                bool o = MUEngine.MUBaseScene.GetIntersectTerrainPos(arg0, ref arg1,ref arg2);
                LuaInterface.LuaDLL.lua_pushboolean(L, o);
                LuaInterface.ToLua.Push(L, arg1);
                LuaInterface.ToLua.Push(L, arg2);
				return 3;
            }
            else if (count == 4)
            {
                // Four arguments fit either a Ray form ending in an int or a Camera form with
                // three vectors, so all four slot types are tested and the Ray form is tried
                // first.
                if (LuaInterface.TypeChecker.CheckTypes<UnityEngine.Ray, UnityEngine.Vector3, UnityEngine.Vector3, System.Int32>(L, 1))
                {
                    UnityEngine.Ray arg0 = LuaInterface.ToLua.ToRay(L, 1);
                    UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
                    UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
                    // CheckTypes has already accepted slot 4 as a number, so a plain conversion is
                    // enough; the cast truncates, so 2.9 becomes 2.
                    int arg3 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
                    bool o = MUEngine.MUBaseScene.GetIntersectTerrainPos(arg0, ref arg1, ref arg2, arg3);
                    LuaInterface.LuaDLL.lua_pushboolean(L, o);
                    LuaInterface.ToLua.Push(L, arg1);
                    LuaInterface.ToLua.Push(L, arg2);
                    return 3;
                }
                else if (LuaInterface.TypeChecker.CheckTypes<UnityEngine.Camera, UnityEngine.Vector3, UnityEngine.Vector3, UnityEngine.Vector3>(L, 1))
                {
                    // An unchecked ToObject is enough here because CheckTypes has just confirmed
                    // that slot 1 holds a Camera.
                    UnityEngine.Camera arg0 = (UnityEngine.Camera)LuaInterface.ToLua.ToObject(L, 1);
                    UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
                    UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
                    UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 4);
                    // In the Camera forms the first vector goes in by value and is not returned,
                    // so Lua receives the boolean followed by the updated values of slots 3 and 4.
                    bool o = MUEngine.MUBaseScene.GetIntersectTerrainPos(arg0, arg1, ref arg2, ref arg3);
                    LuaInterface.LuaDLL.lua_pushboolean(L, o);
                    LuaInterface.ToLua.Push(L, arg2);
                    LuaInterface.ToLua.Push(L, arg3);
                    return 3;
                }
            else
                {
                    // Four arguments matching neither signature raise this error.
                    return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUBaseScene.GetIntersectTerrainPos");
                }
            }
            else if (count == 5)
            {
                // Five arguments fit only the Camera overload with a trailing int, so no type test
                // is made; CheckObject and luaL_checknumber raise Lua errors if slot 1 or slot 5
                // has the wrong type.
                UnityEngine.Camera arg0 = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
                UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
                UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
                UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 4);
                // luaL_checknumber returns a double, and the cast truncates toward zero, so 5.7
                // becomes 5.
                int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
                bool o = MUEngine.MUBaseScene.GetIntersectTerrainPos(arg0, arg1, ref arg2, ref arg3, arg4);
                LuaInterface.LuaDLL.lua_pushboolean(L, o);
                LuaInterface.ToLua.Push(L, arg2);
                LuaInterface.ToLua.Push(L, arg3);
                return 3;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: MUEngine.MUBaseScene.GetIntersectTerrainPos");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Update(System.IntPtr L)
    {
        try
        {
            // Only self is accepted; the scene's Update runs synchronously inside this Lua call.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
            obj.Update();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int CameraLateUpdate(System.IntPtr L)
    {
        try
        {
            // Same pattern as Update: self only, no results pushed.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
            obj.CameraLateUpdate();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int AddLateUpdatComponet(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
            // The component must be an MUBaseComponent, or CheckObject raises a Lua error before
            // AddLateUpdatComponet is reached.
            MUEngine.Implement.MUBaseComponent arg0 = (MUEngine.Implement.MUBaseComponent)LuaInterface.ToLua.CheckObject<MUEngine.Implement.MUBaseComponent>(L, 2);
            obj.AddLateUpdatComponet(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int RmLateUpdatComponet(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
            // This mirrors the add callback with the same argument check, passing the component on
            // to the removal call.
            MUEngine.Implement.MUBaseComponent arg0 = (MUEngine.Implement.MUBaseComponent)LuaInterface.ToLua.CheckObject<MUEngine.Implement.MUBaseComponent>(L, 2);
            obj.RmLateUpdatComponet(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int LateUpdate(System.IntPtr L)
    {
        try
        {
            // Self only; any extra argument makes CheckArgsCount raise a Lua error.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)LuaInterface.ToLua.CheckObject<MUEngine.MUBaseScene>(L, 1);
            obj.LateUpdate();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_mRayDistance(System.IntPtr L)
    {
        // o is declared outside the try so the catch can still see it; if slot 1 is nil, o stays
        // null and reading the member throws.
        object o = null;

        try
        {
            // ToObject does no type check, so a value of the wrong type fails at the cast below
            // and ends in the catch.
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            int ret = obj.mRayDistance;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            // Passing o along with a nil-index message lets the raised error name the member being
            // read when the receiver is nil, rather than only a bare NullReferenceException.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mRayDistance on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_tBeginTime(System.IntPtr L)
    {
        try
        {
            // tBeginTime is static, so no instance is read from the stack and the float value is
            // widened to a Lua number.
            LuaInterface.LuaDLL.lua_pushnumber(L, MUEngine.MUBaseScene.tBeginTime);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_Camera(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            MUEngine.MUCamera ret = obj.Camera;
            // PushObject hands the camera to Lua as userdata with the camera type's bindings.
            LuaInterface.ToLua.PushObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Camera on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_Terrain(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            UnityEngine.GameObject ret = obj.Terrain;
            // GameObject is a sealed type, so PushSealed can bind the value with that type's
            // metatable directly instead of looking up the runtime type.
            LuaInterface.ToLua.PushSealed(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Terrain on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_OnEnterScene(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);            
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            System.Action ret = obj.OnEnterScene;
            // Lua receives whatever delegate is currently stored, which is the last one assigned
            // from either side.
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnEnterScene on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_OnEnterSceneWithName(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);            
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // Same getter pattern for the string-taking callback; the delegate is pushed
            // unchanged.
            System.Action<string> ret = obj.OnEnterSceneWithName;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnEnterSceneWithName on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_OnDynamicLoadedOk(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);            
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            System.Action ret = obj.OnDynamicLoadedOk;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnDynamicLoadedOk on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_OnLeaveScene(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);            
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            System.Action ret = obj.OnLeaveScene;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnLeaveScene on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_OnPrintTimeTemp(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);            
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            System.Action<string> ret = obj.OnPrintTimeTemp;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnPrintTimeTemp on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_OnHideEntityGroup(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);            
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // The pushed delegate takes an int and two booleans, matching what
            // set_OnHideEntityGroup accepts.
            System.Action<int,bool,bool> ret = obj.OnHideEntityGroup;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnHideEntityGroup on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_LightFaceEffect(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            LightFaceEffect ret = obj.LightFaceEffect;
            // The cast to UnityEngine.Object selects ToLua's Push overload for Unity objects
            // rather than the general object one.
            LuaInterface.ToLua.Push(L, (UnityEngine.Object)ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index LightFaceEffect on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_MainLightFace(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            MainLightFace ret = obj.MainLightFace;
            // MainLightFace goes through the same Unity-object overload as LightFaceEffect.
            LuaInterface.ToLua.Push(L, (UnityEngine.Object)ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index MainLightFace on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_CurSceneName(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            string ret = obj.CurSceneName;
            // The scene name is pushed as a plain Lua string.
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index CurSceneName on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_mRayDistance(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // luaL_checknumber raises a Lua error if slot 2 is not a number, and the cast
            // truncates toward zero, so assigning 12.8 stores 12 and -1.5 stores -1.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.mRayDistance = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mRayDistance on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_tBeginTime(System.IntPtr L)
    {
        try
        {
            // Slot 1 is not read because the field is static; the new value in slot 2 is narrowed
            // from double to float.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            MUEngine.MUBaseScene.tBeginTime = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_OnEnterScene(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // CheckDelegate turns the Lua function at slot 2 into a System.Action, and the plain
            // assignment below drops any previous handler, so two Lua callers setting this
            // overwrite each other.
            System.Action arg0 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 2);
            obj.OnEnterScene = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnEnterScene on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_OnEnterSceneWithName(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // The Lua function is wrapped as an Action taking one string, and it replaces the
            // stored handler.
            System.Action<string> arg0 = (System.Action<string>)LuaInterface.ToLua.CheckDelegate<System.Action<string>>(L, 2);
            obj.OnEnterSceneWithName = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnEnterSceneWithName on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_OnDynamicLoadedOk(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // Same replacement rule as OnEnterScene: a new assignment drops the earlier delegate.
            System.Action arg0 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 2);
            obj.OnDynamicLoadedOk = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnDynamicLoadedOk on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_OnLeaveScene(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // This wraps the Lua function the same way as the other plain Action setters,
            // replacing the stored handler.
            System.Action arg0 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 2);
            obj.OnLeaveScene = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnLeaveScene on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_OnPrintTimeTemp(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // The handler set here takes one string argument and replaces any earlier one.
            System.Action<string> arg0 = (System.Action<string>)LuaInterface.ToLua.CheckDelegate<System.Action<string>>(L, 2);
            obj.OnPrintTimeTemp = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnPrintTimeTemp on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_OnHideEntityGroup(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // When the delegate fires, the Lua function receives an int followed by two booleans.
            System.Action<int, bool, bool> arg0 = (System.Action<int, bool, bool>)LuaInterface.ToLua.CheckDelegate<System.Action<int,bool,bool>>(L, 2);
            obj.OnHideEntityGroup = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnHideEntityGroup on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_IsChunkSceneXY(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // The flag is pushed as a Lua boolean.
            bool ret = obj.IsChunkSceneXY;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsChunkSceneXY on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_IsChunkSceneXY(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            MUEngine.MUBaseScene obj = (MUEngine.MUBaseScene)o;
            // Only a real boolean is accepted, so nil or 0 raises a Lua error rather than being
            // stored as false.
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.IsChunkSceneXY = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsChunkSceneXY on a nil value");
        }
    }

}
