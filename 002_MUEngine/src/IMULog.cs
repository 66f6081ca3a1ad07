namespace MUEngine
{
    /// <summary>
    /// A named log channel of the engine.
    /// </summary>
    public interface IMULog
    {
        void LogWarning(string msg);
        void LogError(string msg);
    }
}
