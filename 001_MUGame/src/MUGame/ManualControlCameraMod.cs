using MUEngine;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Turns the main camera around its target by hand: MoveByMouse adds degrees to the camera's
    /// yaw, kept within Border (least, most) of where the control began. With AutoMove the camera
    /// pans by itself between the two borders, AutoSpeed degrees a second. ResetMove puts the
    /// camera back where the control began.
    /// </summary>
    public class ManualControlCameraMod : MUModule
    {
        public const float AutoSpeed = 10f;

        private static ManualControlCameraMod mInstance;

        private bool mHasBase = false;
        private float mBaseAngle = 0f;
        private float mOffset = 0f;
        private float mAutoDir = 1f;

        public ManualControlCameraMod()
        {
            mInstance = this;
            Border = new Vector2(-180f, 180f);
        }

        public static ManualControlCameraMod Instance
        {
            get { return mInstance; }
        }

        public bool AutoMove { get; set; }

        public Vector2 Border { get; set; }

        public override void Update()
        {
            if (!AutoMove)
            {
                return;
            }
            if (mOffset >= Border.y)
            {
                mAutoDir = -1f;
            }
            else if (mOffset <= Border.x)
            {
                mAutoDir = 1f;
            }
            MoveByMouse(mAutoDir * AutoSpeed * Time.deltaTime);
        }

        public void MoveByMouse(float delta)
        {
            MUCamera camera = MURoot.MUCamera;
            if (!mHasBase)
            {
                mBaseAngle = camera.Angle;
                mHasBase = true;
            }
            mOffset = Mathf.Clamp(mOffset + delta, Border.x, Border.y);
            camera.Angle = mBaseAngle + mOffset;
        }

        public void ResetMove()
        {
            if (mHasBase)
            {
                MURoot.MUCamera.Angle = mBaseAngle;
            }
            mOffset = 0f;
            mHasBase = false;
        }
    }
}
