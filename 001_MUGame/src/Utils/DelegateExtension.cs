/*
 * Adds a null-checked invoke for two-argument Actions, so an unset delegate can be fired without a
 * check.
 */
using System;

namespace Utils
{
    /// <summary>
    /// 委托的空安全调用
    /// </summary>
    public static class DelegateExtension
    {
        public static void SafeInvoke<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            if (action != null)
            {
                action(arg1, arg2);
            }
        }
    }
}
