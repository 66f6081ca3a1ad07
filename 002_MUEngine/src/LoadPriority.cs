namespace MUEngine
{
    /// <summary>
    /// Order in which queued resource requests are served; a higher value is served first.
    /// Several spellings are used by callers; those that mean the same level share a value.
    /// </summary>
    public enum LoadPriority
    {
        VeryLow = 0,
        MIN = VeryLow,
        Low = 1,
        EMiddle = 2,
        NORMARL = EMiddle,
        Map = 3,
        High = 4,
        VeryHigh = 5,
        HIGEST = 6,
        MAX = HIGEST,
        URGENT = 7,
    }
}
