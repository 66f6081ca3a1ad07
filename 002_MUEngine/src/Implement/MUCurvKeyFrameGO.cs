/*
 * Copies a scene object's local transform into a curve keyframe: moving, rotating or scaling the
 * object writes the new values back to the keyframe on the next Update. The Set methods move the
 * object and update the cached values together, so the following Update sees no change and writes
 * nothing back. The keyframe itself is only ever written here, never read.
 */
using MUCore;
using System.Reflection;
using UnityEngine;

namespace MUEngine.Implement
{
    [Obfuscation(Exclude = true)]
    internal class MUCurvKeyFrameGO : MonoBehaviour
    {
        public MUCurvKeyFrame Keyframe { get; set; }

        /// <summary>
        /// Last transform values seen or set; they start at default values, so the first Update
        /// with a keyframe copies every component unless a Set call came first.
        /// </summary>
        private Vector3 oldPos;

        private Vector3 oldScale;

        private Quaternion oldRot;

        private void Start()
        {
        }

        private void Update()
        {
            // With no keyframe nothing is tracked, and the cached values stay stale until one is
            // assigned.
            if (Keyframe == null)
                return;
            if (oldPos != transform.localPosition)
            {
                oldPos = transform.localPosition;
                Keyframe.Position = oldPos;
            }
            if (oldRot != transform.localRotation)
            {
                oldRot = transform.localRotation;
                Keyframe.Rotation = oldRot;
            }
            if (oldScale != transform.localScale)
            {
                oldScale = transform.localScale;
                Keyframe.Scale = transform.localScale;
            }
        }

        public void SetPosition(ref Vector3 pos)
        {
            oldPos = pos;
            transform.localPosition = pos;
        }

        public void SetRotation(ref Quaternion rot)
        {
            oldRot = rot;
            transform.localRotation = rot;
        }

        public void SetScale(ref Vector3 scale)
        {
            oldScale = scale;
            transform.localScale = scale;
        }
    }
}
