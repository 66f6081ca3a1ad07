namespace MUModule.Story
{
    /// <summary>
    /// The owner of the UI events (text, images, shown UIs) on a story's timeline.
    /// </summary>
    public class StoryUI
    {
    }
}
