namespace MUModule.Story
{
    /// <summary>
    /// A UI piece of the story kept as a singleton by StoryUIManager.
    /// </summary>
    public interface IStoryUIWidget
    {
        /// <summary>
        /// False once the widget's objects are gone, e.g. destroyed with a scene.
        /// </summary>
        bool IsValid { get; }

        void Initialize();
    }
}
