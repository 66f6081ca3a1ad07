using System.Collections.Generic;

namespace MUModule.Story
{
    /// <summary>
    /// An event on the story timeline as stored in JSON: where it starts and how long it lasts,
    /// in frames of the story, and the actor it belongs to (-1 for none).
    /// </summary>
    public abstract class JsonEvent : JsonObject
    {
        protected JsonEvent()
        {
            OwnerID = -1;
        }

        public int StartFrame
        {
            get;
            set;
        }

        public int Length
        {
            get;
            set;
        }

        public int OwnerID
        {
            get;
            set;
        }

        /// <summary>
        /// The runtime event this data is played by.
        /// </summary>
        public abstract System.Type GetFEventType();

        /// <summary>
        /// Called while the story loads, to warm the resources the event will need.
        /// </summary>
        public virtual void PreloadResource()
        {
        }

        /// <summary>
        /// The texts of this event that are translated.
        /// </summary>
        public virtual List<string> GetI18nText()
        {
            return new List<string>();
        }

        /// <summary>
        /// Replaces the translated texts; true when any was replaced.
        /// </summary>
        public virtual bool ReplaceI18nText(Dictionary<string, string> i18nTextDict)
        {
            return false;
        }
    }
}
