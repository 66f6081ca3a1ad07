namespace MUModule.Story
{
    /// <summary>
    /// Marks the part of the story during which the scene's dissolve areas are off. The engine
    /// of this build has no dissolve areas, so the event only holds its place on the timeline.
    /// </summary>
    public class FDisableDissolveAreaEvent : FEvent
    {
        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonDisableDissolveAreaEvent);
        }
    }
}
