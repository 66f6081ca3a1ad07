using System;
using System.Collections.Generic;

namespace MUEngine.Implement
{
    /// <summary>
    /// One timed track of an act. The act starts it, triggers it once its local time reaches
    /// TriggerTime, ticks it while it runs and destroys it at EndTime (or when the track sets
    /// LifeOver itself, or the act stops). Tracks are copied from the act definition with CreateCopy.
    /// </summary>
    public abstract class MUActComponent
    {
        private float mTriggerTime = 0.0f;
        private float mEndTime = 0.0f;

        protected MUEntityAct mEntityAct;
        protected internal bool hasTriggered = false;
        protected bool mOnlyTrigger = false;
        protected bool mLoaded = true;

        // set by the act once OnDestroy has run for this play
        internal bool mDestroyed = false;

        public MUActComponent()
        {
        }

        protected MUActComponent(MUActComponent src)
        {
            mTriggerTime = src.mTriggerTime;
            mEndTime = src.mEndTime;
        }

        public abstract MUActComponent CreateCopy();

        [DisplayName("触发时间")]
        public float TriggerTime
        {
            get { return mTriggerTime; }
            set { mTriggerTime = value; }
        }

        [DisplayName("结束时间")]
        public float EndTime
        {
            get { return mEndTime; }
            set { mEndTime = value; }
        }

        public Entity Entity
        {
            get { return mEntityAct != null ? mEntityAct.Entity : null; }
        }

        public MUEntityAct EntityAct
        {
            get { return mEntityAct; }
        }

        /// <summary>
        /// Seconds since the act began.
        /// </summary>
        public float LocalTime
        {
            get { return mEntityAct != null ? mEntityAct.LocalTime : 0.0f; }
        }

        public bool Loaded
        {
            get { return mLoaded; }
            set { mLoaded = value; }
        }

        public Action LoadedCallback { get; internal set; }

        public bool IsIgored { get; set; }

        /// <summary>
        /// True while the track runs (from its trigger to its end).
        /// </summary>
        public bool Enable { get; set; }

        public bool LifeOver { get; set; }

        internal void Attach(MUEntityAct act)
        {
            mEntityAct = act;
        }

        public virtual void Start()
        {
            hasTriggered = false;
            mDestroyed = false;
            Enable = false;
            LifeOver = false;
            // a track with no span only fires its trigger and leaves what it started running
            mOnlyTrigger = mEndTime <= mTriggerTime;
        }

        internal virtual void OnTrigger()
        {
            hasTriggered = true;
            Enable = true;
        }

        public virtual void Update()
        {
        }

        public virtual void OnDestroy()
        {
            Enable = false;
        }

        internal virtual void Pause()
        {
        }

        internal virtual void Restart()
        {
        }

        internal virtual void SetLocalTime(float actTime)
        {
            hasTriggered = actTime >= mTriggerTime;
        }

        internal abstract void GetResAsset(HashSet<string> setRes);

        internal abstract void PreLoad();
    }
}
