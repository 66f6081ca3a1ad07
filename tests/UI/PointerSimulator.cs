// Tests' pointer driver for the stand-in's UnityEngine.EventSystems: presses, drags and hovers as a device would. Own code.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// There is no real input in the stand-in; tests press, drag and hover through
    /// this class. It follows the steps of Unity's pointer input module: a raycast finds the top
    /// object, enter/exit go to the objects between the old and new hover targets, down and click
    /// bubble up the hierarchy to the first handler, a drag starts past the EventSystem's
    /// pixelDragThreshold, and a release over the pressed handler is a click.
    /// The GameObject overloads skip the raycast and act on that object directly.
    /// </summary>
    public static class PointerSimulator
    {
        /// <summary>
        /// Id under which the mouse's state is kept; every public method here drives this one
        /// pointer.
        /// </summary>
        public const int MousePointerId = -1;

        /// <summary>
        /// One PointerEventData per pointer id, kept between calls so hover targets, the pressed
        /// object and drag state carry from one call to the next until Reset.
        /// </summary>
        private static readonly Dictionary<int, PointerEventData> s_Pointers = new Dictionary<int, PointerEventData>();

        /// <summary>The pointer's last event data (created on first use).</summary>
        public static PointerEventData GetPointer(int pointerId)
        {
            PointerEventData data;
            if (!s_Pointers.TryGetValue(pointerId, out data))
            {
                // Bound to whichever EventSystem is current at first use; after Reset the next
                // call builds fresh data against the then-current system.
                data = new PointerEventData(EventSystem.current);
                data.pointerId = pointerId;
                s_Pointers[pointerId] = data;
            }
            return data;
        }

        /// <summary>Forgets all pointer state (hover, press, drag) without sending events.</summary>
        public static void Reset()
        {
            s_Pointers.Clear();
        }

        /// <summary>Presses and releases on the object itself (no raycast); returns the object that got the click.</summary>
        public static GameObject Click(GameObject target)
        {
            // Both halves target the same object, so the release is over the pressed handler and
            // counts as a click when the press found an IPointerClickHandler.
            Down(target);
            return Up(target);
        }

        /// <summary>
        /// Moves onto the object's centre first so enter events fire before the press; returns the
        /// object that will later get pointer up and click.
        /// </summary>
        public static GameObject Down(GameObject target)
        {
            PointerEventData data = GetPointer(MousePointerId);
            GameObject over = MoveTo(data, ScreenPointOf(target), target);
            return Press(data, over);
        }

        /// <summary>Releases at a screen point; returns the object that got the click, or null.</summary>
        public static GameObject Up(Vector2 screenPos)
        {
            // Raycasts at the release point and gives a drag in progress its last step before
            // releasing, so the drag handler sees the final position.
            PointerEventData data = GetPointer(MousePointerId);
            GameObject over = MoveTo(data, screenPos, null);
            ProcessDrag(data);
            return Release(data, over);
        }

        public static GameObject Up(GameObject target)
        {
            PointerEventData data = GetPointer(MousePointerId);
            GameObject over = MoveTo(data, ScreenPointOf(target), target);
            ProcessDrag(data);
            return Release(data, over);
        }

        /// <summary>As Drag(Vector2, ...) but starting on the object's centre, with the object as the target throughout.</summary>
        public static void Drag(GameObject target, Vector2 delta, int steps)
        {
            PointerEventData data = GetPointer(MousePointerId);
            Vector2 start = ScreenPointOf(target);
            GameObject over = MoveTo(data, start, target);
            Press(data, over);
            // Steps below 1 become 1; step i moves to start + delta * i / n, so the last step
            // lands exactly on start + delta. E.g. delta (-90, 0) in 3 steps: -30, -60, -90.
            int n = Math.Max(1, steps);
            for (int i = 1; i <= n; i++)
            {
                over = MoveTo(data, start + delta * ((float)i / n), target);
                ProcessDrag(data);
            }
            Release(data, over);
        }

        /// <summary>Moves the pointer to a screen point: exit/enter go to the objects left and entered.</summary>
        public static GameObject Enter(Vector2 screenPos)
        {
            // No press happens here; ProcessDrag returns at once unless an earlier press set
            // pointerDrag, so this is a hover move or a drag step depending on whether a press is
            // held.
            PointerEventData data = GetPointer(MousePointerId);
            GameObject over = MoveTo(data, screenPos, null);
            ProcessDrag(data);
            return over;
        }

        /// <summary>The screen point at the centre of an object's rect (through its canvas camera if any).</summary>
        public static Vector2 ScreenPointOf(GameObject target)
        {
            // A null target maps to the screen origin.
            if (target == null)
            {
                return Vector2.zero;
            }
            RectTransform rt = target.transform as RectTransform;
            if (rt != null)
            {
                rt.SyncChain();
            }
            Vector3 world = rt != null ? rt.TransformPoint(rt.rect.center) : target.transform.position;
            Canvas canvas = target.GetComponentInParent<Canvas>();
            if (canvas != null)
            {
                // Laying out the root canvas can move the rect, so the world point is read again
                // afterwards.
                canvas.rootCanvas.ApplyScreenLayout();
                world = rt != null ? rt.TransformPoint(rt.rect.center) : target.transform.position;
            }
            Camera cam = canvas != null ? canvas.EventCamera : null;
            // With a null camera WorldToScreenPoint takes the world point's x and y as the screen
            // point.
            return RectTransformUtility.WorldToScreenPoint(cam, world);
        }

        private static void Raycast(PointerEventData data, List<RaycastResult> results)
        {
            EventSystem es = EventSystem.current;
            if (es != null)
            {
                // Without a current EventSystem the raycast still runs over all raycaster modules.
                es.RaycastAll(data, results);
            }
            else
            {
                EventSystem.RaycastAllModules(data, results);
            }
        }

        /// <summary>Moves the pointer; returns the object now under it (forced when given).</summary>
        private static GameObject MoveTo(PointerEventData data, Vector2 position, GameObject forced)
        {
            // delta is measured from the previous position, so the first move of fresh pointer
            // data measures from (0, 0).
            data.delta = position - data.position;
            data.position = position;
            RaycastResult hit = new RaycastResult();
            // A forced target replaces the raycast; its nearest parent raycaster is recorded as
            // the module, so readers of pointerCurrentRaycast still see one.
            if (forced != null)
            {
                hit.gameObject = forced;
                hit.module = forced.GetComponentInParent<BaseRaycaster>();
                hit.screenPosition = position;
                hit.worldPosition = forced.transform.position;
            }
            else
            {
                List<RaycastResult> results = new List<RaycastResult>();
                Raycast(data, results);
                if (results.Count > 0)
                {
                    // Index 0 is taken as the object under the pointer; with no results the hit
                    // keeps a null gameObject and the pointer leaves everything.
                    hit = results[0];
                }
            }
            data.pointerCurrentRaycast = hit;
            HoverChange(data, hit.gameObject);
            return hit.gameObject;
        }

        private static void HoverChange(PointerEventData data, GameObject newEnter)
        {
            // Moving to nothing, or from nothing, first sends exit to every hovered object and
            // clears the list; with no new target that is the whole change.
            if (newEnter == null || data.pointerEnter == null)
            {
                foreach (GameObject h in data.hovered.ToArray())
                {
                    ExecuteEvents.Execute(h, data, ExecuteEvents.pointerExitHandler);
                }
                data.hovered.Clear();
                if (newEnter == null)
                {
                    data.pointerEnter = null;
                    return;
                }
            }
            // The same target again sends nothing, so repeated moves within one object deliver
            // enter only once.
            if (data.pointerEnter == newEnter)
            {
                return;
            }
            // Exit runs from the old target up to, but not including, the shared ancestor, and
            // enter from the new target up to it. E.g. moving from A/B/C to A/D exits C then B and
            // enters D; A keeps hovering.
            Transform common = CommonRoot(data.pointerEnter, newEnter);
            if (data.pointerEnter != null)
            {
                for (Transform t = data.pointerEnter.transform; t != null && t != common; t = t.parent)
                {
                    ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
                    data.hovered.Remove(t.gameObject);
                }
            }
            data.pointerEnter = newEnter;
            for (Transform t = newEnter.transform; t != null && t != common; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
                data.hovered.Add(t.gameObject);
            }
        }

        private static Transform CommonRoot(GameObject a, GameObject b)
        {
            if (a == null || b == null)
            {
                return null;
            }
            // Walks a's ancestors from nearest outward and returns the first one that also lies on
            // b's chain, which is the nearest shared ancestor.
            for (Transform ta = a.transform; ta != null; ta = ta.parent)
            {
                for (Transform tb = b.transform; tb != null; tb = tb.parent)
                {
                    if (ta == tb)
                    {
                        return ta;
                    }
                }
            }
            return null;
        }

        private static GameObject Press(PointerEventData data, GameObject over)
        {
            // Resets the per-press fields so a previous drag or release cannot leak into this
            // press; pressPosition becomes the origin for the drag threshold.
            data.eligibleForClick = true;
            data.delta = Vector2.zero;
            data.dragging = false;
            data.useDragThreshold = true;
            data.pressPosition = data.position;
            data.pointerPressRaycast = data.pointerCurrentRaycast;

            EventSystem es = EventSystem.current;
            // Pressing anything other than the current selection's select handler clears the
            // selection first.
            if (es != null && ExecuteEvents.GetEventHandler<ISelectHandler>(over) != es.currentSelectedGameObject)
            {
                es.SetSelectedGameObject(null, data);
            }

            // Pointer down bubbles up to the first handler; if none takes it, the nearest click
            // handler still becomes the pressed object so a release can click it.
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(over, data, ExecuteEvents.pointerDownHandler);
            if (pressed == null)
            {
                pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            }
            float now = Time.unscaledTime;
            // A second press on the same object within 0.3 s of unscaled time counts up
            // clickCount; otherwise the count restarts at 1. clickTime is updated on every press.
            if (pressed != null && pressed == data.lastPress && now - data.clickTime < 0.3f)
            {
                data.clickCount++;
            }
            else
            {
                data.clickCount = 1;
            }
            data.clickTime = now;
            data.pointerPress = pressed;
            data.rawPointerPress = over;
            // The drag handler is looked up apart from the press handler, so the two can be
            // different objects, such as an item inside a scrolling list.
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
            if (data.pointerDrag != null)
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
            }
            return pressed;
        }

        private static void ProcessDrag(PointerEventData data)
        {
            if (data.pointerDrag == null)
            {
                return;
            }
            // Begin-drag waits until the pointer is at least the threshold away from
            // pressPosition; after that dragging stays true until Release.
            if (!data.dragging && ShouldStartDrag(data))
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                data.dragging = true;
            }
            if (data.dragging && data.IsPointerMoving())
            {
                // Once a drag moves an object other than the pressed one, the press gets pointer
                // up and loses its click, so dragging a list does not also click the item pressed
                // on.
                if (data.pointerPress != data.pointerDrag)
                {
                    ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                    data.eligibleForClick = false;
                    data.pointerPress = null;
                    data.rawPointerPress = null;
                }
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
            }
        }

        private static bool ShouldStartDrag(PointerEventData data)
        {
            if (!data.useDragThreshold)
            {
                return true;
            }
            EventSystem es = EventSystem.current;
            float threshold = es != null ? es.pixelDragThreshold : 10f;
            // Squared lengths avoid a square root: with threshold 10, a move of (6, 8) is exactly
            // 10 and starts the drag, while (6, 7) does not.
            return (data.pressPosition - data.position).sqrMagnitude >= threshold * threshold;
        }

        private static GameObject Release(PointerEventData data, GameObject over)
        {
            GameObject clicked = null;
            // Pointer up goes to the pressed object even when the release happens elsewhere.
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            GameObject upHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            // A click needs the same handler under the release point and a press that no drag has
            // taken away.
            if (data.pointerPress != null && data.pointerPress == upHandler && data.eligibleForClick)
            {
                data.pointerClick = data.pointerPress;
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
                clicked = data.pointerPress;
            }
            else if (data.pointerDrag != null && data.dragging)
            {
                ExecuteEvents.ExecuteHierarchy(over, data, ExecuteEvents.dropHandler);
            }
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.rawPointerPress = null;
            // End-drag comes after drop and after the press fields are cleared, so handlers of
            // end-drag see no pressed object.
            if (data.pointerDrag != null && data.dragging)
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            }
            data.dragging = false;
            data.pointerDrag = null;
            return clicked;
        }
    }
}
