// Replacement for ToLua's LuaInterface runtime (outside library): own code over KeraLua, written from the project's callers.
// ObjectTranslator: the table of C# objects a LuaState hands to Lua; GameUIComponent.Dispose drops its wrapper from it.
using System;

namespace LuaInterface
{
    public class ObjectTranslator
    {
        private readonly LuaState m_State;

        private ObjectTranslator(LuaState state)
        {
            m_State = state;
        }

        /// <summary>The translator of the state L belongs to; IntPtr.Zero means the state that is running.</summary>
        public static ObjectTranslator Get(IntPtr L)
        {
            return new ObjectTranslator(L == IntPtr.Zero ? LuaState.Running : LuaState.Get(L));
        }

        /// <summary>Lua's userdata for o stays, but no longer reaches o.</summary>
        public void RemoveComponentObject(object o)
        {
            if (m_State != null && o != null)
            {
                m_State.RemoveObject(o);
            }
        }
    }
}
