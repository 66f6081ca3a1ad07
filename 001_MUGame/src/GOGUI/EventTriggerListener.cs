/*
 * Each handler checks its delegate and calls it with this GameObject when one is set. Get adds the
 * component only when it is missing, so every caller on an object shares the same delegates. A
 * click is delivered in the order onClick, onClickPosition, onDoubleClick. Before any of them,
 * OnPointerClick asks an EventTriggerPressListener on the same object whether the click ends a
 * long press that forbids clicks, and if so sends nothing. The two Vector2 delegate types are
 * shared with the drag listeners.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace GOGUI
{
    /// <summary>
    /// Turns the event system's pointer and selection events on one GameObject into delegate
    /// calls; parameter carries the owner (usually its GameUIComponent) for the handlers.
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public delegate void VoidDelegate(GameObject go);
        /// <summary>
        /// Both Vector2 delegate types have the same signature. The drag listeners pass a movement
        /// delta to onDragStart, which has this type, so the parameter name does not settle what
        /// the vector means.
        /// </summary>
        public delegate void VectorDelegate(GameObject go, Vector2 pos);
        public delegate void Vector2Delegate(GameObject go, Vector2 delta);

        public VoidDelegate onClick;
        public VoidDelegate onDown;
        public VoidDelegate onEnter;
        public VoidDelegate onExit;
        public VoidDelegate onUp;
        public VoidDelegate onSelect;
        public VoidDelegate onDeselect;
        /// <summary>
        /// On a double click, the second click first fires onClick again and then fires this. A
        /// double click therefore gives two onClick calls and one onDoubleClick.
        /// </summary>
        public VoidDelegate onDoubleClick;
        public VectorDelegate onClickPosition;

        /// <summary>
        /// This class only stores the value and never reads it; handlers reach it through the
        /// component.
        /// </summary>
        public object parameter;

        public static EventTriggerListener Get(GameObject go)
        {
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerListener>();
            }
            return listener;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A long press that forbids the click swallows the click that ends it.
            EventTriggerPressListener press = GetComponent<EventTriggerPressListener>();
            if (press != null && press.IsClickForbidden)
            {
                return;
            }
            if (onClick != null)
            {
                onClick(gameObject);
            }
            if (onClickPosition != null)
            {
                onClickPosition(gameObject, eventData.position);
            }
            // Only a click count of exactly 2 fires this, so a third quick click does not fire it
            // again.
            if (eventData.clickCount == 2 && onDoubleClick != null)
            {
                onDoubleClick(gameObject);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onDown != null)
            {
                onDown(gameObject);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (onUp != null)
            {
                onUp(gameObject);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (onEnter != null)
            {
                onEnter(gameObject);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (onExit != null)
            {
                onExit(gameObject);
            }
        }

        public void OnSelect(BaseEventData eventData)
        {
            if (onSelect != null)
            {
                onSelect(gameObject);
            }
        }

        public void OnDeselect(BaseEventData eventData)
        {
            if (onDeselect != null)
            {
                onDeselect(gameObject);
            }
        }
    }
}
