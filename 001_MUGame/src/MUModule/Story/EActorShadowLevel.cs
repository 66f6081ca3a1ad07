namespace MUModule.Story
{
    /// <summary>
    /// The shadow an actor casts during a story; the values are the engine's ShadowLevel numbers.
    /// </summary>
    public enum EActorShadowLevel
    {
        None = 0,
        Low,
        High,
    }
}
