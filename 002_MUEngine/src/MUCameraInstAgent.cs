using UnityEngine;
using MUEngine.Implement;

namespace MUEngine
{
    /// <summary>
    /// Holds a Unity camera and its camera components (MUCameraComponent), ticked by the scene.
    /// </summary>
    public class MUCameraInstAgent : ComponentObject
    {
        protected Camera mCamera;
        protected Camera mMoveCamera;
        private float mYOffset = 0f;

        public Camera Camera
        {
            get { return mCamera; }
            set { mCamera = value; }
        }

        public Vector3 Position
        {
            get { return mCamera != null ? mCamera.transform.position : Vector3.zero; }
            set
            {
                if (mCamera != null)
                {
                    mCamera.transform.position = value;
                }
            }
        }

        public virtual float YOffset
        {
            get { return mYOffset; }
            set { mYOffset = value; }
        }

        /// <summary>Camera lens and mask back to Unity's defaults.</summary>
        public void ResetToDefault()
        {
            if (mCamera == null)
            {
                return;
            }
            mCamera.fieldOfView = 60f;
            mCamera.nearClipPlane = 0.3f;
            mCamera.farClipPlane = 1000f;
            mCamera.cullingMask = -1;
            mCamera.enabled = true;
        }

        /// <summary>Turns off the extra cameras used for scripted camera moves.</summary>
        public void DisableMoveCameras()
        {
            if (mMoveCamera != null)
            {
                mMoveCamera.enabled = false;
            }
        }
    }
}
