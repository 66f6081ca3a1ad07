using UnityEngine;
using UnityEngine.EventSystems;

namespace GOGUI
{
    /// <summary>
    /// A click for items inside a scrolling list: it fires on release when the pointer moved less
    /// than the event system's drag threshold, even though the list took the drag.
    /// </summary>
    public class EventTriggerDargClickListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public delegate void VoidDelegate(GameObject go);

        public VoidDelegate onClick;
        public object parameter;

        private Vector2 mDownPosition;

        public static EventTriggerDargClickListener Get(GameObject go)
        {
            EventTriggerDargClickListener listener = go.GetComponent<EventTriggerDargClickListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerDargClickListener>();
            }
            return listener;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            mDownPosition = eventData.position;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            EventSystem es = EventSystem.current;
            float threshold = es != null ? es.pixelDragThreshold : 10f;
            if ((eventData.position - mDownPosition).magnitude < threshold && onClick != null)
            {
                onClick(gameObject);
            }
        }
    }
}
