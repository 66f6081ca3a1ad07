/*
 * Holds one position, rotation and scale key as plain settable values.
 */
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// One key of an edited camera/transform curve: position, rotation and scale.
    /// </summary>
    public class MUCurvKeyFrame
    {
        /// <summary>
        /// Defaults are the identity transform (zero position, identity rotation, unit scale), so a
        /// new key changes nothing until set.
        /// </summary>
        private Vector3 mPosition = Vector3.zero;
        private Quaternion mRotation = Quaternion.identity;
        private Vector3 mScale = Vector3.one;

        public Vector3 Position
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        public Quaternion Rotation
        {
            get { return mRotation; }
            set { mRotation = value; }
        }

        public Vector3 Scale
        {
            get { return mScale; }
            set { mScale = value; }
        }
    }
}
