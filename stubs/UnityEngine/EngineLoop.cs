// Stand-in for Unity's player loop (host engine): calls Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy,
// OnBecameVisible/OnBecameInvisible as renderers show and hide, coroutines, Invoke/InvokeRepeating and delayed Destroy on
// live MonoBehaviours, renders each enabled camera once a frame in depth order, and advances Time. Own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class InvokeEntry
        {
            public string Method;
            public float Time;
            public float Rate;
        }

        private sealed class PendingDestroy
        {
            public Object Target;
            public float Time;
        }

        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<PendingDestroy> s_PendingDestroy = new List<PendingDestroy>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        private static readonly object s_EndOfFrame = new object();

        internal static bool CreatingAsset;

        /// <summary>The simulated length of one frame in seconds (before Time.timeScale).</summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>Runs one frame of the player loop.</summary>
        public static void RunFrame()
        {
            // Time moves on by the set FrameTime each frame, not by the real time that has passed
            // as it does in Unity.
            Time.Advance(FrameTime);
            MonoBehaviour[] all = s_Behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.m_Started && Alive(mb) && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    IEnumerator routine = Invoke(mb, "Start", null) as IEnumerator;
                    if (routine != null)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            // FixedUpdate runs exactly once per frame here, just before Update. Unity calls it
            // zero, one or several times a frame, on its own fixed timestep.
            Phase(all, "FixedUpdate");
            Phase(all, "Update");
            foreach (MonoBehaviour mb in all)
            {
                if (Alive(mb) && mb.gameObject.activeInHierarchy)
                {
                    RunInvokes(mb);
                    RunCoroutines(mb, false);
                }
            }
            Phase(all, "LateUpdate");
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
            {
                if (r.isVisible != r.m_ReportedVisible)
                {
                    r.m_ReportedVisible = r.isVisible;
                    r.gameObject.SendMessage(r.m_ReportedVisible ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
                }
            }
            DestroyDue();
            foreach (Camera cam in Object.FindObjectsOfType<Camera>().OrderBy(c => c.depth))
            {
                if (cam.isActiveAndEnabled)
                {
                    cam.Render();
                }
            }
            foreach (MonoBehaviour mb in all)
            {
                if (Alive(mb) && mb.gameObject.activeInHierarchy)
                {
                    RunCoroutines(mb, true);
                }
            }
            DestroyDue();
            Time.EndFrame();
        }

        // Objects whose Destroy time has come go before the cameras render, and again after the end-of-frame coroutines.
        private static void DestroyDue()
        {
            foreach (PendingDestroy p in s_PendingDestroy.ToArray())
            {
                if (p.Time <= Time.time)
                {
                    s_PendingDestroy.Remove(p);
                    if (p.Target)
                    {
                        p.Target.DestroyNow();
                    }
                }
            }
        }

        /// <summary>Runs the given number of frames.</summary>
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        private static bool Alive(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.gameObject != null;
        }

        private static void Phase(MonoBehaviour[] all, string message)
        {
            foreach (MonoBehaviour mb in all)
            {
                if (mb.m_Started && Alive(mb) && mb.isActiveAndEnabled)
                {
                    Call(mb, message);
                }
            }
        }

        private static void RunInvokes(MonoBehaviour mb)
        {
            foreach (InvokeEntry e in mb.m_Invokes.ToArray())
            {
                if (e.Time > Time.time || !mb.m_Invokes.Contains(e))
                {
                    continue;
                }
                if (e.Rate > 0f)
                {
                    e.Time += e.Rate;
                }
                else
                {
                    mb.m_Invokes.Remove(e);
                }
                Invoke(mb, e.Method, null);
            }
        }

        private static void RunCoroutines(MonoBehaviour mb, bool endOfFrame)
        {
            foreach (Coroutine co in mb.m_Coroutines.ToArray())
            {
                if (co.m_Done || !Alive(mb))
                {
                    continue;
                }
                object wait = co.m_Wait;
                bool ready;
                if (endOfFrame)
                {
                    ready = wait == s_EndOfFrame;
                }
                else if (wait == s_EndOfFrame)
                {
                    ready = false;
                }
                else if (wait is WaitForSeconds)
                {
                    ready = Time.time >= co.m_WaitUntil;
                }
                else if (wait is Coroutine)
                {
                    ready = ((Coroutine)wait).m_Done;
                }
                else if (wait is AsyncOperation)
                {
                    ready = ((AsyncOperation)wait).isDone;
                }
                else if (wait is CustomYieldInstruction)
                {
                    ready = !((CustomYieldInstruction)wait).keepWaiting;
                }
                else
                {
                    ready = true;
                }
                if (ready)
                {
                    Step(co);
                }
            }
        }

        internal static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    co.m_Stack.Clear();
                }
                if (!more)
                {
                    if (co.m_Stack.Count > 0)
                    {
                        co.m_Stack.Pop();
                    }
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        co.m_Owner.m_Coroutines.Remove(co);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                // A custom instruction is asked keepWaiting in the coroutine phase, never at once.
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    co.m_Stack.Push((IEnumerator)current);
                    continue;
                }
                co.m_Wait = current is WaitForEndOfFrame ? s_EndOfFrame : current;
                if (current is WaitForSeconds)
                {
                    co.m_WaitUntil = Time.time + ((WaitForSeconds)current).m_Seconds;
                }
                return;
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new PendingDestroy { Target = obj, Time = Time.time + delay });
        }

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.m_IsAsset)
            {
                return;
            }
            s_Behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                Call(mb, "OnEnable");
            }
        }

        internal static void OnHierarchyActiveChanged(GameObject go, bool active)
        {
            if (!go.activeSelf)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                if (active)
                {
                    if (!s_Behaviours.Contains(mb))
                    {
                        s_Behaviours.Add(mb);
                    }
                    Wake(mb);
                }
                else if (mb.m_Awoken)
                {
                    if (mb.enabled)
                    {
                        Call(mb, "OnDisable");
                    }
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                OnHierarchyActiveChanged(child.gameObject, active);
            }
        }

        internal static void DestroyComponent(Component c, bool single)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.m_Awoken)
            {
                if (single && mb.isActiveAndEnabled)
                {
                    Call(mb, "OnDisable");
                }
                Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
            if (mb != null)
            {
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
            if (c.gameObject != null)
            {
                c.gameObject.RemoveComponent(c);
            }
        }

        private static MethodInfo Find(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && (argCount < 0 || m.GetParameters().Length == argCount) && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour mb, string message)
        {
            Invoke(mb, message, null);
        }

        internal static object Invoke(MonoBehaviour mb, string method, object arg)
        {
            MethodInfo m = Find(mb.GetType(), method, 0);
            object[] args = null;
            if (m == null || arg != null)
            {
                MethodInfo m1 = Find(mb.GetType(), method, 1);
                if (m1 != null)
                {
                    m = m1;
                    args = new[] { arg };
                }
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool CallMessage(MonoBehaviour mb, string method, object arg)
        {
            if (Find(mb.GetType(), method, 0) == null && Find(mb.GetType(), method, 1) == null)
            {
                return false;
            }
            Invoke(mb, method, arg);
            return true;
        }
    }
}
