using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Flies an effect entity from where it is to a target point over MaxTime seconds (scaled by
    /// the effect speed), then calls the effect's move-to callback and ends.
    /// </summary>
    public class MUEntityEffectMove : MUEntityComponent
    {
        private float mMaxTime = 1f;
        private float mCurTime = 0f;
        private Vector3 mStartPos;
        private Vector3 mTargetPos;
        private bool mPause = false;
        private bool mStarted = false;

        public float MaxTime
        {
            get { return mMaxTime; }
            set { mMaxTime = value; }
        }

        public void Pause()
        {
            mPause = true;
        }

        public void Restart()
        {
            mPause = false;
        }

        public override void Update()
        {
            if (mPause || Entity == null)
            {
                return;
            }
            if (!mStarted)
            {
                mStarted = true;
                mStartPos = Entity.Position;
            }
            mCurTime += Time.deltaTime;
            float t = mMaxTime > 0f ? Mathf.Clamp01(mCurTime / mMaxTime) : 1f;
            Entity.Position = Vector3.Lerp(mStartPos, mTargetPos, t);
            if (t >= 1f)
            {
                LifeOver = true;
                if (Entity.EffectMoveToCallback != null)
                {
                    Entity.EffectMoveToCallback();
                }
            }
        }
    }
}
