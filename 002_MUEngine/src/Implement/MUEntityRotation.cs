using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Turns an entity smoothly toward a target rotation: at a steady rate (speed x 360 degrees a
    /// second) when uniform, otherwise easing in by the speed's share of the remaining angle each
    /// frame.
    /// </summary>
    public class MUEntityRotation : MUEntityComponent
    {
        private Quaternion mTarget = Quaternion.identity;
        private float mSpeed = 0.3f;
        private bool mIsBegin = false;

        public bool IsRotationSpeedUniform { get; set; }

        public bool IsBegin
        {
            get { return mIsBegin; }
        }

        public Quaternion Target
        {
            get { return mTarget; }
        }

        public void StartRotation(Quaternion target, float speed)
        {
            mTarget = target;
            mSpeed = speed;
            mIsBegin = true;
        }

        public void InterruptRotation()
        {
            mIsBegin = false;
        }

        public void Abort()
        {
            mIsBegin = false;
        }

        public override void Update()
        {
            if (!mIsBegin || Entity == null)
            {
                return;
            }

            Quaternion cur = Entity.Rotation;
            Quaternion next;
            if (IsRotationSpeedUniform)
            {
                next = Quaternion.RotateTowards(cur, mTarget, mSpeed * 360.0f * Time.deltaTime);
            }
            else
            {
                next = Quaternion.Slerp(cur, mTarget, Mathf.Clamp01(mSpeed));
            }

            if (Quaternion.Angle(next, mTarget) < 0.5f)
            {
                next = mTarget;
                mIsBegin = false;
            }
            Entity.Rotation = next;
        }
    }
}
