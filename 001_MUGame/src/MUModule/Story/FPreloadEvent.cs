using System;

namespace MUModule.Story
{
    /// <summary>
    /// An event that preloads through OnStartPreload before it triggers.
    /// </summary>
    public abstract class FPreloadEvent : FEvent, IPreloadEvent
    {
        public bool HasPreloadTriggered
        {
            get;
            set;
        }

        public virtual float PreloadTimespan
        {
            get { return 2f; }
        }

        public void StartPreload(Action loadedCallback = null)
        {
            OnStartPreload(loadedCallback);
        }

        protected abstract void OnStartPreload(Action loadedCallback);

        /// <summary>
        /// A stopped event may preload again when the story is played again.
        /// </summary>
        protected override void OnStop()
        {
            HasPreloadTriggered = false;
        }
    }
}
