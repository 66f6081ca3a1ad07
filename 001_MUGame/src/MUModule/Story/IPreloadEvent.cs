using System;

namespace MUModule.Story
{
    /// <summary>
    /// An event that loads what it needs PreloadTimespan seconds before it triggers. The story
    /// sets HasPreloadTriggered when it starts the preload.
    /// </summary>
    public interface IPreloadEvent
    {
        bool HasPreloadTriggered { get; set; }

        float PreloadTimespan { get; }

        void StartPreload(Action loadedCallback = null);
    }
}
