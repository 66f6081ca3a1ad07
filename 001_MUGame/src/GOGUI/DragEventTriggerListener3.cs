/*
 * Unlike the sibling listeners, the start and end delegates get eventData.position, the pointer's
 * screen position, not its movement. There is no delegate for the middle of the drag. All three
 * stages are still passed up with ExecuteHierarchy from the parent, so an enclosing scroll view
 * keeps moving. Get returns the component already on the object when there is one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace GOGUI
{
    /// <summary>
    /// Reports only where a drag starts and ends; the drag itself goes on to the first handler
    /// above this object.
    /// </summary>
    public class DragEventTriggerListener3 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public EventTriggerListener.VectorDelegate onDragStart;
        public EventTriggerListener.VectorDelegate onDragEnd;

        public static DragEventTriggerListener3 Get(GameObject go)
        {
            DragEventTriggerListener3 listener = go.GetComponent<DragEventTriggerListener3>();
            if (listener == null)
            {
                listener = go.AddComponent<DragEventTriggerListener3>();
            }
            return listener;
        }

        private GameObject ParentObject
        {
            get { return transform.parent != null ? transform.parent.gameObject : null; }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (onDragStart != null)
            {
                onDragStart(gameObject, eventData.position);
            }
            ExecuteEvents.ExecuteHierarchy(ParentObject, eventData, ExecuteEvents.beginDragHandler);
        }

        /// <summary>
        /// This method is still needed: the event system sends begin and end drag only to an object
        /// with IDragHandler. Without it, the drag would go to an ancestor and the start and end
        /// callbacks would never fire.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            ExecuteEvents.ExecuteHierarchy(ParentObject, eventData, ExecuteEvents.dragHandler);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (onDragEnd != null)
            {
                // The end position is where the pointer was released, so comparing it with the
                // start position gives the whole drag.
                onDragEnd(gameObject, eventData.position);
            }
            ExecuteEvents.ExecuteHierarchy(ParentObject, eventData, ExecuteEvents.endDragHandler);
        }
    }
}
