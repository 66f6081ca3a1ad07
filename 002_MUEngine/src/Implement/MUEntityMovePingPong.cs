/*
 * Moves the entity from StartPos toward EndPos over MoveSingleTime, optionally holds for Delay and
 * moves back, then marks the component LifeOver. Each frame it adds to a factor at
 * 1/MoveSingleTime per second and shapes that factor with Sample's easing curve before lerping
 * between the two points. Setting MoveSingleTime also sets the rate. Pause disables the component,
 * and Restart re-enables it and resets the time and the factor.
 */
using UnityEngine;
using MUEngine;
using EngineScript;

namespace MUEngine.Implement
{
    public class MUEntityMovePingPong : MUEntityComponent
    {
        public enum Method
        {
            Linear,
            EaseIn,
            EaseOut,
            EaseInOut,
            BounceIn,
            BounceOut
        }
        Method mMethod;
        internal Method setMethod
        {
            set
            {
                mMethod = value;
            }
        }

        float mAmountPerDelta = 1000.0f;
        float mFactor, mDelay, mMoveSingleTime, mCurTime;
        Vector3 mStartPos, mEndPos;
        internal Vector3 StartPos { get { return mStartPos; } set { mStartPos = value; } }
        internal Vector3 EndPos { get { return mEndPos; } set { mEndPos = value; } }
        /// <summary>
        /// The rate is the reciprocal of the time: 0.5 seconds gives 2 per second, so the factor
        /// reaches 1 in half a second. A value of zero or less falls back to 1000, which covers the
        /// distance within one frame.
        /// </summary>
        internal float MoveSingleTime { get { return mMoveSingleTime; } set { mMoveSingleTime = value; mAmountPerDelta = (mMoveSingleTime > 0 ? 1.0f / mMoveSingleTime : 1000.0f); } }
        internal float Delay { get { return mDelay; } set { mDelay = value; } }
        bool isPingPong = true;
        internal bool PingPong { get { return isPingPong; } set { isPingPong = value; } }

        internal void Pause()
        {
            Enable = false;
        }
        /// <summary>
        /// Zeroing the time and the factor starts the outward leg again from the start point on the
        /// next Update.
        /// </summary>
        internal void Restart()
        {
            Enable = true;
            mCurTime = 0f;
            mFactor = 0f;
        }
        public override void Start()
        {
            base.Start();
            mCurTime = 0f;
        }
        public override void Update()
        {
            base.Update();

            // prevTime lets the code find the single frame that crosses MoveSingleTime.
            float prevTime = mCurTime;
            mCurTime += Time.deltaTime;
            // Timeline with MoveSingleTime 1 and Delay 0.5: from 0 to 1 it moves outward, from 1
            // to 1.5 it holds at the end, from 1.5 to 2.5 it returns, and after 2.5 it snaps to
            // the start and finishes.
            if (mCurTime > mMoveSingleTime)
            {
                if (prevTime <= Mathf.Max(mMoveSingleTime, 0f))
                {
                    // The frame that crosses the move time finishes the outward move at the end point.
                    mFactor = 1f;
                    Entity.Position = Vector3.Lerp(mStartPos, mEndPos, Sample(mMethod, mFactor));
                }
                if(!isPingPong)
                {
                    LifeOver = true;
                    return;
                }
                else
                {
                    // During the delay window the position stays where the crossing frame left it.
                    if(mCurTime <= mMoveSingleTime + mDelay) return;
                }
            }
            if(mCurTime > 2*mMoveSingleTime + mDelay)
            {
                // The frame that crosses the end of the return leg finishes it at the start point.
                Entity.Position = mStartPos;
                LifeOver = true;
                return;
            }
            if(mCurTime>mMoveSingleTime+mDelay)
            {
                // The return leg lowers the factor from 1 at the same rate. Sample clamps the
                // factor to the range 0 to 1, so overshoot in a long frame never moves the entity
                // past either point.
                mFactor -= mAmountPerDelta * Time.deltaTime;
                Entity.Position = Vector3.Lerp(mStartPos, mEndPos, Sample(mMethod,mFactor));
            }
            else
            {
                // The factor can pass 1 here before the crossing frame resets it to exactly 1.
                mFactor += mAmountPerDelta * Time.deltaTime;
                Entity.Position = Vector3.Lerp(mStartPos, mEndPos, Sample(mMethod, mFactor));
            }
            
        }
        /// <summary>
        /// Examples at factor 0.5: EaseOut gives sin(π/4), about 0.707. EaseIn gives about 0.293.
        /// EaseInOut gives 0.5 − sin(π)/(2π) = 0.5. Linear returns the clamped factor.
        /// </summary>
        public static float Sample(Method mt, float factor)
        {
            float val = Mathf.Clamp01(factor);
            if (mt == Method.EaseIn)
            {
                val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
            }
            else if (mt == Method.EaseOut)
            {
                val = Mathf.Sin(0.5f * Mathf.PI * val);
            }
            else if (mt == Method.EaseInOut)
            {
                val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
            }
            else if (mt == Method.BounceIn)
            {
                val = BounceLogic(val);
            }
            else if (mt == Method.BounceOut)
            {
                val = 1f - BounceLogic(1f - val);
            }
            return val;
        }
        /// <summary>
        /// Matches exactly and is case-sensitive, so any other string, including null, gives
        /// Linear.
        /// </summary>
        public static Method GetMethodType(string mt)
        {
            Method mth = Method.Linear;
            if (mt == "Linear")
            {
                mth = Method.Linear;
            }
            else if (mt == "EaseIn")
            {
                mth = Method.EaseIn;
            }
            else if (mt == "EaseOut")
            {
                mth = Method.EaseOut;
            }
            else if (mt == "EaseInOut")
            {
                mth = Method.EaseInOut;
            }
            else if (mt == "BounceIn")
            {
                mth = Method.BounceIn;
            }
            else if (mt == "BounceOut")
            {
                mth = Method.BounceOut;
            }
            return mth;
        }
        /**
          * BounceIn helper
          */
        private static float BounceLogic(float val)
        {
            if (val < 0.363636f)
            {
                val = (7.5685f * val * val);
            }
            else if (val < 0.727272f)
            {
                val -= 0.545454f;
                val = 7.5625f * val * val + 0.75f;
            }
            else if (val < 0.90909f)
            {
                val -= 0.818181f;
                val = 7.5625f * val * val + 0.9375f;
            }
            else
            {
                val -= 0.9545454f;
                val = 7.5625f * val * val + 0.984375f;
            }
            return val;
        }
        public void StopMove()
        {
            // Ends the component without snapping the entity to either point.
            LifeOver = true;
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            Enable = false;
        }
    }
}
