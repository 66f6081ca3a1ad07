// Replacement for ToLua's LuaInterface runtime (outside library): own code over KeraLua, written from the project's callers.
using System;

namespace LuaInterface
{
    /// <summary>
    /// A C# function callable from Lua. It reads its arguments from the stack of L, pushes its
    /// results and returns how many it pushed.
    /// </summary>
    public delegate int LuaCSFunction(IntPtr L);
}
