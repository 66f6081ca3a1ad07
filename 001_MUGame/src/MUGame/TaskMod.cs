using System;
using System.Collections.Generic;

namespace MUGame
{
    /// <summary>
    /// Work handed in (mostly from Lua) to be run by the module loop on the next update, in the
    /// order it came. Tasks created while the queue runs wait for the following update.
    /// </summary>
    public class TaskMod : MUModule
    {
        public static TaskMod Instance;

        private Queue<Action> mTasks = new Queue<Action>();

        public TaskMod()
        {
            Instance = this;
        }

        public void CreateTask(Action task)
        {
            mTasks.Enqueue(task);
        }

        public override void Update()
        {
            int count = mTasks.Count;
            for (int i = 0; i < count; ++i)
            {
                Action task = mTasks.Dequeue();
                task();
            }
        }
    }
}
