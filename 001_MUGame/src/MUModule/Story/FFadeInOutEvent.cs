using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// An event that fades in over FadeInTime after it triggers and out over the last
    /// FadeOutTime seconds before it ends.
    /// </summary>
    public class FFadeInOutEvent : FEvent
    {
        [SerializeField]
        private float _fadeInTime;
        public float FadeInTime
        {
            get
            {
                return _fadeInTime;
            }
            set
            {
                _fadeInTime = value;
            }
        }

        [SerializeField]
        private float _fadeOutTime;
        public float FadeOutTime
        {
            get
            {
                return _fadeOutTime;
            }
            set
            {
                _fadeOutTime = value;
            }
        }

        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();

            FadeInTime = FadeOutTime = 0.5f;
        }

        /// <summary>
        /// 0 at the trigger, 1 once faded in, back to 0 at the end.
        /// </summary>
        protected float GetFadePercent(float timeSinceTrigger)
        {
            float percent = 1f;
            if (FadeInTime > 0 && timeSinceTrigger < FadeInTime)
            {
                percent = timeSinceTrigger / FadeInTime;
            }
            float timeToEnd = LengthTime - timeSinceTrigger;
            if (FadeOutTime > 0 && timeToEnd < FadeOutTime)
            {
                percent = Mathf.Min(percent, timeToEnd / FadeOutTime);
            }
            return Mathf.Clamp01(percent);
        }
    }
}
