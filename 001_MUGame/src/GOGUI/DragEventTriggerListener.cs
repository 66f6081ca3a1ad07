using UnityEngine;
using UnityEngine.EventSystems;

namespace GOGUI
{
    /// <summary>
    /// Drag events of one GameObject as delegates; each gets the pointer's movement of that event.
    /// The object takes the drag, so a scrolling parent does not move.
    /// </summary>
    public class DragEventTriggerListener : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public EventTriggerListener.VectorDelegate onDragStart;
        public EventTriggerListener.Vector2Delegate onDrag;
        public EventTriggerListener.VectorDelegate onDragEnd;

        public static DragEventTriggerListener Get(GameObject go)
        {
            DragEventTriggerListener listener = go.GetComponent<DragEventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<DragEventTriggerListener>();
            }
            return listener;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (onDragStart != null)
            {
                onDragStart(gameObject, eventData.delta);
            }
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (onDrag != null)
            {
                onDrag(gameObject, eventData.delta);
            }
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (onDragEnd != null)
            {
                onDragEnd(gameObject, eventData.delta);
            }
        }
    }
}
