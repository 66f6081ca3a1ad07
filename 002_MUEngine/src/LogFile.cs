namespace MUEngine
{
    /// <summary>
    /// The engine's log channels (Logger.GetFile).
    /// </summary>
    public enum LogFile
    {
        Engine = 0,
        Resource = 1,
    }
}
