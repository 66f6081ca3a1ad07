using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Moves the entity in a straight line from StartPos to EndPos over MaxTime seconds, then ends
    /// itself (LifeOver).
    /// </summary>
    public class MUEntityMoveToDirect : MUEntityComponent
    {
        private float mCurTime = 0.0f;
        private bool mPaused = false;

        public float MaxTime { get; set; }

        public Vector3 StartPos { get; set; }

        public Vector3 EndPos { get; set; }

        public void Pause()
        {
            mPaused = true;
        }

        public void Restart()
        {
            mPaused = false;
        }

        public override void Update()
        {
            if (mPaused || LifeOver)
            {
                return;
            }

            mCurTime += Time.deltaTime;
            float t = MaxTime > 0.0f ? Mathf.Clamp01(mCurTime / MaxTime) : 1.0f;
            Entity.Position = Vector3.Lerp(StartPos, EndPos, t);
            if (t >= 1.0f)
            {
                LifeOver = true;
            }
        }
    }
}
