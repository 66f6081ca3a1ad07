// Replacement for ToLua's LuaInterface runtime (outside library): own code over KeraLua, written from the project's callers.
using System;
using System.Collections.Generic;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// A Lua function held by a registry reference. Calls run under a traceback handler; a Lua error
    /// comes out as a LuaException with the message and traceback. Results read as object are
    /// ToLua.ToVarObject values (numbers as double); Invoke converts its result to R.
    /// </summary>
    public class LuaFunction : IDisposable
    {
        private readonly LuaState m_State;
        private int m_Reference;
        private readonly Stack<int> m_CallTops = new Stack<int>();

        internal LuaFunction(LuaState state, int reference)
        {
            m_State = state;
            m_Reference = reference;
        }

        ~LuaFunction()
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

        public void Call(params object[] args)
        {
            InvokeTyped(args, typeof(void));
        }

        public object[] LazyCall(params object[] args)
        {
            Lua lua = m_State.Lua;
            int top = m_State.BeginCall();
            PushSelfAndArgs(lua, args);
            m_State.EndCall(top, args == null ? 0 : args.Length, -1);
            object[] results = new object[lua.GetTop() - top - 1];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = ToLua.ToVarObject(lua.Handle, top + 2 + i);
            }
            lua.SetTop(top);
            return results;
        }

        public R Invoke<T1, R>(T1 arg1)
        {
            return (R)InvokeTyped(new object[] { arg1 }, typeof(R));
        }

        public R Invoke<T1, T2, R>(T1 arg1, T2 arg2)
        {
            return (R)InvokeTyped(new object[] { arg1, arg2 }, typeof(R));
        }

        public R Invoke<T1, T2, T3, R>(T1 arg1, T2 arg2, T3 arg3)
        {
            return (R)InvokeTyped(new object[] { arg1, arg2, arg3 }, typeof(R));
        }

        public void BeginPCall()
        {
            Lua lua = m_State.Lua;
            int top = m_State.BeginCall();
            lua.RawGetInteger(LuaRegistry.Index, m_Reference);
            m_CallTops.Push(top);
        }

        public void Push(LuaTable table)
        {
            ToLua.Push(m_State.Lua.Handle, table);
        }

        public void Push(bool b)
        {
            m_State.Lua.PushBoolean(b);
        }

        public void Push(float n)
        {
            ToLua.PushNumber(m_State.Lua, n);
        }

        public void Push(int n)
        {
            m_State.Lua.PushInteger(n);
        }

        public void Push(string str)
        {
            ToLua.Push(m_State.Lua.Handle, (object)str);
        }

        public void Push(Vector2 v)
        {
            ToLua.Push(m_State.Lua.Handle, v);
        }

        public void Push(object o)
        {
            ToLua.Push(m_State.Lua.Handle, o);
        }

        /// <summary>Calls with the values pushed since BeginPCall; the results stay until EndPCall.</summary>
        public void PCall()
        {
            Lua lua = m_State.Lua;
            int top = m_CallTops.Peek();
            try
            {
                m_State.EndCall(top, lua.GetTop() - top - 2, -1);
            }
            catch (LuaException)
            {
                m_CallTops.Pop();
                throw;
            }
        }

        public void EndPCall()
        {
            if (m_CallTops.Count > 0)
            {
                m_State.Lua.SetTop(m_CallTops.Pop());
            }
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

        /// <summary>Calls with args and returns the first result as ret (null for void); also the body of delegates made from Lua functions.</summary>
        internal object InvokeTyped(object[] args, Type ret)
        {
            Lua lua = m_State.Lua;
            int top = m_State.BeginCall();
            PushSelfAndArgs(lua, args);
            bool hasResult = ret != typeof(void);
            m_State.EndCall(top, args == null ? 0 : args.Length, hasResult ? 1 : 0);
            try
            {
                if (!hasResult)
                {
                    return null;
                }
                if (lua.IsNil(-1))
                {
                    return ret.IsValueType ? Activator.CreateInstance(ret) : null;
                }
                return ToLua.ReadValue(lua.Handle, -1, ret);
            }
            finally
            {
                lua.SetTop(top);
            }
        }

        private void PushSelfAndArgs(Lua lua, object[] args)
        {
            lua.RawGetInteger(LuaRegistry.Index, m_Reference);
            if (args != null)
            {
                foreach (object a in args)
                {
                    ToLua.Push(lua.Handle, a);
                }
            }
        }
    }
}
