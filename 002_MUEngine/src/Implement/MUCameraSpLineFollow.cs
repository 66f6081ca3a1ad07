/*
 * Drives the main camera's position and facing from two key lists read from scene curves,
 * evaluated at a clock that Update advances by frame time while playing and not paused. Play with
 * names reads both curves and applies the first pose at once; Pause with a time seeks and holds;
 * Stop removes the component. Keys sit one second apart, so a curve of n keys lasts n - 1 seconds
 * and then holds its last key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Moves the main camera along a spline. A curve is a scene GameObject found by its name whose
    /// children, in order, are the keys (one second apart, positions in the space of the followed
    /// transform); the camera passes through them on a Catmull-Rom spline. The look curve, or the
    /// look target when one is given, gives the point the camera faces.
    /// </summary>
    public class MUCameraSpLineFollow : MonoBehaviour
    {
        private readonly List<Vector3> mPath = new List<Vector3>();
        private readonly List<Vector3> mLook = new List<Vector3>();
        private Transform mTarget;
        private Transform mLookTarget;
        private float mTime = 0f;
        private bool mIsPlaying = false;
        private bool mIsPause = false;

        public bool IsPause
        {
            get { return mIsPause; }
        }

        /// <summary>
        /// Reuses a component already on the camera, so a second caller takes over the same
        /// playback; returns null when there is no camera.
        /// </summary>
        public static MUCameraSpLineFollow AddCameraSpLineFollow()
        {
            if (MURoot.MUCamera == null || MURoot.MUCamera.Camera == null)
            {
                return null;
            }
            GameObject go = MURoot.MUCamera.Camera.gameObject;
            MUCameraSpLineFollow follow = go.GetComponent<MUCameraSpLineFollow>();
            if (follow == null)
            {
                follow = go.AddComponent<MUCameraSpLineFollow>();
            }
            return follow;
        }

        public void Play(string pathCurveName, string lookCurveName, Transform target, Transform lookTarget)
        {
            ReadCurve(pathCurveName, mPath);
            ReadCurve(lookCurveName, mLook);
            mTarget = target;
            mLookTarget = lookTarget;
            mTime = 0f;
            mIsPlaying = true;
            mIsPause = false;
            // Applied now so the camera is at the start pose before the next Update.
            Apply();
        }

        /// <summary>
        /// Resumes from the current time without reading the curves again.
        /// </summary>
        public void Play()
        {
            mIsPause = false;
        }

        public void Pause()
        {
            mIsPause = true;
        }

        /// <summary>
        /// Seeks to a time in seconds and holds the camera there.
        /// </summary>
        public void Pause(float time)
        {
            mTime = time;
            mIsPause = true;
            Apply();
        }

        public void Stop()
        {
            mIsPlaying = false;
            mIsPause = false;
            // The component is removed, so the next AddCameraSpLineFollow adds a fresh one.
            Destroy(this);
        }

        private void Update()
        {
            if (!mIsPlaying || mIsPause)
            {
                return;
            }
            mTime += Time.deltaTime;
            Apply();
        }

        private static void ReadCurve(string name, List<Vector3> keys)
        {
            keys.Clear();
            // A missing or empty name leaves the list empty, and Apply then leaves that part of
            // the camera unchanged.
            GameObject curve = string.IsNullOrEmpty(name) ? null : GameObject.Find(name);
            if (curve == null)
            {
                return;
            }
            for (int i = 0; i < curve.transform.childCount; i++)
            {
                // Local positions in child order; the curve object's own transform is not applied,
                // only the followed target's.
                keys.Add(curve.transform.GetChild(i).localPosition);
            }
        }

        private Vector3 ToWorld(Vector3 p)
        {
            // Without a target the keys are used as world positions.
            return mTarget != null ? mTarget.TransformPoint(p) : p;
        }

        private void Apply()
        {
            if (mPath.Count > 0)
            {
                transform.position = ToWorld(Evaluate(mPath, mTime));
            }
            // A look target overrides the look curve.
            if (mLookTarget != null)
            {
                transform.LookAt(mLookTarget.position);
            }
            else if (mLook.Count > 0)
            {
                transform.LookAt(ToWorld(Evaluate(mLook, mTime)));
            }
        }

        private static Vector3 Evaluate(List<Vector3> keys, float time)
        {
            int last = keys.Count - 1;
            // A single key is a fixed point.
            if (time <= 0f || last == 0)
            {
                return keys[0];
            }
            // Past the last key the camera holds there: with 4 keys, any time from 3 on returns
            // keys[3].
            if (time >= last)
            {
                return keys[last];
            }
            // Example with 3 keys at time 1.5: i is 1 and t is 0.5, p0 is keys[0], p1 keys[1], p2
            // keys[2], and p3 is clamped to keys[2]; end segments reuse the end key as the outer
            // point.
            int i = (int)time;
            float t = time - i;
            Vector3 p0 = keys[Mathf.Max(i - 1, 0)];
            Vector3 p1 = keys[i];
            Vector3 p2 = keys[i + 1];
            Vector3 p3 = keys[Mathf.Min(i + 2, last)];
            float t2 = t * t;
            float t3 = t2 * t;
            // Uniform Catmull-Rom: t 0 gives p1 and t 1 gives p2, so the path passes through every
            // key.
            return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
