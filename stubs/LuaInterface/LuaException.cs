// Replacement for ToLua's LuaInterface runtime (outside library): own code over KeraLua, written from the project's callers.
using System;

namespace LuaInterface
{
    /// <summary>
    /// A Lua error seen from C#: the Lua message (with its traceback when it comes from a call), or a
    /// script-level failure raised by the game's own code.
    /// </summary>
    public class LuaException : Exception
    {
        public LuaException(string msg)
            : base(msg)
        {
        }

        internal LuaException(string msg, Exception inner)
            : base(msg, inner)
        {
        }
    }
}
