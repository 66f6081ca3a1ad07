using System;

namespace MUEngine
{
    /// <summary>
    /// Runs queued work spread over frames.
    /// </summary>
    public interface ITaskMgr
    {
        void AddTask(Action task);
    }
}
