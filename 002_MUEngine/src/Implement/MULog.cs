using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// A named log channel written to Unity's log with its name in front.
    /// </summary>
    internal class MULog : IMULog
    {
        private readonly string mName;

        public MULog(string name)
        {
            mName = name;
        }

        public void LogWarning(string msg)
        {
            Debug.LogWarning("[" + mName + "] " + msg);
        }

        public void LogError(string msg)
        {
            Debug.LogError("[" + mName + "] " + msg);
        }
    }
}
