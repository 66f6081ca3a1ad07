/*
 * Passes ARKit plane-anchor events on to game code, and holds whether AR is on and which camera
 * renders AR content. GetInstance creates the component the first time it is asked for. Awake
 * subscribes to the three anchor events of UnityARSessionNativeInterface, and OnDestroy removes
 * them. Each event kind has at most one receiver, set through the matching Set method. An event
 * that arrives while its callback is null is dropped.
 */
using System;
using UnityEngine;
using UnityEngine.XR.iOS;

namespace MUGame
{
    /// <summary>
    /// ARKit 管理：AR 是否开启、渲染 AR 内容的相机，并把平面锚点的增删改转给注册的回调
    /// </summary>
    public class ARKitMgr : MonoBehaviour
    {
        /// <summary>
        /// AR 平面所在的层
        /// </summary>
        public static int ARLayer = 30;

        /// <summary>
        /// Cleared in OnDestroy only when it still points at the object being destroyed, so a later
        /// GetInstance builds a fresh one.
        /// </summary>
        private static ARKitMgr instance;

        private Action<ARPlaneAnchor> mAddAnchorCallback;
        private Action<ARPlaneAnchor> mUpdateAnchorCallback;
        private Action<ARPlaneAnchor> mRemoveAnchorCallback;

        public bool IsARActive { get; set; }

        public Camera ContentCamera { get; set; }

        public static ARKitMgr GetInstance()
        {
            if (instance == null)
            {
                // DontDestroyOnLoad keeps the object alive across scene loads. AddComponent runs
                // Awake immediately, so the anchor events are already hooked up when GetInstance
                // returns.
                GameObject go = new GameObject("ARKitMgr");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ARKitMgr>();
            }
            return instance;
        }

        private void Awake()
        {
            UnityARSessionNativeInterface.ARAnchorAddedEvent += OnAnchorAdded;
            UnityARSessionNativeInterface.ARAnchorUpdatedEvent += OnAnchorUpdated;
            UnityARSessionNativeInterface.ARAnchorRemovedEvent += OnAnchorRemoved;
        }

        private void OnDestroy()
        {
            UnityARSessionNativeInterface.ARAnchorAddedEvent -= OnAnchorAdded;
            UnityARSessionNativeInterface.ARAnchorUpdatedEvent -= OnAnchorUpdated;
            UnityARSessionNativeInterface.ARAnchorRemovedEvent -= OnAnchorRemoved;
            // A second ARKitMgr that is destroyed must not clear the reference to the live
            // instance.
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Replaces any earlier callback rather than adding to it. Passing null stops forwarding of
        /// added anchors.
        /// </summary>
        public void SetAddAnchorCallback(Action<ARPlaneAnchor> callback)
        {
            mAddAnchorCallback = callback;
        }

        public void SetUpdateAnchorCallback(Action<ARPlaneAnchor> callback)
        {
            mUpdateAnchorCallback = callback;
        }

        public void SetRemoveAnchorCallback(Action<ARPlaneAnchor> callback)
        {
            mRemoveAnchorCallback = callback;
        }

        private void OnAnchorAdded(ARPlaneAnchor anchor)
        {
            if (mAddAnchorCallback != null)
            {
                mAddAnchorCallback(anchor);
            }
        }

        private void OnAnchorUpdated(ARPlaneAnchor anchor)
        {
            if (mUpdateAnchorCallback != null)
            {
                mUpdateAnchorCallback(anchor);
            }
        }

        private void OnAnchorRemoved(ARPlaneAnchor anchor)
        {
            if (mRemoveAnchorCallback != null)
            {
                mRemoveAnchorCallback(anchor);
            }
        }
    }
}
