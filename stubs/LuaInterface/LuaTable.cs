// Replacement for ToLua's LuaInterface runtime (outside library): own code over KeraLua, written from the project's callers.
using System;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// A Lua table held by a registry reference. The indexers go through the table's metatable
    /// (__index / __newindex), as Lua code indexing it would; values read are ToLua.ToVarObject values.
    /// </summary>
    public class LuaTable : IDisposable
    {
        private readonly LuaState m_State;
        private int m_Reference;

        internal LuaTable(LuaState state, int reference)
        {
            m_State = state;
            m_Reference = reference;
        }

        ~LuaTable()
        {
            if (m_Reference != 0)
            {
                m_State.DeferUnref(m_Reference);
            }
        }

        internal int Reference
        {
            get { return m_Reference; }
        }

        public object this[string key]
        {
            get
            {
                Lua lua = m_State.Lua;
                int top = lua.GetTop();
                lua.RawGetInteger(LuaRegistry.Index, m_Reference);
                lua.GetField(-1, key);
                object o = ToLua.ToVarObject(lua.Handle, -1);
                lua.SetTop(top);
                return o;
            }
            set
            {
                Lua lua = m_State.Lua;
                int top = lua.GetTop();
                lua.RawGetInteger(LuaRegistry.Index, m_Reference);
                ToLua.Push(lua.Handle, value);
                lua.SetField(-2, key);
                lua.SetTop(top);
            }
        }

        public object this[int key]
        {
            get
            {
                Lua lua = m_State.Lua;
                int top = lua.GetTop();
                lua.RawGetInteger(LuaRegistry.Index, m_Reference);
                lua.GetInteger(-1, key);
                object o = ToLua.ToVarObject(lua.Handle, -1);
                lua.SetTop(top);
                return o;
            }
            set
            {
                Lua lua = m_State.Lua;
                int top = lua.GetTop();
                lua.RawGetInteger(LuaRegistry.Index, m_Reference);
                ToLua.Push(lua.Handle, value);
                lua.SetInteger(-2, key);
                lua.SetTop(top);
            }
        }

        /// <summary>The function stored under name (looked up like Lua would), or null.</summary>
        public LuaFunction GetLuaFunction(string name)
        {
            Lua lua = m_State.Lua;
            int top = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, m_Reference);
            LuaFunction f = null;
            if (lua.GetField(-1, name) == LuaType.Function)
            {
                f = new LuaFunction(m_State, lua.Ref(LuaRegistry.Index));
            }
            lua.SetTop(top);
            return f;
        }

        public void Dispose()
        {
            if (m_Reference != 0)
            {
                m_State.Unref(m_Reference);
                m_Reference = 0;
            }
            GC.SuppressFinalize(this);
        }

        public override string ToString()
        {
            if (m_Reference == 0)
            {
                return "table (disposed)";
            }
            Lua lua = m_State.Lua;
            lua.RawGetInteger(LuaRegistry.Index, m_Reference);
            string s = string.Format("table: 0x{0:x}", lua.ToPointer(-1).ToInt64());
            lua.Pop(1);
            return s;
        }
    }
}
