using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Queued work run in order, spread over frames: each frame runs tasks until its time slice
    /// is used (at least one task a frame).
    /// </summary>
    internal class TaskMgr : ITaskMgr
    {
        private const float TimeSlice = 0.005f;
        private readonly Queue<Action> mTasks = new Queue<Action>();

        public void AddTask(Action task)
        {
            if (task != null)
            {
                mTasks.Enqueue(task);
            }
        }

        internal void Update()
        {
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            int count = mTasks.Count;
            for (int i = 0; i < count; i++)
            {
                Action task = mTasks.Dequeue();
                try
                {
                    task();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                if (watch.Elapsed.TotalSeconds >= TimeSlice)
                {
                    break;
                }
            }
        }
    }
}
