// Stand-in for Unity's UnityEngine.UI.ScrollRect (host engine API): plain state, events fire, nothing is drawn. Own code.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Moves its content rect inside the viewport. A drag moves content.anchoredPosition with the
    /// pointer (kept inside the viewport when Clamped, stretched when Elastic) and sets velocity
    /// from the last step; in LateUpdate the velocity decays by decelerationRate (inertia) and an
    /// elastic overshoot springs back. Every move of the content fires onValueChanged with the
    /// normalized position.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        public enum MovementType
        {
            Unrestricted = 0,
            Elastic = 1,
            Clamped = 2
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private float m_Elasticity = 0.1f;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        private Vector2 m_Velocity;
        private bool m_Dragging;
        private Vector2 m_PointerStartLocalCursor;
        private Vector2 m_ContentStartPosition;
        private Vector2 m_ViewMin;
        private Vector2 m_ViewMax;
        private Vector2 m_ContentMin;
        private Vector2 m_ContentMax;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public float decelerationRate
        {
            get { return m_DecelerationRate; }
            set { m_DecelerationRate = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        protected RectTransform viewRect
        {
            get { return m_Viewport != null ? m_Viewport : transform as RectTransform; }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalizedPosition(0); }
            set { SetNormalizedPosition(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set { SetNormalizedPosition(value, 1); }
        }

        public virtual void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        public override bool IsActive()
        {
            return base.IsActive() && m_Content != null;
        }

        protected override void OnDisable()
        {
            m_Dragging = false;
            m_Velocity = Vector2.zero;
            base.OnDisable();
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            m_Velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive())
            {
                return;
            }
            UpdateBounds();
            m_PointerStartLocalCursor = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStartLocalCursor);
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            m_Dragging = false;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive())
            {
                return;
            }
            Vector2 cursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out cursor))
            {
                return;
            }
            UpdateBounds();
            Vector2 before = m_Content.anchoredPosition;
            Vector2 position = m_ContentStartPosition + (cursor - m_PointerStartLocalCursor);
            Vector2 offset = CalculateOffset(position - before);
            position += offset;
            if (m_MovementType == MovementType.Elastic)
            {
                if (offset.x != 0f)
                {
                    position.x -= RubberDelta(offset.x, m_ViewMax.x - m_ViewMin.x);
                }
                if (offset.y != 0f)
                {
                    position.y -= RubberDelta(offset.y, m_ViewMax.y - m_ViewMin.y);
                }
            }
            SetContentAnchoredPosition(position);
            // When unscaledDeltaTime is zero, the step is divided by EngineLoop.FrameTime instead.
            // Unity's ScrollRect takes no velocity in OnDrag. While dragging with inertia, it
            // measures the move in LateUpdate and blends the velocity toward it by ten times the
            // frame time. Here, one uneven step sets the whole fling speed.
            float dt = Time.unscaledDeltaTime > 0f ? Time.unscaledDeltaTime : EngineLoop.FrameTime;
            Vector2 moved = m_Content.anchoredPosition - before;
            m_Velocity = new Vector2(m_Horizontal ? moved.x / dt : 0f, m_Vertical ? moved.y / dt : 0f);
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            Vector2 current = m_Content.anchoredPosition;
            if (!m_Horizontal)
            {
                position.x = current.x;
            }
            if (!m_Vertical)
            {
                position.y = current.y;
            }
            if (position != current)
            {
                m_Content.anchoredPosition = position;
                UpdateBounds();
                // onValueChanged fires at once for every change of the content position, so it can
                // fire several times in one frame. Unity's ScrollRect fires it from LateUpdate, at
                // most once a frame, when the bounds or the position changed since the last frame.
                m_OnValueChanged.Invoke(normalizedPosition);
            }
        }

        protected virtual void LateUpdate()
        {
            if (m_Content == null)
            {
                return;
            }
            UpdateBounds();
            float dt = Time.unscaledDeltaTime;
            Vector2 offset = CalculateOffset(Vector2.zero);
            if (m_Dragging || dt <= 0f || (offset == Vector2.zero && m_Velocity == Vector2.zero))
            {
                return;
            }
            Vector2 position = m_Content.anchoredPosition;
            for (int axis = 0; axis < 2; axis++)
            {
                bool enabledAxis = axis == 0 ? m_Horizontal : m_Vertical;
                if (!enabledAxis)
                {
                    m_Velocity[axis] = 0f;
                    continue;
                }
                if (m_MovementType == MovementType.Elastic && offset[axis] != 0f)
                {
                    float speed = m_Velocity[axis];
                    float smooth = m_Elasticity;
                    position[axis] = Mathf.SmoothDamp(position[axis], position[axis] + offset[axis], ref speed, smooth, float.PositiveInfinity, dt);
                    if (Mathf.Abs(speed) < 1f)
                    {
                        speed = 0f;
                    }
                    m_Velocity[axis] = speed;
                }
                else if (m_Inertia)
                {
                    m_Velocity[axis] *= Mathf.Pow(m_DecelerationRate, dt);
                    if (Mathf.Abs(m_Velocity[axis]) < 1f)
                    {
                        m_Velocity[axis] = 0f;
                    }
                    position[axis] += m_Velocity[axis] * dt;
                }
                else
                {
                    m_Velocity[axis] = 0f;
                }
            }
            if (m_MovementType == MovementType.Clamped)
            {
                position += CalculateOffset(position - m_Content.anchoredPosition);
            }
            SetContentAnchoredPosition(position);
        }

        private static float RubberDelta(float overStretching, float viewSize)
        {
            if (viewSize <= 0f)
            {
                // With a view of zero or negative size, the whole overstretch comes back, which
                // cancels the elastic offset in OnDrag. Unity's formula divides by the view size,
                // and for a zero size it gives zero.
                return overStretching;
            }
            return (1f - 1f / (Mathf.Abs(overStretching) * 0.55f / viewSize + 1f)) * viewSize * Mathf.Sign(overStretching);
        }

        /// <summary>The content's and the viewport's rects in the viewport's space; content smaller than the view is padded around its pivot.</summary>
        protected void UpdateBounds()
        {
            RectTransform view = viewRect;
            if (view == null)
            {
                return;
            }
            Rect vr = view.rect;
            m_ViewMin = vr.min;
            m_ViewMax = vr.max;
            if (m_Content == null)
            {
                m_ContentMin = m_ViewMin;
                m_ContentMax = m_ViewMax;
                return;
            }
            Vector3[] corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 max = new Vector2(float.MinValue, float.MinValue);
            for (int i = 0; i < 4; i++)
            {
                Vector3 p = view.InverseTransformPoint(corners[i]);
                min = Vector2.Min(min, p);
                max = Vector2.Max(max, p);
            }
            Vector2 pivot = m_Content.pivot;
            for (int axis = 0; axis < 2; axis++)
            {
                float contentSize = max[axis] - min[axis];
                float viewSize = m_ViewMax[axis] - m_ViewMin[axis];
                if (contentSize < viewSize)
                {
                    float diff = viewSize - contentSize;
                    min[axis] -= diff * pivot[axis];
                    max[axis] += diff * (1f - pivot[axis]);
                }
            }
            m_ContentMin = min;
            m_ContentMax = max;
        }

        /// <summary>How far the content would have to move back to stay inside the view after moving by delta.</summary>
        private Vector2 CalculateOffset(Vector2 delta)
        {
            Vector2 offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted)
            {
                return offset;
            }
            Vector2 min = m_ContentMin;
            Vector2 max = m_ContentMax;
            if (m_Horizontal)
            {
                min.x += delta.x;
                max.x += delta.x;
                if (min.x > m_ViewMin.x)
                {
                    offset.x = m_ViewMin.x - min.x;
                }
                else if (max.x < m_ViewMax.x)
                {
                    offset.x = m_ViewMax.x - max.x;
                }
            }
            if (m_Vertical)
            {
                min.y += delta.y;
                max.y += delta.y;
                if (max.y < m_ViewMax.y)
                {
                    offset.y = m_ViewMax.y - max.y;
                }
                else if (min.y > m_ViewMin.y)
                {
                    offset.y = m_ViewMin.y - min.y;
                }
            }
            return offset;
        }

        private float GetNormalizedPosition(int axis)
        {
            UpdateBounds();
            float contentSize = m_ContentMax[axis] - m_ContentMin[axis];
            float viewSize = m_ViewMax[axis] - m_ViewMin[axis];
            if (contentSize <= viewSize || Mathf.Approximately(contentSize, viewSize))
            {
                return m_ViewMin[axis] > m_ContentMin[axis] ? 1f : 0f;
            }
            return (m_ViewMin[axis] - m_ContentMin[axis]) / (contentSize - viewSize);
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null)
            {
                return;
            }
            UpdateBounds();
            float hidden = (m_ContentMax[axis] - m_ContentMin[axis]) - (m_ViewMax[axis] - m_ViewMin[axis]);
            float contentMinWanted = m_ViewMin[axis] - value * hidden;
            Vector3 lp = m_Content.localPosition;
            float newLocal = lp[axis] + contentMinWanted - m_ContentMin[axis];
            if (Mathf.Abs(lp[axis] - newLocal) > 0.01f)
            {
                lp[axis] = newLocal;
                m_Content.localPosition = lp;
                m_Velocity[axis] = 0f;
                UpdateBounds();
                // This fires right away, as in SetContentAnchoredPosition. Unity's
                // SetNormalizedPosition invokes nothing itself and leaves the event to LateUpdate.
                m_OnValueChanged.Invoke(normalizedPosition);
            }
        }
    }
}
