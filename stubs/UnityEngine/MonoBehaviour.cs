// Stand-in for Unity's UnityEngine.MonoBehaviour, coroutines and yield instructions (host engine API). Own code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Unity's WaitForSeconds takes the wait in its constructor. This stub declares no constructor,
    /// so only new WaitForSeconds() compiles and the readonly m_Seconds stays 0.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        internal object m_Wait;
        internal float m_WaitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<EngineLoop.InvokeEntry> m_Invokes = new List<EngineLoop.InvokeEntry>();

        internal override void ResetClonedState()
        {
            m_Awoken = false;
            m_Started = false;
            typeof(MonoBehaviour).GetField("m_Coroutines", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, new List<Coroutine>());
            typeof(MonoBehaviour).GetField("m_Invokes", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, new List<EngineLoop.InvokeEntry>());
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            Coroutine co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            EngineLoop.Step(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.m_Done = true;
                m_Coroutines.Remove(routine);
            }
        }

        /// <summary>
        /// Internal in this stub, while Unity's MonoBehaviour.StopAllCoroutines is public, so
        /// scripts in another assembly cannot call it.
        /// </summary>
        internal void StopAllCoroutines()
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                StopCoroutine(co);
            }
        }

        public void Invoke(string methodName, float time)
        {
            m_Invokes.Add(new EngineLoop.InvokeEntry { Method = methodName, Time = Time.time + time, Rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_Invokes.Add(new EngineLoop.InvokeEntry { Method = methodName, Time = Time.time + time, Rate = repeatRate });
        }

        public void CancelInvoke()
        {
            m_Invokes.Clear();
        }
    }
}
