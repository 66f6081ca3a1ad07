// Replacement for ToLua's LuaInterface runtime (outside library): own code over KeraLua, written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Reading C# values from the Lua stack and pushing them onto it. C# objects travel as userdata
    /// (see LuaState); Unity value types travel as plain tables: Vector3 {x,y,z}, Vector2 {x,y},
    /// Quaternion {x,y,z,w}, Color {r,g,b,a}, Ray {origin,direction}, Bounds {center,extents|size},
    /// Plane {normal,distance}, Matrix4x4 {m00..m33}. Numbers read as object are doubles.
    /// </summary>
    public static class ToLua
    {
        private static readonly Dictionary<Type, Func<LuaFunction, Delegate>> s_DelegateMakers = new Dictionary<Type, Func<LuaFunction, Delegate>>();
        private static readonly ConditionalWeakTable<Delegate, LuaFunction> s_DelegateSources = new ConditionalWeakTable<Delegate, LuaFunction>();

        // ----- checks and reads -----

        public static object CheckObject<T>(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            LuaType t = lua.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            object o;
            if (LuaState.Get(L).TryGetObject(lua, stackPos, out o) && o is T)
            {
                return o;
            }
            throw ArgError(L, stackPos, typeof(T).Name);
        }

        /// <summary>A userdata object of the given type; for an enum type also a number, giving the boxed enum.</summary>
        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            Lua lua = LuaState.GetLua(L);
            LuaType t = lua.Type(stackPos);
            if ((t == LuaType.Nil || t == LuaType.None) && !type.IsValueType)
            {
                return null;
            }
            if (type.IsEnum && t == LuaType.Number)
            {
                long? i = lua.ToIntegerX(stackPos);
                return Enum.ToObject(type, i ?? (long)lua.ToNumber(stackPos));
            }
            object o;
            if (LuaState.Get(L).TryGetObject(lua, stackPos, out o) && type.IsInstanceOfType(o))
            {
                return o;
            }
            throw ArgError(L, stackPos, type.Name);
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaState.GetLua(L).GetTop();
            if (n != count)
            {
                throw new LuaException(string.Format("no overload for method '{0}' takes '{1}' arguments", CallerName(L), n));
            }
        }

        /// <summary>The object of a userdata; null for anything else.</summary>
        public static object ToObject(IntPtr L, int stackPos)
        {
            object o;
            LuaState.Get(L).TryGetObject(LuaState.GetLua(L), stackPos, out o);
            return o;
        }

        public static string CheckString(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            switch (lua.Type(stackPos))
            {
                case LuaType.Nil:
                case LuaType.None:
                    return null;
                case LuaType.String:
                    return lua.ToString(stackPos, false);
                case LuaType.UserData:
                    string s = ToObject(L, stackPos) as string;
                    if (s != null)
                    {
                        return s;
                    }
                    break;
            }
            throw ArgError(L, stackPos, "string");
        }

        public static string ToString(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            LuaType t = lua.Type(stackPos);
            if (t == LuaType.String)
            {
                return lua.ToString(stackPos, false);
            }
            if (t == LuaType.UserData)
            {
                return ToObject(L, stackPos) as string;
            }
            return null;
        }

        /// <summary>nil, bool, double, string, userdata object, LuaTable or LuaFunction.</summary>
        public static object ToVarObject(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            switch (lua.Type(stackPos))
            {
                case LuaType.Boolean:
                    return lua.ToBoolean(stackPos);
                case LuaType.Number:
                    return lua.ToNumber(stackPos);
                case LuaType.String:
                    return lua.ToString(stackPos, false);
                case LuaType.Table:
                    lua.PushCopy(stackPos);
                    return new LuaTable(LuaState.Get(L), lua.Ref(LuaRegistry.Index));
                case LuaType.Function:
                    lua.PushCopy(stackPos);
                    return new LuaFunction(LuaState.Get(L), lua.Ref(LuaRegistry.Index));
                case LuaType.UserData:
                    return ToObject(L, stackPos);
                default:
                    return null;
            }
        }

        public static object[] ToParamsObject(IntPtr L, int stackPos, int count)
        {
            if (count <= 0)
            {
                return new object[0];
            }
            object[] list = new object[count];
            for (int i = 0; i < count; i++)
            {
                list[i] = ToVarObject(L, stackPos + i);
            }
            return list;
        }

        /// <summary>nil gives null; a Lua function gives a T that calls it; a userdata gives the T it holds.</summary>
        public static object CheckDelegate<T>(IntPtr L, int stackPos)
        {
            return CheckDelegate(L, stackPos, typeof(T));
        }

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            LuaType t = lua.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            if (t != LuaType.Table)
            {
                throw ArgError(L, stackPos, "table");
            }
            lua.PushCopy(stackPos);
            return new LuaTable(LuaState.Get(L), lua.Ref(LuaRegistry.Index));
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            LuaType t = lua.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            if (t != LuaType.Function)
            {
                throw ArgError(L, stackPos, "function");
            }
            lua.PushCopy(stackPos);
            return new LuaFunction(LuaState.Get(L), lua.Ref(LuaRegistry.Index));
        }

        /// <summary>The exact bytes of a Lua string.</summary>
        public static byte[] CheckByteBuffer(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            LuaType t = lua.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            if (t == LuaType.String)
            {
                return lua.ToBuffer(stackPos, false);
            }
            byte[] b = ToObject(L, stackPos) as byte[];
            if (b == null)
            {
                throw ArgError(L, stackPos, "string");
            }
            return b;
        }

        /// <summary>A Lua array table (1..n) as object[] (elements as ToVarObject reads them).</summary>
        public static object[] CheckObjectArray(IntPtr L, int stackPos)
        {
            return (object[])CheckArray(L, stackPos, typeof(object));
        }

        public static T[] CheckObjectArray<T>(IntPtr L, int stackPos)
        {
            return (T[])CheckArray(L, stackPos, typeof(T));
        }

        public static T[] CheckStructArray<T>(IntPtr L, int stackPos)
        {
            return (T[])CheckArray(L, stackPos, typeof(T));
        }

        public static Vector3 ToVector3(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            int idx = CheckTable(L, lua, stackPos, "Vector3");
            return new Vector3(Field(lua, idx, "x"), Field(lua, idx, "y"), Field(lua, idx, "z"));
        }

        public static Vector2 ToVector2(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            int idx = CheckTable(L, lua, stackPos, "Vector2");
            return new Vector2(Field(lua, idx, "x"), Field(lua, idx, "y"));
        }

        public static Quaternion ToQuaternion(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            int idx = CheckTable(L, lua, stackPos, "Quaternion");
            return new Quaternion(Field(lua, idx, "x"), Field(lua, idx, "y"), Field(lua, idx, "z"), Field(lua, idx, "w"));
        }

        public static Color ToColor(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            int idx = CheckTable(L, lua, stackPos, "Color");
            RawField(lua, idx, "a");
            float a = lua.IsNil(-1) ? 1f : (float)lua.ToNumber(-1);
            lua.Pop(1);
            return new Color(Field(lua, idx, "r"), Field(lua, idx, "g"), Field(lua, idx, "b"), a);
        }

        public static Ray ToRay(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            int idx = CheckTable(L, lua, stackPos, "Ray");
            RawField(lua, idx, "origin");
            Vector3 origin = ToVector3(L, -1);
            RawField(lua, idx, "direction");
            Vector3 direction = ToVector3(L, -1);
            lua.Pop(2);
            return new Ray(origin, direction);
        }

        public static Bounds ToBounds(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.GetLua(L);
            int idx = CheckTable(L, lua, stackPos, "Bounds");
            RawField(lua, idx, "center");
            Vector3 center = ToVector3(L, -1);
            Vector3 size;
            if (RawField(lua, idx, "size") == LuaType.Table)
            {
                size = ToVector3(L, -1);
            }
            else
            {
                RawField(lua, idx, "extents");
                size = ToVector3(L, -1) * 2f;
                lua.Pop(1);
            }
            lua.Pop(2);
            return new Bounds(center, size);
        }

        // ----- pushes -----

        public static void Push(IntPtr L, Vector3 v)
        {
            Lua lua = LuaState.GetLua(L);
            // This builds a plain table with no metatable, so Lua code gets no Vector3 methods or
            // operators on it; ToLua instead builds the value through its Lua-side Vector3 class,
            // which gives it that class's metatable.
            lua.CreateTable(0, 3);
            SetField(lua, "x", v.x);
            SetField(lua, "y", v.y);
            SetField(lua, "z", v.z);
        }

        public static void Push(IntPtr L, Vector2 v)
        {
            Lua lua = LuaState.GetLua(L);
            lua.CreateTable(0, 2);
            SetField(lua, "x", v.x);
            SetField(lua, "y", v.y);
        }

        public static void Push(IntPtr L, Quaternion q)
        {
            Lua lua = LuaState.GetLua(L);
            lua.CreateTable(0, 4);
            SetField(lua, "x", q.x);
            SetField(lua, "y", q.y);
            SetField(lua, "z", q.z);
            SetField(lua, "w", q.w);
        }

        public static void Push(IntPtr L, Color c)
        {
            Lua lua = LuaState.GetLua(L);
            lua.CreateTable(0, 4);
            SetField(lua, "r", c.r);
            SetField(lua, "g", c.g);
            SetField(lua, "b", c.b);
            SetField(lua, "a", c.a);
        }

        public static void Push(IntPtr L, Bounds b)
        {
            Lua lua = LuaState.GetLua(L);
            lua.CreateTable(0, 3);
            Push(L, b.center);
            lua.SetField(-2, "center");
            Push(L, b.extents);
            lua.SetField(-2, "extents");
            Push(L, b.size);
            lua.SetField(-2, "size");
        }

        public static void Push(IntPtr L, Transform t)
        {
            Push(L, (UnityEngine.Object)t);
        }

        /// <summary>Unity's null rule: a destroyed object goes in as nil.</summary>
        public static void Push(IntPtr L, UnityEngine.Object obj)
        {
            if (obj == null)
            {
                LuaState.GetLua(L).PushNil();
                return;
            }
            LuaState.Get(L).PushUserData(LuaState.GetLua(L), obj);
        }

        public static void Push(IntPtr L, Enum e)
        {
            Lua lua = LuaState.GetLua(L);
            if (e == null)
            {
                lua.PushNil();
                return;
            }
            // The enum reaches Lua as its integer value, unlike ToLua, which pushes an enum as
            // userdata that Lua code turns into a number with ToInt().
            lua.PushInteger(Convert.ToInt64(e));
        }

        public static void Push(IntPtr L, string[] array)
        {
            PushArray(L, array);
        }

        public static void Push(IntPtr L, Renderer[] array)
        {
            PushArray(L, array);
        }

        public static void Push(IntPtr L, Vector3[] array)
        {
            PushArray(L, array);
        }

        public static void Push(IntPtr L, LuaTable table)
        {
            Lua lua = LuaState.GetLua(L);
            if (table == null)
            {
                lua.PushNil();
                return;
            }
            lua.RawGetInteger(LuaRegistry.Index, table.Reference);
        }

        /// <summary>A delegate made from a Lua function goes back as that function; any other as userdata.</summary>
        public static void Push(IntPtr L, Delegate d)
        {
            Lua lua = LuaState.GetLua(L);
            LuaFunction source;
            if (d == null)
            {
                lua.PushNil();
            }
            else if (s_DelegateSources.TryGetValue(d, out source) && source.Reference != 0)
            {
                lua.RawGetInteger(LuaRegistry.Index, source.Reference);
            }
            else
            {
                LuaState.Get(L).PushUserData(lua, d);
            }
        }

        /// <summary>Pushes by the runtime type: nil, bool, number, string, enum, table, function, Unity value tables, else userdata.</summary>
        public static void Push(IntPtr L, object obj)
        {
            Lua lua = LuaState.GetLua(L);
            if (obj == null)
            {
                lua.PushNil();
                return;
            }
            switch (obj)
            {
                case UnityEngine.Object u:
                    Push(L, u);
                    return;
                case string s:
                    lua.PushString(s);
                    return;
                case LuaByteBuffer bb:
                    lua.PushBuffer(bb.buffer ?? new byte[0]);
                    return;
                case bool b:
                    lua.PushBoolean(b);
                    return;
                case Enum e:
                    Push(L, e);
                    return;
                case int _:
                case uint _:
                case short _:
                case ushort _:
                case byte _:
                case sbyte _:
                // A long reaches Lua as a plain Lua integer here, unlike ToLua, which pushes
                // 64-bit integers as its own int64 userdata.
                case long _:
                case char _:
                    lua.PushInteger(Convert.ToInt64(obj));
                    return;
                case ulong ul:
                    lua.PushInteger((long)ul);
                    return;
                case float _:
                case double _:
                case decimal _:
                    PushNumber(lua, Convert.ToDouble(obj));
                    return;
                case LuaTable t:
                    Push(L, t);
                    return;
                case LuaFunction f:
                    lua.RawGetInteger(LuaRegistry.Index, f.Reference);
                    return;
                case Delegate d:
                    Push(L, d);
                    return;
                case Vector3 v3:
                    Push(L, v3);
                    return;
                case Vector2 v2:
                    Push(L, v2);
                    return;
                case Quaternion q:
                    Push(L, q);
                    return;
                case Color c:
                    Push(L, c);
                    return;
                case Bounds bo:
                    Push(L, bo);
                    return;
                case Ray r:
                    lua.CreateTable(0, 2);
                    Push(L, r.origin);
                    lua.SetField(-2, "origin");
                    Push(L, r.direction);
                    lua.SetField(-2, "direction");
                    return;
                case string[] sa:
                    Push(L, sa);
                    return;
                case Vector3[] va:
                    Push(L, va);
                    return;
            }
            LuaState.Get(L).PushUserData(lua, obj);
        }

        public static void PushObject(IntPtr L, object o)
        {
            Push(L, o);
        }

        public static void PushSealed<T>(IntPtr L, T o)
        {
            Push(L, (object)o);
        }

        /// <summary>__tostring for bound classes: the object's ToString().</summary>
        public static int op_ToString(IntPtr L)
        {
            Lua lua = LuaState.GetLua(L);
            object o = ToObject(L, 1);
            string s;
            try
            {
                s = o != null ? o.ToString() : "null";
            }
            catch (Exception)
            {
                s = o.GetType().FullName;
            }
            lua.PushString(s ?? string.Empty);
            return 1;
        }

        // ----- internal helpers -----

        internal static bool IsNull(object o)
        {
            UnityEngine.Object u = o as UnityEngine.Object;
            return o == null || (!ReferenceEquals(u, null) && u == null);
        }

        internal static void PushNumber(Lua lua, double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 9007199254740992.0 && !(d == 0 && double.IsNegative(d)))
            {
                lua.PushInteger((long)d);
            }
            else
            {
                lua.PushNumber(d);
            }
        }

        /// <summary>The name the running handler was called by, for error messages.</summary>
        internal static string CallerName(IntPtr L)
        {
            try
            {
                Lua lua = LuaState.GetLua(L);
                LuaDebug ar = new LuaDebug();
                if (lua.GetStack(1, ref ar) != 0 && lua.GetInfo("n", ref ar) && ar.Name != null)
                {
                    return ar.Name;
                }
            }
            catch (Exception)
            {
            }
            return "?";
        }

        internal static LuaException ArgError(IntPtr L, int stackPos, string expected)
        {
            Lua lua = LuaState.GetLua(L);
            object o = ToObject(L, stackPos);
            string got = o != null ? o.GetType().Name : lua.TypeName(lua.Type(stackPos));
            return new LuaException(string.Format("bad argument #{0} to '{1}' ({2} expected, got {3})", stackPos, CallerName(L), expected, got));
        }

        /// <summary>Reads the value at stackPos as type t (numbers, bool, string, enums, Unity value tables, tables, functions, delegates, objects).</summary>
        internal static object ReadValue(IntPtr L, int stackPos, Type t)
        {
            Lua lua = LuaState.GetLua(L);
            if (t == typeof(object))
            {
                return ToVarObject(L, stackPos);
            }
            if (t == typeof(string))
            {
                return CheckString(L, stackPos);
            }
            if (t == typeof(bool))
            {
                return LuaDLL.luaL_checkboolean(L, stackPos);
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (t == typeof(long) || t == typeof(ulong))
                {
                    return Convert.ChangeType(LuaDLL.tolua_checkint64(L, stackPos), t);
                }
                double d = LuaDLL.luaL_checknumber(L, stackPos);
                if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
                {
                    return Convert.ChangeType(d, t);
                }
                return Convert.ChangeType(Math.Truncate(d), t);
            }
            if (t.IsEnum)
            {
                return CheckObject(L, stackPos, t);
            }
            if (t == typeof(Vector3))
            {
                return ToVector3(L, stackPos);
            }
            if (t == typeof(Vector2))
            {
                return ToVector2(L, stackPos);
            }
            if (t == typeof(Quaternion))
            {
                return ToQuaternion(L, stackPos);
            }
            if (t == typeof(Color))
            {
                return ToColor(L, stackPos);
            }
            if (t == typeof(Ray))
            {
                return ToRay(L, stackPos);
            }
            if (t == typeof(Bounds))
            {
                return ToBounds(L, stackPos);
            }
            if (t == typeof(Plane))
            {
                int idx = CheckTable(L, lua, stackPos, "Plane");
                RawField(lua, idx, "normal");
                Vector3 normal = ToVector3(L, -1);
                lua.Pop(1);
                return new Plane(normal, Field(lua, idx, "distance"));
            }
            if (t == typeof(Matrix4x4))
            {
                return ReadMatrix(L, lua, stackPos);
            }
            if (t == typeof(LuaTable))
            {
                return CheckLuaTable(L, stackPos);
            }
            if (t == typeof(LuaFunction))
            {
                return CheckLuaFunction(L, stackPos);
            }
            if (t == typeof(byte[]))
            {
                return CheckByteBuffer(L, stackPos);
            }
            if (typeof(Delegate).IsAssignableFrom(t))
            {
                return CheckDelegate(L, stackPos, t);
            }
            if (t.IsArray && lua.Type(stackPos) == LuaType.Table)
            {
                return CheckArray(L, stackPos, t.GetElementType());
            }
            return CheckObject(L, stackPos, t);
        }

        internal static object CheckDelegate(IntPtr L, int stackPos, Type t)
        {
            Lua lua = LuaState.GetLua(L);
            LuaType lt = lua.Type(stackPos);
            if (lt == LuaType.Nil || lt == LuaType.None)
            {
                return null;
            }
            if (lt == LuaType.Function)
            {
                lua.PushCopy(stackPos);
                return CreateDelegate(t, new LuaFunction(LuaState.Get(L), lua.Ref(LuaRegistry.Index)));
            }
            object o = ToObject(L, stackPos);
            if (t.IsInstanceOfType(o))
            {
                return o;
            }
            throw ArgError(L, stackPos, t.Name);
        }

        /// <summary>A delegate of type t whose Invoke calls func with its arguments and converts the first result.</summary>
        public static Delegate CreateDelegate(Type t, LuaFunction func)
        {
            Func<LuaFunction, Delegate> maker;
            if (!s_DelegateMakers.TryGetValue(t, out maker))
            {
                MethodInfo invoke = t.GetMethod("Invoke");
                ParameterExpression fn = Expression.Parameter(typeof(LuaFunction), "fn");
                ParameterExpression[] ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
                Expression args = Expression.NewArrayInit(typeof(object), ps.Select(p => (Expression)Expression.Convert(p, typeof(object))));
                MethodInfo call = typeof(LuaFunction).GetMethod("InvokeTyped", BindingFlags.Instance | BindingFlags.NonPublic);
                Expression body = Expression.Call(fn, call, args, Expression.Constant(invoke.ReturnType, typeof(Type)));
                if (invoke.ReturnType != typeof(void))
                {
                    body = Expression.Convert(body, invoke.ReturnType);
                }
                LambdaExpression inner = Expression.Lambda(t, body, ps);
                maker = Expression.Lambda<Func<LuaFunction, Delegate>>(Expression.Convert(inner, typeof(Delegate)), fn).Compile();
                s_DelegateMakers[t] = maker;
            }
            Delegate d = maker(func);
            s_DelegateSources.AddOrUpdate(d, func);
            return d;
        }

        private static Array CheckArray(IntPtr L, int stackPos, Type elementType)
        {
            Lua lua = LuaState.GetLua(L);
            LuaType lt = lua.Type(stackPos);
            if (lt == LuaType.Nil || lt == LuaType.None)
            {
                return null;
            }
            if (lt != LuaType.Table)
            {
                object o = ToObject(L, stackPos);
                if (o != null && o.GetType().IsArray && elementType.IsAssignableFrom(o.GetType().GetElementType()))
                {
                    return (Array)o;
                }
                throw ArgError(L, stackPos, elementType.Name + "[]");
            }
            int idx = lua.AbsIndex(stackPos);
            int n = lua.RawLen(idx);
            Array array = Array.CreateInstance(elementType, n);
            for (int i = 0; i < n; i++)
            {
                lua.RawGetInteger(idx, i + 1);
                try
                {
                    array.SetValue(ReadValue(L, -1, elementType), i);
                }
                finally
                {
                    lua.Pop(1);
                }
            }
            return array;
        }

        private static void PushArray<T>(IntPtr L, T[] array)
        {
            Lua lua = LuaState.GetLua(L);
            if (array == null)
            {
                lua.PushNil();
                return;
            }
            lua.CreateTable(array.Length, 0);
            for (int i = 0; i < array.Length; i++)
            {
                Push(L, (object)array[i]);
                lua.RawSetInteger(-2, i + 1);
            }
        }

        private static Matrix4x4 ReadMatrix(IntPtr L, Lua lua, int stackPos)
        {
            int idx = CheckTable(L, lua, stackPos, "Matrix4x4");
            Matrix4x4 m = new Matrix4x4();
            bool named = RawField(lua, idx, "m00") != LuaType.Nil;
            lua.Pop(1);
            object boxed = m;
            for (int c = 0; c < 4; c++)
            {
                for (int r = 0; r < 4; r++)
                {
                    float v;
                    if (named)
                    {
                        v = Field(lua, idx, "m" + r + c);
                    }
                    else
                    {
                        lua.RawGetInteger(idx, c * 4 + r + 1);
                        v = (float)lua.ToNumber(-1);
                        lua.Pop(1);
                    }
                    typeof(Matrix4x4).GetField("m" + r + c).SetValue(boxed, v);
                }
            }
            return (Matrix4x4)boxed;
        }

        private static int CheckTable(IntPtr L, Lua lua, int stackPos, string typeName)
        {
            if (lua.Type(stackPos) != LuaType.Table)
            {
                throw ArgError(L, stackPos, typeName);
            }
            return lua.AbsIndex(stackPos);
        }

        private static float Field(Lua lua, int idx, string name)
        {
            RawField(lua, idx, name);
            float v = (float)lua.ToNumber(-1);
            lua.Pop(1);
            return v;
        }

        /// <summary>Pushes t[name] without metamethods (value tables are plain data).</summary>
        internal static LuaType RawField(Lua lua, int idx, string name)
        {
            lua.PushString(name);
            return lua.RawGet(idx);
        }

        private static void SetField(Lua lua, string name, float v)
        {
            PushNumber(lua, v);
            lua.SetField(-2, name);
        }
    }
}
