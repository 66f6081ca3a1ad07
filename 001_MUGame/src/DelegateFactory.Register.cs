using System;
using System.Collections.Generic;
using System.Reflection;
using LuaInterface;

public partial class DelegateFactory
{
    /// <summary>
    /// The delegate types Lua functions may be turned into, one entry per slot field.
    /// </summary>
    private static readonly HashSet<Type> dict = new HashSet<Type>();

    /// <summary>
    /// Registers the type of every slot field above, so each delegate type that crosses between
    /// Lua and C# can be made from a Lua function.
    /// </summary>
    public static void Register()
    {
        dict.Clear();
        foreach (FieldInfo field in typeof(DelegateFactory).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
        {
            if (typeof(Delegate).IsAssignableFrom(field.FieldType))
            {
                dict.Add(field.FieldType);
            }
        }
    }

    /// <summary>
    /// A delegate of type t whose call runs func with the delegate's arguments. A type that was
    /// not registered is an error, as in the wraps.
    /// </summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func)
    {
        if (!dict.Contains(t))
        {
            throw new LuaException("No Lua function can stand for a delegate of type " + t.FullName + ": it was never registered.");
        }
        return ToLua.CreateDelegate(t, func);
    }
}
