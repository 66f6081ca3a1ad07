namespace MUModule.Story
{
    /// <summary>
    /// A piece of scene state a story may change: saved before the story plays when the story
    /// needs it, put back after. A record that was not saved leaves the scene alone.
    /// </summary>
    abstract class BaseRecord
    {
        private bool _hasSaved;

        public abstract bool CheckNeedSave(MUStory story);

        public void Save()
        {
            _hasSaved = OnSave();
        }

        public void Resume()
        {
            if (!_hasSaved)
            {
                return;
            }
            _hasSaved = false;
            OnResume();
        }

        /// <summary>
        /// False when there was nothing to save.
        /// </summary>
        protected abstract bool OnSave();

        protected abstract void OnResume();

        protected static bool HasEvent<T>(MUStory story) where T : FEvent
        {
            for (int i = 0; i < story.Events.Count; ++i)
            {
                if (story.Events[i] is T)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
