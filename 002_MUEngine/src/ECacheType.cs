namespace MUEngine
{
    /// <summary>
    /// How long a loaded asset is kept by the resource manager once nobody holds it.
    /// </summary>
    public enum ECacheType
    {
        // released as soon as its last user releases it
        Tmp = 0,
        Level0 = Tmp,
        // kept until the cache is cleared (scene change / ForceGCCache)
        CACHE_TYPE_MID = 1,
        // kept for the whole run
        CACHE_TYPE_LONG = 2,
        CACHE_BOTH = 3,
    }
}
