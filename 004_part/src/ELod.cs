/// <summary>
/// Detail level of a terrain chunk layer. LOD_0..LOD_3 are also the layer indices (ChunkBeh keeps
/// them in slots 0..3 and shows every layer up to the level), LOD_NONE lies below them so it hides
/// every layer, and LOD_2_5 is a cache value that ChunkBeh shows as LOD_2.
/// </summary>
public enum ELod
{
    LOD_NONE = -1,
    LOD_0 = 0,
    LOD_1 = 1,
    LOD_2 = 2,
    LOD_3 = 3,
    LOD_2_5 = 4,
}
