using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Timers counted down each frame. A timer that can pause runs on game time (it stops while
    /// Time.timeScale is 0); the others run on real time. A looping timer starts over after each
    /// call, a one-off timer is removed before its call.
    /// </summary>
    public class TimerMod : MUModule
    {
        private static TimerMod mInstance;
        private static int mNextID = 0;

        private List<TimeFunc> mTimers = new List<TimeFunc>();

        public static TimerMod Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new TimerMod();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Calls f after t seconds (every t seconds when loop is set); returns the timer's id.
        /// </summary>
        public static int SetTimeout(Action f, float t, bool loop = false, bool canPause = true)
        {
            TimeFunc func = new TimeFunc(f, t, ++mNextID);
            func.loop = loop;
            func.canPause = canPause;
            Instance.mTimers.Add(func);
            return func.ID;
        }

        public static int SetTimeInterval(Action f, float t, bool canPause = true)
        {
            return SetTimeout(f, t, true, canPause);
        }

        public static bool HasActionByID(int id)
        {
            return Instance.mTimers.Exists(func => func.ID == id);
        }

        public static void RemoveTimeactionByID(int id)
        {
            Instance.mTimers.RemoveAll(func => func.ID == id);
        }

        /// <summary>
        /// Removes every timer whose handler equals f.
        /// </summary>
        public static void RemoveTimeaction(Action f)
        {
            Instance.mTimers.RemoveAll(func => func.handler == f);
        }

        public override void Update()
        {
            TimeFunc[] timers = mTimers.ToArray();
            for (int i = 0; i < timers.Length; ++i)
            {
                TimeFunc func = timers[i];
                // A handler called earlier in this pass may have removed it.
                if (!mTimers.Contains(func))
                {
                    continue;
                }
                func.time -= func.canPause ? Time.deltaTime : Time.unscaledDeltaTime;
                if (func.time > 0)
                {
                    continue;
                }
                if (func.loop)
                {
                    func.Reset();
                }
                else
                {
                    mTimers.Remove(func);
                }
                if (func.handler != null)
                {
                    func.handler();
                }
            }
        }
    }
}
