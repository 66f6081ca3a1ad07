using System;
using UnityEngine;

namespace GOGUI
{
    /// <summary>
    /// Gives a plain (non-MonoBehaviour) list a per-frame tick: mUpdateDelegate is called every
    /// frame with the frame's delta time while the object is active.
    /// </summary>
    public class ScrollDragEventListener : MonoBehaviour
    {
        public Action<float> mUpdateDelegate;

        public static ScrollDragEventListener Get(GameObject go)
        {
            ScrollDragEventListener listener = go.GetComponent<ScrollDragEventListener>();
            if (listener == null)
            {
                listener = go.AddComponent<ScrollDragEventListener>();
            }
            return listener;
        }

        void Update()
        {
            if (mUpdateDelegate != null)
            {
                mUpdateDelegate(Time.deltaTime);
            }
        }
    }
}
