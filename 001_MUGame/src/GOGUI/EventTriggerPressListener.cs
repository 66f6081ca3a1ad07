/*
 * Update checks each frame, on unscaled time, whether a press has lasted LONG_PRESS_TIME seconds.
 * That way a time scale of 0 does not stop the long press. mLongPressed stays true after release
 * until the next press starts. This lets EventTriggerListener.OnPointerClick, which runs on
 * release, read IsClickForbidden and drop the click that ends a long press. ForbidOnClick sets a
 * flag that nothing here clears, so it stays on for the life of the component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace GOGUI
{
    /// <summary>
    /// Fires onLongPress once when a press is held for LONG_PRESS_TIME seconds without leaving the
    /// object. After ForbidOnClick, the click that ends a long press is not delivered.
    /// </summary>
    public class EventTriggerPressListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public const float LONG_PRESS_TIME = 0.5f;

        public EventTriggerListener.VoidDelegate onLongPress;
        public object parameter;

        private bool mPressing;
        private bool mLongPressed;
        /// <summary>
        /// Set on unscaled time, so it pairs with the Update check.
        /// </summary>
        private float mPressTime;
        private bool mForbidOnClick;

        public static EventTriggerPressListener Get(GameObject go)
        {
            EventTriggerPressListener listener = go.GetComponent<EventTriggerPressListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerPressListener>();
            }
            return listener;
        }

        public void ForbidOnClick()
        {
            mForbidOnClick = true;
        }

        public bool IsClickForbidden
        {
            // Both conditions are needed: after ForbidOnClick, a short press still clicks and only
            // a press that reached the long-press time is swallowed.
            get { return mForbidOnClick && mLongPressed; }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            mPressing = true;
            mLongPressed = false;
            mPressTime = Time.unscaledTime;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            mPressing = false;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // Leaving the object ends the press, so sliding off before 0.5 s cancels the long
            // press.
            mPressing = false;
        }

        void Update()
        {
            // A press that starts at 10.0 s fires on the first frame at or after 10.5 s.
            // mLongPressed makes it fire once per press.
            if (mPressing && !mLongPressed && Time.unscaledTime - mPressTime >= LONG_PRESS_TIME)
            {
                mLongPressed = true;
                if (onLongPress != null)
                {
                    onLongPress(gameObject);
                }
            }
        }
    }
}
