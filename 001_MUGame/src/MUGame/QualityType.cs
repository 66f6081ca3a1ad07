namespace MUGame
{
    /// <summary>
    /// Device quality, a larger value meaning better quality. The upper-case names are the same
    /// levels as the game settings call them.
    /// </summary>
    public enum QualityType
    {
        Low = 0,
        Middle = 1,
        Normal = 2,
        High = 3,

        LOW = Low,
        LOWER = Middle,
        NORMAL = Normal,
        HIGH = High,
    }
}
