namespace TerrainX
{
    /// <summary>
    /// The scene's render tier. The camera tiers run Low &lt; Mid &lt; High &lt; Wonderful (LightFaceEffect
    /// keeps the fast shadow receiver for every tier up to High). The other names are the same
    /// tiers under the spellings other callers use: the terrain's low/medium, LuaUtil's Middle and
    /// GameMod's Normal (the device tier LuaUtil maps to High). mediumlow is the terrain's own tier
    /// between low and medium.
    /// </summary>
    public enum TerrainXQualityLevel
    {
        Low = 0,
        mediumlow = 1,
        Mid = 2,
        High = 3,
        Wonderful = 4,

        low = Low,
        medium = Mid,
        Middle = Mid,
        Normal = High,
    }
}
