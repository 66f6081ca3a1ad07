/*
 * Sends eventData.pressure to onPressurePress at press and release, with true for the press and
 * false for the release. The release is delivered to the object that got the press, so lifting the
 * finger off the object still reports false. Get returns the existing component when there is one,
 * and parameter is only stored here for the handlers to read.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GOGUI
{
    /// <summary>
    /// Reports the pointer pressure (3D touch) of a press: with true while pressed and with false
    /// when released.
    /// </summary>
    public class EventTriggerPressurePressListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Action<GameObject, float, bool> onPressurePress;
        public object parameter;

        public static EventTriggerPressurePressListener Get(GameObject go)
        {
            EventTriggerPressurePressListener listener = go.GetComponent<EventTriggerPressurePressListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerPressurePressListener>();
            }
            return listener;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onPressurePress != null)
            {
                onPressurePress(gameObject, eventData.pressure, true);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (onPressurePress != null)
            {
                onPressurePress(gameObject, eventData.pressure, false);
            }
        }
    }
}
