namespace MUEngine
{
    /// <summary>
    /// Real (unscaled) time of the engine.
    /// </summary>
    public interface IRealtime
    {
        float DeltaTime { get; }
        float RealTime { get; }
    }
}
