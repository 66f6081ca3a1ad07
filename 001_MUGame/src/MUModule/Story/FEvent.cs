using System;

namespace MUModule.Story
{
    /// <summary>
    /// An event on a story's timeline. The story calls UpdateEvent every frame: the event
    /// triggers when the story time reaches its start, updates while it lasts, and finishes at
    /// its end; a story stopped early stops the events that are running.
    /// </summary>
    public class FEvent
    {
        public FEvent()
        {
        }

        public MUStory OwnerStory
        {
            get;
            private set;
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

        public bool HasTriggered
        {
            get;
            private set;
        }

        public bool HasFinished
        {
            get;
            private set;
        }

        public float StartTime
        {
            get { return StartFrame / OwnerStory.FrameRate; }
        }

        public float LengthTime
        {
            get { return Length / OwnerStory.FrameRate; }
        }

        public float EndTime
        {
            get { return StartTime + LengthTime; }
        }

        /// <summary>
        /// What the editor shows on the event.
        /// </summary>
        public virtual string Text
        {
            get { return GetType().Name; }
        }

        internal void Init(MUStory story, JsonEvent source)
        {
            OwnerStory = story;
            SetDefaultValues();
            OnGetValueFromJsonEvent(source);
        }

        /// <summary>
        /// Triggers, updates and finishes the event by the story's time.
        /// </summary>
        internal void UpdateEvent(float storyTime)
        {
            if (HasFinished)
            {
                return;
            }
            if (!HasTriggered)
            {
                if (storyTime < StartTime)
                {
                    return;
                }
                HasTriggered = true;
                OnTrigger(storyTime - StartTime);
            }
            if (storyTime >= EndTime)
            {
                OnUpdateEvent(LengthTime);
                HasFinished = true;
                OnFinish();
                return;
            }
            OnUpdateEvent(storyTime - StartTime);
        }

        /// <summary>
        /// Ends a running event at the story's end.
        /// </summary>
        internal void FinishEvent()
        {
            if (HasTriggered && !HasFinished)
            {
                HasFinished = true;
                OnFinish();
            }
        }

        /// <summary>
        /// Stops the event when the story is skipped or aborted; events that never triggered are
        /// stopped too, so they drop what they preloaded.
        /// </summary>
        internal void StopEvent()
        {
            if (!HasFinished)
            {
                HasFinished = true;
                OnStop();
            }
        }

        protected virtual void SetDefaultValues()
        {
        }

        protected virtual void OnTrigger(float timeSinceTrigger)
        {
        }

        protected virtual void OnUpdateEvent(float timeSinceTrigger)
        {
        }

        protected virtual void OnFinish()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual Type OnGetJsonEventType()
        {
            return typeof(JsonPlayDialogEvent);
        }

        protected virtual void OnSetValueToJsonEvnet(JsonEvent target)
        {
            target.StartFrame = StartFrame;
            target.Length = Length;
            target.OwnerID = OwnerID;
        }

        protected virtual void OnGetValueFromJsonEvent(JsonEvent source)
        {
            StartFrame = source.StartFrame;
            Length = source.Length;
            OwnerID = source.OwnerID;
        }
    }
}
