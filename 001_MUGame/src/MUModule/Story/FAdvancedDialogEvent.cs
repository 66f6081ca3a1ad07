/*
 * Shows DialogSequence in the shared StoryDialogUI when triggered and listens for the UI's
 * DialogFinished. Near the event's end it pauses the owner story while the dialog is unfinished;
 * the finish handler unpauses it and may jump to the end time. Finish and stop both go through
 * Close, which unhooks the handler, hides the UI and unpauses the story.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// Plays a dialog in the story's dialog box. With WaitForDialogFinish the story holds at the
    /// event's end until the player has clicked through; with GoToEndWhenFinished a finished
    /// dialog takes the story straight to the event's end.
    /// </summary>
    public class FAdvancedDialogEvent : FEvent
    {
        [SerializeField]
        private List<DialogInfo> _dialogSequence = new List<DialogInfo>();
        public List<DialogInfo> DialogSequence
        {
            get { return _dialogSequence; }
            set { _dialogSequence = value; }
        }

        public bool IsClickable { get; set; }

        public bool EnableMoveIn { get; set; }

        public bool GoToEndWhenFinished { get; set; }

        public bool WaitForDialogFinish { get; set; }

        private StoryDialogUI _dialogUI;

        protected override void OnTrigger(float timeSinceTrigger)
        {
            _dialogUI = StoryUIManager.Instance.GetSingleton<StoryDialogUI>(true);
            // Removing before adding keeps a single subscription when the shared UI still holds
            // this handler from an earlier trigger.
            _dialogUI.DialogFinished -= OnDialogFinished;
            _dialogUI.DialogFinished += OnDialogFinished;
            _dialogUI.IsClickable = IsClickable;
            _dialogUI.SetDialog(DialogSequence);
            _dialogUI.Enable = true;
            if (EnableMoveIn)
            {
                _dialogUI.PlayMoveInAnimation();
            }
        }

        protected override void OnUpdateEvent(float timeSinceTrigger)
        {
            // Pauses on the last frame before the end, so the event does not finish first: with
            // LengthTime 3 and deltaTime 0.02 the pause comes once timeSinceTrigger reaches 2.98,
            // since UpdateEvent finishes the event at 3.
            if (WaitForDialogFinish && !_dialogUI.HasFinished && timeSinceTrigger >= LengthTime - Time.deltaTime)
            {
                OwnerStory.IsPaused = true;
            }
        }

        private void OnDialogFinished(object sender, System.EventArgs e)
        {
            OwnerStory.IsPaused = false;
            if (GoToEndWhenFinished)
            {
                // The story moves to the event's end without waiting out the rest of its length.
                OwnerStory.JumpTo(EndTime);
            }
        }

        protected override void OnFinish()
        {
            Close();
        }

        protected override void OnStop()
        {
            Close();
        }

        private void Close()
        {
            // A stopped event that never triggered has no UI and returns here.
            if (_dialogUI == null)
            {
                return;
            }
            _dialogUI.DialogFinished -= OnDialogFinished;
            _dialogUI.Enable = false;
            _dialogUI = null;
            // Unpausing here keeps the story from staying paused when the dialog closes before the
            // player has clicked through.
            OwnerStory.IsPaused = false;
        }

        #region FEvent Json
        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonAdvancedDialogEvent);
        }

        protected override void OnSetValueToJsonEvnet(JsonEvent target)
        {
            base.OnSetValueToJsonEvnet(target);
            var jsonEvent = target as JsonAdvancedDialogEvent;
            // Copying into a new list keeps the JSON event and this event from sharing one list,
            // though the DialogInfo items themselves are shared.
            jsonEvent.DialogSequence = new List<DialogInfo>(DialogSequence);
            jsonEvent.IsClickable = IsClickable;
            jsonEvent.EnableMoveIn = EnableMoveIn;
            jsonEvent.GoToEndWhenFinished = GoToEndWhenFinished;
            jsonEvent.WaitForDialogFinish = WaitForDialogFinish;
        }

        protected override void OnGetValueFromJsonEvent(JsonEvent source)
        {
            base.OnGetValueFromJsonEvent(source);
            var jsonEvent = source as JsonAdvancedDialogEvent;
            DialogSequence = new List<DialogInfo>(jsonEvent.DialogSequence);
            IsClickable = jsonEvent.IsClickable;
            EnableMoveIn = jsonEvent.EnableMoveIn;
            GoToEndWhenFinished = jsonEvent.GoToEndWhenFinished;
            WaitForDialogFinish = jsonEvent.WaitForDialogFinish;
        }
        #endregion
    }
}
