namespace MUEngine
{
    /// <summary>
    /// None = 0, so a default value means no shadow; Low and High follow as 1 and 2.
    /// </summary>
    public enum ShadowLevel
    {
        None = 0,
        Low,
        High
    }
}
