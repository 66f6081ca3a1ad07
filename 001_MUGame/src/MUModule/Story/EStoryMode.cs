namespace MUModule.Story
{
    /// <summary>
    /// How a story uses the world: SCENE plays it inside the live game scene, so scene actors
    /// reuse the entities already there.
    /// </summary>
    public enum EStoryMode
    {
        SCENE,
    }
}
