namespace MUModule.Story
{
    /// <summary>
    /// Root of the story data read from and written to JSON.
    /// </summary>
    public class JsonObject
    {
        public JsonObject()
        {
        }
    }
}
