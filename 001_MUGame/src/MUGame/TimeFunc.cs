/*
 * Holds one timed callback: its action, the time remaining, and repeat and pause flags.
 */
using System;
using UnityEngine;

namespace MUGame
{
    public class TimeFunc
    {
        public Action handler;
        public float time;
        public float maxTime;//最大值，用于重置
        public bool loop;
        public bool canPause;
        public int ID;
        public TimeFunc(Action fun, float tm, int id )
        {
            handler = fun;
            time = tm;
            // maxTime keeps the starting time so Reset can restore it. New entries do not loop and
            // can be paused.
            maxTime = time;
            loop = false;
            canPause = true;
            ID = id;
        }

        public void Reset()
        {
            time = maxTime;
        }
    }
}
