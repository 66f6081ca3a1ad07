// Replacement for ToLua's LuaInterface runtime (outside library): own code over KeraLua, written from the project's callers.
using System;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// The raw stack calls the wraps make. L may be the main state or a coroutine of it. Errors are
    /// never raised with lua_error here: luaL_throw and toluaL_exception leave the message pending
    /// and the handler's trampoline raises it in Lua (see LuaState); the Check calls throw a
    /// LuaException, which the handler's catch hands to toluaL_exception.
    /// </summary>
    public static class LuaDLL
    {
        /// <summary>
        /// Turns an exception caught in a handler into the Lua error raised when the handler returns.
        /// msg replaces the exception's message when the receiver o is nil (or a destroyed Unity object).
        /// </summary>
        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            string text = msg != null && ToLua.IsNull(o) ? msg : e.Message;
            return LuaState.SetPendingError(text, e);
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            return LuaState.SetPendingError(message, null);
        }

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            double? d = LuaState.GetLua(L).ToNumberX(stackPos);
            if (d == null)
            {
                throw ToLua.ArgError(L, stackPos, "number");
            }
            return d.Value;
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            if (lua.Type(stackPos) != LuaType.Boolean)
            {
                throw ToLua.ArgError(L, stackPos, "boolean");
            }
            return lua.ToBoolean(stackPos);
        }

        public static int lua_gettop(IntPtr L)
        {
            return LuaState.GetLua(L).GetTop();
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            LuaState.GetLua(L).PushBoolean(value);
        }

        /// <summary>Whole values go in as Lua integers, so they print as 3, not 3.0, as under ToLua's Lua 5.1.</summary>
        public static void lua_pushnumber(IntPtr L, double number)
        {
            ToLua.PushNumber(LuaState.GetLua(L), number);
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            Lua lua = LuaState.GetLua(L);
            if (str == null)
            {
                lua.PushNil();
            }
            else
            {
                lua.PushString(str);
            }
        }

        public static void lua_pushinteger(IntPtr L, long n)
        {
            LuaState.GetLua(L).PushInteger(n);
        }

        public static double lua_tonumber(IntPtr L, int idx)
        {
            return LuaState.GetLua(L).ToNumber(idx);
        }

        /// <summary>Lua 5.4 integers are 64-bit, so an int64 is a plain Lua integer.</summary>
        public static void tolua_pushint64(IntPtr L, long n)
        {
            LuaState.GetLua(L).PushInteger(n);
        }

        public static long tolua_checkint64(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            long? i = lua.ToIntegerX(stackPos);
            if (i != null)
            {
                return i.Value;
            }
            double? d = lua.ToNumberX(stackPos);
            if (d == null)
            {
                throw ToLua.ArgError(L, stackPos, "int64");
            }
            return (long)d.Value;
        }
    }
}
