using System.Collections.Generic;
using UnityEngine;

namespace GOGUI
{
    /// <summary>
    /// Base of the tweens: while enabled it waits delay seconds, then moves a factor from 0 to 1
    /// over duration seconds of the player loop, samples the subclass at the curve's value, and on
    /// reaching 1 disables itself and runs its finished delegates. A null curve is linear.
    /// </summary>
    public abstract class UITweener : MonoBehaviour
    {
        public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
        public float delay = 0f;
        public float duration = 1f;

        private List<EventDelegate> mOnFinished = new List<EventDelegate>();
        private bool mStarted;
        private float mStartTime;
        private float mFactor;

        void Update()
        {
            float time = Time.time;
            if (!mStarted)
            {
                mStarted = true;
                mStartTime = time + delay;
            }
            if (time < mStartTime)
            {
                return;
            }
            mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
            if (mFactor >= 1f)
            {
                mFactor = 1f;
                Sample(1f);
                enabled = false;
                Finish();
            }
            else
            {
                Sample(mFactor);
            }
        }

        private void Finish()
        {
            List<EventDelegate> list = new List<EventDelegate>(mOnFinished);
            foreach (EventDelegate del in list)
            {
                if (del.oneShot)
                {
                    mOnFinished.Remove(del);
                }
            }
            foreach (EventDelegate del in list)
            {
                del.Execute();
            }
        }

        public void Sample(float factor)
        {
            float val = Mathf.Clamp01(factor);
            if (animationCurve != null)
            {
                val = animationCurve.Evaluate(val);
            }
            OnUpdate(val);
        }

        protected abstract void OnUpdate(float factor);

        public void ResetToBeginning()
        {
            mStarted = false;
            mFactor = 0f;
            Sample(0f);
        }

        public void PlayForward()
        {
            if (mFactor >= 1f)
            {
                mFactor = 0f;
                mStarted = false;
            }
            enabled = true;
        }

        public void AddOnFinishedEvent(EventDelegate del)
        {
            if (!mOnFinished.Contains(del))
            {
                mOnFinished.Add(del);
            }
        }

        public void RemoveOnFinishedEvent(EventDelegate del)
        {
            mOnFinished.Remove(del);
        }

        public void SetOnFinishedOneShot(EventDelegate.Callback call)
        {
            EventDelegate del = new EventDelegate(call);
            del.oneShot = true;
            mOnFinished.Add(del);
        }

        /// <summary>
        /// Gets or adds the tween on go and restarts it over duration seconds; with duration 0 or
        /// less it jumps to its end at once, stays disabled and runs no finished delegates.
        /// </summary>
        public static T Begin<T>(GameObject go, float duration) where T : UITweener
        {
            T comp = go.GetComponent<T>();
            if (comp == null)
            {
                comp = go.AddComponent<T>();
            }
            comp.mStarted = false;
            comp.mFactor = 0f;
            comp.duration = duration;
            comp.enabled = true;
            if (duration <= 0f)
            {
                comp.Sample(1f);
                comp.enabled = false;
            }
            return comp;
        }
    }
}
