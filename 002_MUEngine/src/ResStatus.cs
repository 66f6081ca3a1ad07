namespace MUEngine
{
    /// <summary>
    /// Load state of a GameObjectRes. Loaded, PrepareOK and Finished all mean the GameObject exists.
    /// </summary>
    public enum ResStatus
    {
        None = 0,
        Loading = 1,
        Finished = 2,
        Loaded = Finished,
        PrepareOK = Finished,
        // destroyed while its load was still pending
        ASYNC_DESTROYED = 3,
        Destroyed = 4,
    }
}
