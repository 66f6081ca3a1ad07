using System.IO;
using LuaInterface;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// The game's Lua host: one LuaState with every delegate type and wrap registered, started by
    /// running Main.lua's Main. It lives on its own GameObject, made on first use and kept across
    /// scenes, and passes each frame on to Lua's global Update and LateUpdate when the scripts
    /// define them.
    /// </summary>
    public class LuaClient : MonoBehaviour
    {
        private static LuaClient s_Instance;

        /// <summary>
        /// Set once the preload has put the lua bundle into LuaFileUtils. Otherwise Init opens
        /// lua.bundle from the streaming assets itself.
        /// </summary>
        public bool bPreload = false;

        protected LuaState luaState = null;
        private LuaFunction m_UpdateFunc = null;
        private LuaFunction m_LateUpdateFunc = null;

        public static LuaClient Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    GameObject go = new GameObject("LuaClient");
                    DontDestroyOnLoad(go);
                    s_Instance = go.AddComponent<LuaClient>();
                }
                return s_Instance;
            }
        }

        public static LuaState GetMainState()
        {
            return s_Instance != null ? s_Instance.luaState : null;
        }

        /// <summary>
        /// Opens the Lua state, registers the delegate types and the wraps, loads Main.lua and calls
        /// its Main.
        /// </summary>
        public void Init()
        {
            if (!bPreload)
            {
                AssetBundle bundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, "lua.bundle"));
                LuaFileUtils.Instance.AddSearchBundle("lua", bundle);
                LuaFileUtils.Instance.beZip = true;
            }
            luaState = new LuaState();
            DelegateFactory.Init();
            LuaBinder.Bind(luaState);
            luaState.DoFile("Main.lua");
            LuaFunction main = luaState.GetFunction("Main");
            main.Call();
            main.Dispose();
            m_UpdateFunc = luaState.GetFunction("Update");
            m_LateUpdateFunc = luaState.GetFunction("LateUpdate");
        }

        public void CallLuaFunction(LuaFunction func, params object[] args)
        {
            func.Call(args);
        }

        /// <summary>
        /// One incremental step of Lua's garbage collector.
        /// </summary>
        public void DoStepGC()
        {
            luaState.LuaGC(KeraLua.LuaGC.Step, 0);
        }

        void Update()
        {
            if (m_UpdateFunc != null)
            {
                m_UpdateFunc.Call(Time.deltaTime, Time.unscaledDeltaTime);
            }
        }

        void LateUpdate()
        {
            if (m_LateUpdateFunc != null)
            {
                m_LateUpdateFunc.Call();
            }
        }

        void OnDestroy()
        {
            if (m_UpdateFunc != null)
            {
                m_UpdateFunc.Dispose();
                m_UpdateFunc = null;
            }
            if (m_LateUpdateFunc != null)
            {
                m_LateUpdateFunc.Dispose();
                m_LateUpdateFunc = null;
            }
            if (luaState != null)
            {
                luaState.Dispose();
                luaState = null;
            }
            if (s_Instance == this)
            {
                s_Instance = null;
            }
        }
    }
}
