/*
 * Moves the entity along a curved arc from where it stands to a target point over a set time, then
 * snaps it to the target and runs a one-shot callback. Move records the start, end, duration and
 * callback and turns on per-frame stepping. Update adds the frame time and places the entity on
 * the arc. Stop only turns stepping off, so the entity stays where it is and the callback is kept
 * but not run.
 */
using MUEngine.Implement;
using System;

namespace MUEngine.Implement
{
    class GOEEntitySlerpMove : MUEntityComponent
    {
        UnityEngine.Vector3 mBeginPos;
        UnityEngine.Vector3 mEndPos;

        float mDuration;
        float mTime;

        Action mOnReach;
        bool isMoving = false;

        override public void Start()
        {
            base.Start();
        }

        override public void Update()
        {
            base.Update();
            if (isMoving == false)
            {
                return;
            }

            mTime += UnityEngine.Time.deltaTime;
            // This test comes before the division below, so a duration of zero or less arrives on
            // the first frame without dividing by it.
            if (mTime >= mDuration)
            {
                OnArrived();
                return;
            }
            
            // The pivot sits below the midpoint by the start-to-end distance, and the two offsets
            // are slerped around it. Example: start (0,0,0), end (2,0,0) gives pivot (1,-2,0) and
            // offsets (-1,2,0) and (1,2,0). At t=0.5 the result is about (0,2.236,0), which puts
            // the entity at about (1,0.236,0), so the path rises.
            UnityEngine.Vector3 mid = (mBeginPos + mEndPos) * 0.5f;
            float t = mTime / mDuration;

            float hightScale = 1.0f;
            float high = UnityEngine.Vector3.Distance(mBeginPos, mEndPos) * hightScale;
            mid.y -= high;

            UnityEngine.Vector3 wayPos = UnityEngine.Vector3.Slerp(mBeginPos - mid, mEndPos - mid, t);
            wayPos += mid;

            Entity.Position = wayPos;
        }

        void OnArrived()
        {
            Entity.Position = mEndPos;

            Stop();

            // The field is cleared before the callback runs, so a Move called from inside the
            // callback keeps its new callback.
            Action reach = mOnReach;
            if (reach != null)
            {
                mOnReach = null;
                reach();
            }
        }

        internal void Move(UnityEngine.Vector3 endPos, float duration, Action onReach)
        {
            mBeginPos = Entity.Position;
            mEndPos = endPos;

            mDuration = duration;
            mTime = 0;

            mOnReach = onReach;
            isMoving = true;
        }

        internal void Stop()
        {
            isMoving = false;
        }
    }
}
