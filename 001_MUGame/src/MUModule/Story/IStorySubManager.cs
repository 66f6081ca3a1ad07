namespace MUModule.Story
{
    /// <summary>
    /// A manager told before a story starts playing and after it has finished, e.g. to save and
    /// restore scene state the story changes.
    /// </summary>
    public interface IStorySubManager
    {
        void PrePlayStory(MUStory story);

        void AfterPlayStory(MUStory story);
    }
}
