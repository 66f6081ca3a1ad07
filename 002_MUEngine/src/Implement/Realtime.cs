/*
 * Measures unscaled frame time from Time.realtimeSinceStartup, so DeltaTime ignores
 * Time.timeScale; Update must run once a frame.
 */
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Real (unscaled) time, stepped once a frame by MUCore.
    /// </summary>
    internal class Realtime : IRealtime
    {
        private float mLast = -1f;
        private float mDelta = 0f;

        public float DeltaTime
        {
            get { return mDelta; }
        }

        public float RealTime
        {
            get { return Time.realtimeSinceStartup; }
        }

        internal void Update()
        {
            float now = Time.realtimeSinceStartup;
            // On the first call mLast is still -1, so Unity's unscaledDeltaTime stands in for the
            // missing earlier sample.
            mDelta = mLast < 0f ? Time.unscaledDeltaTime : now - mLast;
            mLast = now;
        }
    }
}
