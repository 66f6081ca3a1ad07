namespace MUModule.Story
{
    /// <summary>
    /// The hero's body type, which picks the voice a hero line is spoken in.
    /// </summary>
    public enum ESculpt
    {
        Man = 0,
        Woman = 1,
        Girl = 2,
    }
}
