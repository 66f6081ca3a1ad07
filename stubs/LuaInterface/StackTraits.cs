// Replacement for ToLua's LuaInterface runtime (outside library): own code over KeraLua, written from the project's callers.
using System;

namespace LuaInterface
{
    /// <summary>
    /// The reader for values of type T at a stack index. Check is a delegate field, so both
    /// StackTraits&lt;T&gt;.Check(L, i) and .Check.Invoke(L, i) work. The default reads classes as
    /// userdata, Plane from {normal=, distance=} and Matrix4x4 from {m00=, ..., m33=}.
    /// </summary>
    public static class StackTraits<T>
    {
        public static Func<IntPtr, int, T> Check = DefaultCheck;

        private static T DefaultCheck(IntPtr L, int stackPos)
        {
            object o = ToLua.ReadValue(L, stackPos, typeof(T));
            return o == null ? default(T) : (T)o;
        }
    }
}
