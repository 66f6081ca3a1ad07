/// <summary>
/// How the ring buckets around the hero turn into chunk levels: Default gives bucket i the level
/// i, StoryForceHigh gives every visible chunk LOD_3, LowQualityNoLod3 caps the nearest bucket at
/// LOD_2_5.
/// </summary>
public enum lodType
{
    Default = 0,
    StoryForceHigh,
    LowQualityNoLod3,
}
