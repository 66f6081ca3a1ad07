/*
 * Sends SubtitleText to Lua through StoryCS2Lua on trigger, and hides it on finish or on a stop
 * once triggered. The text is also the event's Text and is copied to and from JsonSubtitleEvent.
 */
using UnityEngine;
using MUGame.Story;

namespace MUModule.Story
{
    /// <summary>
    /// Shows its subtitle through the game's own subtitle UI (Lua) while it lasts.
    /// </summary>
    public class FSubtitleEvent : FEvent
    {
        [SerializeField]
        private string _subtitleText = string.Empty;
        public string SubtitleText
        {
            get { return _subtitleText; }
            set { _subtitleText = value; }
        }

        /// <summary>
        /// Returns the subtitle, so whatever reads an event's Text sees it.
        /// </summary>
        public override string Text
        {
            get { return SubtitleText; }
        }

        protected override void OnTrigger(float timeSinceTrigger)
        {
            StoryCS2Lua.ShowSubtitle(SubtitleText);
        }

        protected override void OnFinish()
        {
            StoryCS2Lua.HideSubtitle();
        }

        protected override void OnStop()
        {
            // Without this check, a stop before the trigger would call HideSubtitle even though
            // this event showed nothing.
            if (HasTriggered)
            {
                StoryCS2Lua.HideSubtitle();
            }
        }

        #region FEvent Json
        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonSubtitleEvent);
        }

        protected override void OnSetValueToJsonEvnet(JsonEvent target)
        {
            base.OnSetValueToJsonEvnet(target);
            (target as JsonSubtitleEvent).SubtitleText = SubtitleText;
        }

        protected override void OnGetValueFromJsonEvent(JsonEvent source)
        {
            base.OnGetValueFromJsonEvent(source);
            SubtitleText = (source as JsonSubtitleEvent).SubtitleText;
        }
        #endregion
    }
}
