// Stand-in for Unity's UnityEngine.EventSystems.EventSystem, event data and raycasters (host engine API): plain state, events fire, nothing is drawn. Own code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components: the player-loop messages are protected virtuals subclasses override.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour()
        {
        }

        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }

        protected virtual void OnRectTransformDimensionsChange()
        {
        }

        internal void InternalDimensionsChanged()
        {
            OnRectTransformDimensionsChange();
        }

        internal override void ResetClonedState()
        {
            base.ResetClonedState();
            UICloneUtility.CopyOwnState(this, typeof(UIBehaviour));
        }
    }

    /// <summary>
    /// Instantiate copies a component's fields as they are, so a clone would share its events,
    /// lists and paddings with the original. This gives the clone its own: an event gets a fresh
    /// instance without the runtime listeners (as Unity's Instantiate does), a collection or
    /// padding a copy.
    /// </summary>
    internal static class UICloneUtility
    {
        internal static void CopyOwnState(object target, Type stopAt)
        {
            for (Type t = target.GetType(); t != null && t != stopAt.BaseType; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    object copy = CopyValue(v);
                    if (!ReferenceEquals(copy, v))
                    {
                        f.SetValue(target, copy);
                    }
                }
            }
        }

        internal static object CopyValue(object v)
        {
            if (v == null || v is Object || v is string || v.GetType().IsValueType || v is Delegate)
            {
                return v;
            }
            if (v is UnityEventBase)
            {
                return Activator.CreateInstance(v.GetType(), true);
            }
            RectOffset ro = v as RectOffset;
            if (ro != null)
            {
                return new RectOffset(ro.left, ro.right, ro.top, ro.bottom);
            }
            Dropdown.OptionDataList odl = v as Dropdown.OptionDataList;
            if (odl != null)
            {
                Dropdown.OptionDataList copy = new Dropdown.OptionDataList();
                foreach (Dropdown.OptionData d in odl.options)
                {
                    copy.options.Add(d == null ? null : new Dropdown.OptionData(d.text, d.image));
                }
                return copy;
            }
            Type type = v.GetType();
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(HashSet<>)))
            {
                return Activator.CreateInstance(type, v);
            }
            return v;
        }
    }

    /// <summary>
    /// This class is empty in the stub, whereas Unity's AbstractEventData carries the used flag
    /// with Use() and Reset().
    /// </summary>
    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
        /// <summary>
        /// No member here reads this field. Unity's BaseEventData reads and sets the selected
        /// object through it as selectedObject, and it also exposes currentInputModule.
        /// </summary>
        private readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }
    }

    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// This stub has only Left, whereas Unity's InputButton also has Right and Middle.
        /// </summary>
        public enum InputButton
        {
            Left = 0
        }

        private GameObject m_PointerPress;

        public List<GameObject> hovered = new List<GameObject>();

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            eligibleForClick = false;
            pointerId = -1;
            position = Vector2.zero;
            delta = Vector2.zero;
            pressPosition = Vector2.zero;
            clickTime = 0f;
            clickCount = 0;
            useDragThreshold = true;
            dragging = false;
            button = InputButton.Left;
        }

        public GameObject pointerEnter { get; set; }

        public GameObject lastPress { get; private set; }

        public GameObject rawPointerPress { get; set; }

        public GameObject pointerDrag { get; set; }

        public GameObject pointerClick { get; set; }

        public RaycastResult pointerCurrentRaycast { get; set; }

        public RaycastResult pointerPressRaycast { get; set; }

        public bool eligibleForClick { get; set; }

        public int pointerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public Vector2 pressPosition { get; set; }

        public float clickTime { get; set; }

        public int clickCount { get; set; }

        public bool useDragThreshold { get; set; }

        public bool dragging { get; set; }

        public InputButton button { get; set; }

        public float pressure { get; set; }

        public Camera pressEventCamera
        {
            get { return pointerPressRaycast.module == null ? null : pointerPressRaycast.module.eventCamera; }
        }

        public GameObject pointerPress
        {
            get { return m_PointerPress; }
            set
            {
                if (m_PointerPress == value)
                {
                    return;
                }
                lastPress = m_PointerPress;
                m_PointerPress = value;
            }
        }

        public bool IsPointerMoving()
        {
            return delta.sqrMagnitude > 0f;
        }
    }

    public struct RaycastResult
    {
        private GameObject m_GameObject;

        public BaseRaycaster module;
        public float distance;
        public int depth;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector2 screenPosition;

        public GameObject gameObject
        {
            get { return m_GameObject; }
            set { m_GameObject = value; }
        }
    }

    /// <summary>Finds what is under a screen point; enabled raycasters register themselves.</summary>
    public abstract class BaseRaycaster : UIBehaviour
    {
        internal static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        public abstract Camera eventCamera { get; }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_Raycasters.Contains(this))
            {
                s_Raycasters.Add(this);
            }
        }

        protected override void OnDisable()
        {
            s_Raycasters.Remove(this);
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            s_Raycasters.Remove(this);
            base.OnDestroy();
        }
    }

    /// <summary>
    /// The event system of the stand-in. There is no real input: the host or a test finds the
    /// pointer's target with RaycastAll and sends it the events through ExecuteEvents.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();

        private GameObject m_CurrentSelected;

        [SerializeField] private int m_DragThreshold = 10;

        public static EventSystem current
        {
            get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
            set
            {
                int i = s_Systems.IndexOf(value);
                if (i > 0)
                {
                    s_Systems.RemoveAt(i);
                    s_Systems.Insert(0, value);
                }
            }
        }

        public int pixelDragThreshold
        {
            get { return m_DragThreshold; }
            set { m_DragThreshold = value; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        // The one selected object: the one left is told first, then the new one.
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            GameObject left = m_CurrentSelected;
            if (selected == left)
            {
                return;
            }
            // Unity sets the current selection only after the deselect call, so OnDeselect there
            // still sees the old object, while here it already sees the new one. Unity also
            // refuses a selection made while another is in progress, and this stub does not.
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(left, pointer, ExecuteEvents.deselectHandler);
            ExecuteEvents.Execute(selected, pointer, ExecuteEvents.selectHandler);
        }

        /// <summary>
        /// Unity sorts hits first by each raycaster's camera depth and priorities and by sorting
        /// layer. This stub sorts on sorting order, depth and distance alone.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            RaycastAllModules(eventData, raycastResults);
        }

        /// <summary>Collects hits from all enabled raycasters, the topmost first.</summary>
        internal static void RaycastAllModules(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (BaseRaycaster module in BaseRaycaster.s_Raycasters.ToArray())
            {
                if (module == null || !module.IsActive())
                {
                    continue;
                }
                module.Raycast(eventData, raycastResults);
            }
            // The topmost first: the higher sorting order, then the graphic drawn later, then the nearer.
            raycastResults.Sort((a, b) => a.sortingOrder != b.sortingOrder ? b.sortingOrder.CompareTo(a.sortingOrder)
                : a.depth != b.depth ? b.depth.CompareTo(a.depth) : a.distance.CompareTo(b.distance));
        }

        // The topmost UI object at a screen point, or null.
        internal static GameObject Pick(Vector2 screenPos)
        {
            PointerEventData data = new PointerEventData(current);
            data.position = screenPos;
            List<RaycastResult> results = new List<RaycastResult>();
            RaycastAllModules(data, results);
            return results.Count > 0 ? results[0].gameObject : null;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_Systems.Contains(this))
            {
                s_Systems.Add(this);
            }
        }

        protected override void OnDisable()
        {
            s_Systems.Remove(this);
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            s_Systems.Remove(this);
            base.OnDestroy();
        }

        /// <summary>
        /// Unity's EventSystem.Update ticks its input modules and lets the current one process
        /// input. This stub has no input modules and only calls Canvas.UpdateRootCanvases on the
        /// current system.
        /// </summary>
        protected virtual void Update()
        {
            if (current != this)
            {
                return;
            }
            Canvas.UpdateRootCanvases();
        }
    }
}
