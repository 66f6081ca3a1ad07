// Replacement for ToLua's LuaInterface runtime (outside library): own code over KeraLua, written from the project's callers.
using System;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Overload selection in the wraps: true when the Lua values from startIndex on can be read as
    /// the given types.
    /// </summary>
    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int startIndex)
        {
            return CanRead(L, startIndex, typeof(T1));
        }

        public static bool CheckTypes<T1, T2>(IntPtr L, int startIndex)
        {
            return CanRead(L, startIndex, typeof(T1)) && CanRead(L, startIndex + 1, typeof(T2));
        }

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int startIndex)
        {
            return CheckTypes<T1, T2>(L, startIndex) && CanRead(L, startIndex + 2, typeof(T3));
        }

        public static bool CheckTypes<T1, T2, T3, T4>(IntPtr L, int startIndex)
        {
            return CheckTypes<T1, T2, T3>(L, startIndex) && CanRead(L, startIndex + 3, typeof(T4));
        }

        private static bool CanRead(IntPtr L, int idx, Type t)
        {
            Lua lua = LuaState.GetLua(L);
            LuaType lt = lua.Type(idx);
            if (lt == LuaType.None)
            {
                return false;
            }
            if (t == typeof(object))
            {
                return true;
            }
            if (t.IsPrimitive && t != typeof(bool) || t == typeof(decimal))
            {
                return lt == LuaType.Number;
            }
            if (t.IsEnum)
            {
                return lt == LuaType.Number || t.IsInstanceOfType(ToLua.ToObject(L, idx));
            }
            if (t == typeof(bool))
            {
                return lt == LuaType.Boolean;
            }
            if (t == typeof(string) || t == typeof(byte[]))
            {
                return lt == LuaType.String || lt == LuaType.Nil || t.IsInstanceOfType(ToLua.ToObject(L, idx));
            }
            if (t == typeof(Vector3))
            {
                return HasNumbers(lua, idx, "x", "y", "z");
            }
            if (t == typeof(Vector2))
            {
                return HasNumbers(lua, idx, "x", "y");
            }
            if (t == typeof(Quaternion))
            {
                return HasNumbers(lua, idx, "x", "y", "z", "w");
            }
            if (t == typeof(Color))
            {
                return HasNumbers(lua, idx, "r", "g", "b");
            }
            if (t == typeof(Ray))
            {
                return HasTables(lua, idx, "origin", "direction");
            }
            if (t == typeof(Bounds))
            {
                return HasTables(lua, idx, "center");
            }
            if (t == typeof(Plane))
            {
                return HasTables(lua, idx, "normal");
            }
            if (t == typeof(Matrix4x4))
            {
                return lt == LuaType.Table;
            }
            if (t == typeof(LuaTable))
            {
                return lt == LuaType.Table || lt == LuaType.Nil;
            }
            if (t == typeof(LuaFunction))
            {
                return lt == LuaType.Function || lt == LuaType.Nil;
            }
            if (typeof(Delegate).IsAssignableFrom(t))
            {
                return lt == LuaType.Function || lt == LuaType.Nil || t.IsInstanceOfType(ToLua.ToObject(L, idx));
            }
            if (lt == LuaType.Nil)
            {
                return !t.IsValueType;
            }
            return t.IsInstanceOfType(ToLua.ToObject(L, idx));
        }

        private static bool HasNumbers(Lua lua, int idx, params string[] names)
        {
            if (lua.Type(idx) != LuaType.Table)
            {
                return false;
            }
            idx = lua.AbsIndex(idx);
            foreach (string name in names)
            {
                bool ok = ToLua.RawField(lua, idx, name) == LuaType.Number;
                lua.Pop(1);
                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }

        private static bool HasTables(Lua lua, int idx, params string[] names)
        {
            if (lua.Type(idx) != LuaType.Table)
            {
                return false;
            }
            idx = lua.AbsIndex(idx);
            foreach (string name in names)
            {
                bool ok = ToLua.RawField(lua, idx, name) == LuaType.Table;
                lua.Pop(1);
                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
