namespace MUEngine
{
    /// <summary>
    /// A named log channel of the engine.
    /// </summary>
    public interface IMULog
    {
        void Log(string msg);
        void LogWarning(string msg);
        void LogError(string msg);
    }
}
