/*
 * Each drag stage first calls its own delegate with eventData.delta, the pointer movement in that
 * event. It then sends the same PointerEventData upward with ExecuteEvents.ExecuteHierarchy. That
 * call walks up from the parent and stops at the first ancestor that handles the stage. Begin,
 * drag and end are all forwarded, so that ancestor gets a complete drag sequence. Get reuses an
 * existing component on the object, so repeated calls share the same delegates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace GOGUI
{
    /// <summary>
    /// As DragEventTriggerListener, but the drag is passed on to the first handler above this
    /// object as well, so an item in a scrolling list reports the drag while the list still moves.
    /// </summary>
    public class DragEventTriggerListener2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public EventTriggerListener.VectorDelegate onDragStart;
        public EventTriggerListener.Vector2Delegate onDrag;
        public EventTriggerListener.VectorDelegate onDragEnd;

        public static DragEventTriggerListener2 Get(GameObject go)
        {
            DragEventTriggerListener2 listener = go.GetComponent<DragEventTriggerListener2>();
            if (listener == null)
            {
                listener = go.AddComponent<DragEventTriggerListener2>();
            }
            return listener;
        }

        /// <summary>
        /// Starting at the parent, not this object, keeps the forwarded event from coming back to
        /// this component.
        /// </summary>
        private GameObject ParentObject
        {
            get { return transform.parent != null ? transform.parent.gameObject : null; }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (onDragStart != null)
            {
                onDragStart(gameObject, eventData.delta);
            }
            // The local delegate always runs before the ancestor sees the begin.
            ExecuteEvents.ExecuteHierarchy(ParentObject, eventData, ExecuteEvents.beginDragHandler);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (onDrag != null)
            {
                onDrag(gameObject, eventData.delta);
            }
            ExecuteEvents.ExecuteHierarchy(ParentObject, eventData, ExecuteEvents.dragHandler);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (onDragEnd != null)
            {
                onDragEnd(gameObject, eventData.delta);
            }
            ExecuteEvents.ExecuteHierarchy(ParentObject, eventData, ExecuteEvents.endDragHandler);
        }
    }
}
