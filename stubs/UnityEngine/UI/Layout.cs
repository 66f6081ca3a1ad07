// Stand-in for Unity's UnityEngine.UI layout groups, LayoutElement, ContentSizeFitter and LayoutRebuilder (host engine API): plain state, events fire, nothing is drawn. Own code.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();

        void CalculateLayoutInputVertical();

        float minWidth { get; }

        float preferredWidth { get; }

        float flexibleWidth { get; }

        float minHeight { get; }

        float preferredHeight { get; }

        float flexibleHeight { get; }

        int layoutPriority { get; }
    }

    public interface ILayoutController
    {
        void SetLayoutHorizontal();

        void SetLayoutVertical();
    }

    public interface ILayoutGroup : ILayoutController
    {
    }

    public interface ILayoutSelfController : ILayoutController
    {
    }

    public interface ILayoutIgnorer
    {
        bool ignoreLayout { get; }
    }

    /// <summary>
    /// Runs layout passes: sizes are gathered bottom-up (CalculateLayoutInput*) and applied
    /// top-down (SetLayout*, self-fitting controllers first), horizontal before vertical.
    /// MarkLayoutForRebuild queues the layout root, which is rebuilt by Canvas.ForceUpdateCanvases
    /// and in the layout components' LateUpdate; every layout root is also rebuilt each frame.
    /// </summary>
    public class LayoutRebuilder
    {
        private static readonly List<RectTransform> s_Pending = new List<RectTransform>();
        private static readonly HashSet<RectTransform> s_DoneThisFrame = new HashSet<RectTransform>();
        private static int s_Frame = -1;

        private LayoutRebuilder()
        {
        }

        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null)
            {
                return;
            }
            Calculate(layoutRoot, e => e.CalculateLayoutInputHorizontal());
            Control(layoutRoot, c => c.SetLayoutHorizontal());
            Calculate(layoutRoot, e => e.CalculateLayoutInputVertical());
            Control(layoutRoot, c => c.SetLayoutVertical());
        }

        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null || rect.gameObject == null)
            {
                return;
            }
            RectTransform root = rect;
            for (RectTransform p = rect.parent as RectTransform; p != null; p = p.parent as RectTransform)
            {
                if (!HasEnabled<ILayoutGroup>(p))
                {
                    break;
                }
                root = p;
            }
            if (root == rect && !HasEnabled<ILayoutController>(rect))
            {
                return;
            }
            if (!s_Pending.Contains(root))
            {
                s_Pending.Add(root);
            }
        }

        internal static void RebuildPending()
        {
            RectTransform[] pending = s_Pending.ToArray();
            s_Pending.Clear();
            foreach (RectTransform rt in pending)
            {
                if (rt != null && rt.gameObject.activeInHierarchy)
                {
                    ForceRebuildLayoutImmediate(rt);
                }
            }
        }

        /// <summary>Called from a layout component's LateUpdate: rebuilds its layout root once per frame.</summary>
        internal static void FrameUpdate(Component c)
        {
            if (s_Frame != Time.frameCount)
            {
                s_Frame = Time.frameCount;
                s_DoneThisFrame.Clear();
            }
            RebuildPending();
            RectTransform rt = c.transform as RectTransform;
            if (rt == null)
            {
                return;
            }
            RectTransform p = rt.parent as RectTransform;
            if (p != null && HasEnabled<ILayoutGroup>(p))
            {
                return;
            }
            if (s_DoneThisFrame.Add(rt))
            {
                ForceRebuildLayoutImmediate(rt);
            }
        }

        private static bool Usable(Component c)
        {
            Behaviour b = c as Behaviour;
            return !c.m_Destroyed && (b == null || b.isActiveAndEnabled);
        }

        private static bool HasEnabled<T>(Transform t)
        {
            foreach (Component c in t.gameObject.m_Components)
            {
                if (c is T && Usable(c))
                {
                    return true;
                }
            }
            return false;
        }

        private static List<T> Enabled<T>(Transform t)
        {
            List<T> list = new List<T>();
            foreach (Component c in t.gameObject.m_Components.ToArray())
            {
                if (c is T && Usable(c))
                {
                    list.Add((T)(object)c);
                }
            }
            return list;
        }

        private static void Calculate(RectTransform rect, Action<ILayoutElement> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy)
            {
                return;
            }
            for (int i = 0; i < rect.childCount; i++)
            {
                Calculate(rect.GetChild(i) as RectTransform, action);
            }
            foreach (ILayoutElement e in Enabled<ILayoutElement>(rect))
            {
                action(e);
            }
        }

        private static void Control(RectTransform rect, Action<ILayoutController> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy)
            {
                return;
            }
            List<ILayoutController> controllers = Enabled<ILayoutController>(rect);
            foreach (ILayoutController c in controllers)
            {
                if (c is ILayoutSelfController)
                {
                    action(c);
                }
            }
            foreach (ILayoutController c in controllers)
            {
                if (!(c is ILayoutSelfController))
                {
                    action(c);
                }
            }
            for (int i = 0; i < rect.childCount; i++)
            {
                Control(rect.GetChild(i) as RectTransform, action);
            }
        }
    }

    /// <summary>Reads the min/preferred/flexible sizes from the ILayoutElement components of a rect (highest layoutPriority wins).</summary>
    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis)
        {
            return axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect);
        }

        public static float GetPreferredSize(RectTransform rect, int axis)
        {
            return axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect);
        }

        public static float GetFlexibleSize(RectTransform rect, int axis)
        {
            return axis == 0 ? GetFlexibleWidth(rect) : GetFlexibleHeight(rect);
        }

        public static float GetMinWidth(RectTransform rect)
        {
            return GetLayoutProperty(rect, e => e.minWidth, 0f);
        }

        public static float GetPreferredWidth(RectTransform rect)
        {
            return Mathf.Max(GetLayoutProperty(rect, e => e.minWidth, 0f), GetLayoutProperty(rect, e => e.preferredWidth, 0f));
        }

        public static float GetFlexibleWidth(RectTransform rect)
        {
            return GetLayoutProperty(rect, e => e.flexibleWidth, 0f);
        }

        public static float GetMinHeight(RectTransform rect)
        {
            return GetLayoutProperty(rect, e => e.minHeight, 0f);
        }

        public static float GetPreferredHeight(RectTransform rect)
        {
            return Mathf.Max(GetLayoutProperty(rect, e => e.minHeight, 0f), GetLayoutProperty(rect, e => e.preferredHeight, 0f));
        }

        public static float GetFlexibleHeight(RectTransform rect)
        {
            return GetLayoutProperty(rect, e => e.flexibleHeight, 0f);
        }

        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
        {
            ILayoutElement source;
            return GetLayoutProperty(rect, property, defaultValue, out source);
        }

        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue, out ILayoutElement source)
        {
            source = null;
            if (rect == null)
            {
                return 0f;
            }
            float result = defaultValue;
            int best = int.MinValue;
            foreach (Component c in rect.gameObject.m_Components.ToArray())
            {
                ILayoutElement e = c as ILayoutElement;
                if (e == null || c.m_Destroyed)
                {
                    continue;
                }
                Behaviour b = c as Behaviour;
                if (b != null && !b.isActiveAndEnabled)
                {
                    continue;
                }
                int priority = e.layoutPriority;
                if (priority < best)
                {
                    continue;
                }
                float v = property(e);
                if (v < 0f)
                {
                    continue;
                }
                if (priority > best)
                {
                    result = v;
                    best = priority;
                    source = e;
                }
                else if (v > result)
                {
                    result = v;
                    source = e;
                }
            }
            return result;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

        private readonly List<RectTransform> m_RectChildren = new List<RectTransform>();
        private Vector2 m_TotalMinSize = Vector2.zero;
        private Vector2 m_TotalPreferredSize = Vector2.zero;
        private Vector2 m_TotalFlexibleSize = Vector2.zero;

        protected LayoutGroup()
        {
            if (m_Padding == null)
            {
                m_Padding = new RectOffset();
            }
        }

        public RectOffset padding
        {
            get { return m_Padding; }
            set
            {
                m_Padding = value ?? new RectOffset();
                SetDirty();
            }
        }

        public TextAnchor childAlignment
        {
            get { return m_ChildAlignment; }
            set
            {
                m_ChildAlignment = value;
                SetDirty();
            }
        }

        protected RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        protected List<RectTransform> rectChildren
        {
            get { return m_RectChildren; }
        }

        /// <summary>Collects the active child rects that do not ignore layout.</summary>
        public virtual void CalculateLayoutInputHorizontal()
        {
            m_RectChildren.Clear();
            Transform t = transform;
            for (int i = 0; i < t.childCount; i++)
            {
                RectTransform rt = t.GetChild(i) as RectTransform;
                if (rt == null || !rt.gameObject.activeInHierarchy)
                {
                    continue;
                }
                bool ignore = false;
                foreach (Component c in rt.gameObject.m_Components)
                {
                    ILayoutIgnorer ig = c as ILayoutIgnorer;
                    Behaviour b = c as Behaviour;
                    if (ig != null && (b == null || b.isActiveAndEnabled) && ig.ignoreLayout)
                    {
                        ignore = true;
                        break;
                    }
                }
                if (!ignore)
                {
                    m_RectChildren.Add(rt);
                }
            }
        }

        public abstract void CalculateLayoutInputVertical();

        public virtual float minWidth
        {
            get { return GetTotalMinSize(0); }
        }

        public virtual float preferredWidth
        {
            get { return GetTotalPreferredSize(0); }
        }

        public virtual float flexibleWidth
        {
            get { return GetTotalFlexibleSize(0); }
        }

        public virtual float minHeight
        {
            get { return GetTotalMinSize(1); }
        }

        public virtual float preferredHeight
        {
            get { return GetTotalPreferredSize(1); }
        }

        public virtual float flexibleHeight
        {
            get { return GetTotalFlexibleSize(1); }
        }

        public virtual int layoutPriority
        {
            get { return 0; }
        }

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();

        protected float GetTotalMinSize(int axis)
        {
            return m_TotalMinSize[axis];
        }

        protected float GetTotalPreferredSize(int axis)
        {
            return m_TotalPreferredSize[axis];
        }

        protected float GetTotalFlexibleSize(int axis)
        {
            return m_TotalFlexibleSize[axis];
        }

        /// <summary>Where a block of the given size starts on an axis, after padding, by childAlignment.</summary>
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? m_Padding.horizontal : m_Padding.vertical);
            float available = rectTransform.rect.size[axis];
            float surplus = available - required;
            float start = axis == 0 ? m_Padding.left : m_Padding.top;
            return start + surplus * GetAlignmentOnAxis(axis);
        }

        /// <summary>0 for left/upper, 0.5 for centre, 1 for right/lower.</summary>
        protected float GetAlignmentOnAxis(int axis)
        {
            int a = (int)m_ChildAlignment;
            return axis == 0 ? (a % 3) * 0.5f : (a / 3) * 0.5f;
        }

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            m_TotalMinSize[axis] = totalMin;
            m_TotalPreferredSize[axis] = totalPreferred;
            m_TotalFlexibleSize[axis] = totalFlexible;
        }

        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos)
        {
            SetChildAlongAxisWithScale(rect, axis, pos, 1f);
        }

        protected void SetChildAlongAxisWithScale(RectTransform rect, int axis, float pos, float scaleFactor)
        {
            if (rect == null)
            {
                return;
            }
            Place(rect, axis, pos, rect.sizeDelta[axis], scaleFactor);
        }

        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            SetChildAlongAxisWithScale(rect, axis, pos, size, 1f);
        }

        protected void SetChildAlongAxisWithScale(RectTransform rect, int axis, float pos, float size, float scaleFactor)
        {
            if (rect == null)
            {
                return;
            }
            Place(rect, axis, pos, size, scaleFactor);
        }

        /// <summary>Anchors the child to the top-left corner and puts it pos from the left/top edge, size long on the axis.</summary>
        private static void Place(RectTransform rect, int axis, float pos, float size, float scaleFactor)
        {
            Vector2 amin = rect.anchorMin;
            Vector2 amax = rect.anchorMax;
            amin[axis] = axis == 0 ? 0f : 1f;
            amax[axis] = amin[axis];
            Vector2 sd = rect.sizeDelta;
            sd[axis] = size;
            Vector2 ap = rect.anchoredPosition;
            Vector2 piv = rect.pivot;
            ap[axis] = axis == 0 ? pos + size * piv[axis] * scaleFactor : -pos - size * (1f - piv[axis]) * scaleFactor;
            rect.SetAll(amin, amax, sd, piv, ap);
        }

        protected void SetDirty()
        {
            if (!IsActive())
            {
                return;
            }
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }

        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(currentValue, newValue))
            {
                return;
            }
            currentValue = newValue;
            SetDirty();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        protected override void OnDisable()
        {
            if (rectTransform != null)
            {
                LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            }
            base.OnDisable();
        }

        protected override void OnDidApplyAnimationProperties()
        {
            SetDirty();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            SetDirty();
        }

        protected virtual void OnTransformChildrenChanged()
        {
            SetDirty();
        }

        protected virtual void LateUpdate()
        {
            LayoutRebuilder.FrameUpdate(this);
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;
        [SerializeField] protected bool m_ChildForceExpandWidth = true;
        [SerializeField] protected bool m_ChildForceExpandHeight = true;
        [SerializeField] protected bool m_ChildControlWidth = true;
        [SerializeField] protected bool m_ChildControlHeight = true;
        [SerializeField] protected bool m_ChildScaleWidth;
        [SerializeField] protected bool m_ChildScaleHeight;
        [SerializeField] protected bool m_ReverseArrangement;

        public float spacing
        {
            get { return m_Spacing; }
            set { SetProperty(ref m_Spacing, value); }
        }

        public bool childForceExpandWidth
        {
            get { return m_ChildForceExpandWidth; }
            set { SetProperty(ref m_ChildForceExpandWidth, value); }
        }

        public bool childForceExpandHeight
        {
            get { return m_ChildForceExpandHeight; }
            set { SetProperty(ref m_ChildForceExpandHeight, value); }
        }

        public bool childControlWidth
        {
            get { return m_ChildControlWidth; }
            set { SetProperty(ref m_ChildControlWidth, value); }
        }

        public bool childControlHeight
        {
            get { return m_ChildControlHeight; }
            set { SetProperty(ref m_ChildControlHeight, value); }
        }

        public bool childScaleWidth
        {
            get { return m_ChildScaleWidth; }
            set { SetProperty(ref m_ChildScaleWidth, value); }
        }

        public bool childScaleHeight
        {
            get { return m_ChildScaleHeight; }
            set { SetProperty(ref m_ChildScaleHeight, value); }
        }

        public bool reverseArrangement
        {
            get { return m_ReverseArrangement; }
            set { SetProperty(ref m_ReverseArrangement, value); }
        }

        private void ChildSizes(RectTransform child, int axis, bool control, bool forceExpand, out float min, out float preferred, out float flexible)
        {
            if (!control)
            {
                min = child.sizeDelta[axis];
                preferred = min;
                flexible = 0f;
            }
            else
            {
                min = LayoutUtility.GetMinSize(child, axis);
                preferred = LayoutUtility.GetPreferredSize(child, axis);
                flexible = LayoutUtility.GetFlexibleSize(child, axis);
            }
            if (forceExpand)
            {
                flexible = Mathf.Max(flexible, 1f);
            }
        }

        private float ChildScale(RectTransform child, int axis)
        {
            bool useScale = axis == 0 ? m_ChildScaleWidth : m_ChildScaleHeight;
            return useScale ? child.localScale[axis] : 1f;
        }

        /// <summary>Sums (along the layout direction) or maxes (across it) the children's sizes.</summary>
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float pad = axis == 0 ? m_Padding.horizontal : m_Padding.vertical;
            bool control = axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
            bool expand = axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight;
            float totalMin = pad;
            float totalPreferred = pad;
            float totalFlexible = 0f;
            bool across = isVertical ^ (axis == 1);
            List<RectTransform> children = rectChildren;
            for (int i = 0; i < children.Count; i++)
            {
                RectTransform child = children[i];
                float min, preferred, flexible;
                ChildSizes(child, axis, control, expand, out min, out preferred, out flexible);
                float scale = ChildScale(child, axis);
                if (across)
                {
                    totalMin = Mathf.Max(min * scale + pad, totalMin);
                    totalPreferred = Mathf.Max(preferred * scale + pad, totalPreferred);
                    totalFlexible = Mathf.Max(flexible, totalFlexible);
                }
                else
                {
                    totalMin += min * scale + m_Spacing;
                    totalPreferred += preferred * scale + m_Spacing;
                    totalFlexible += flexible;
                }
            }
            if (!across && children.Count > 0)
            {
                totalMin -= m_Spacing;
                totalPreferred -= m_Spacing;
            }
            totalPreferred = Mathf.Max(totalMin, totalPreferred);
            SetLayoutInputForAxis(totalMin, totalPreferred, totalFlexible, axis);
        }

        /// <summary>Places and (when controlled) sizes the children on one axis.</summary>
        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float size = rectTransform.rect.size[axis];
            bool control = axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
            bool expand = axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight;
            float alignment = GetAlignmentOnAxis(axis);
            bool across = isVertical ^ (axis == 1);
            List<RectTransform> children = rectChildren;
            int count = children.Count;
            if (across)
            {
                float inner = size - (axis == 0 ? m_Padding.horizontal : m_Padding.vertical);
                for (int i = 0; i < count; i++)
                {
                    RectTransform child = children[i];
                    float min, preferred, flexible;
                    ChildSizes(child, axis, control, expand, out min, out preferred, out flexible);
                    float scale = ChildScale(child, axis);
                    float space = Mathf.Clamp(inner, min, flexible > 0f ? size : preferred);
                    float start = GetStartOffset(axis, space * scale);
                    if (control)
                    {
                        SetChildAlongAxisWithScale(child, axis, start, space, scale);
                    }
                    else
                    {
                        float offsetInCell = (space - child.sizeDelta[axis]) * alignment;
                        SetChildAlongAxisWithScale(child, axis, start + offsetInCell, scale);
                    }
                }
                return;
            }

            float pos = axis == 0 ? m_Padding.left : m_Padding.top;
            float flexibleMultiplier = 0f;
            float surplus = size - GetTotalPreferredSize(axis);
            if (surplus > 0f)
            {
                if (GetTotalFlexibleSize(axis) == 0f)
                {
                    pos = GetStartOffset(axis, GetTotalPreferredSize(axis) - (axis == 0 ? m_Padding.horizontal : m_Padding.vertical));
                }
                else
                {
                    flexibleMultiplier = surplus / GetTotalFlexibleSize(axis);
                }
            }
            float minMaxLerp = 0f;
            if (GetTotalMinSize(axis) != GetTotalPreferredSize(axis))
            {
                minMaxLerp = Mathf.Clamp01((size - GetTotalMinSize(axis)) / (GetTotalPreferredSize(axis) - GetTotalMinSize(axis)));
            }
            for (int n = 0; n < count; n++)
            {
                RectTransform child = children[m_ReverseArrangement ? count - 1 - n : n];
                float min, preferred, flexible;
                ChildSizes(child, axis, control, expand, out min, out preferred, out flexible);
                float scale = ChildScale(child, axis);
                float childSize = Mathf.Lerp(min, preferred, minMaxLerp) + flexible * flexibleMultiplier;
                if (control)
                {
                    SetChildAlongAxisWithScale(child, axis, pos, childSize, scale);
                }
                else
                {
                    float offsetInCell = (childSize - child.sizeDelta[axis]) * alignment;
                    SetChildAlongAxisWithScale(child, axis, pos + offsetInCell, scale);
                }
                pos += childSize * scale + m_Spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public HorizontalLayoutGroup()
        {
        }

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            CalcAlongAxis(0, false);
        }

        public override void CalculateLayoutInputVertical()
        {
            CalcAlongAxis(1, false);
        }

        public override void SetLayoutHorizontal()
        {
            SetChildrenAlongAxis(0, false);
        }

        public override void SetLayoutVertical()
        {
            SetChildrenAlongAxis(1, false);
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public VerticalLayoutGroup()
        {
        }

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            CalcAlongAxis(0, true);
        }

        public override void CalculateLayoutInputVertical()
        {
            CalcAlongAxis(1, true);
        }

        public override void SetLayoutHorizontal()
        {
            SetChildrenAlongAxis(0, true);
        }

        public override void SetLayoutVertical()
        {
            SetChildrenAlongAxis(1, true);
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner
        {
            UpperLeft = 0,
            UpperRight = 1,
            LowerLeft = 2,
            LowerRight = 3
        }

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        [SerializeField] protected Corner m_StartCorner = Corner.UpperLeft;
        [SerializeField] protected Axis m_StartAxis = Axis.Horizontal;
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;
        [SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
        [SerializeField] protected int m_ConstraintCount = 2;

        public GridLayoutGroup()
        {
        }

        public Corner startCorner
        {
            get { return m_StartCorner; }
            set { SetProperty(ref m_StartCorner, value); }
        }

        public Axis startAxis
        {
            get { return m_StartAxis; }
            set { SetProperty(ref m_StartAxis, value); }
        }

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { SetProperty(ref m_CellSize, value); }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { SetProperty(ref m_Spacing, value); }
        }

        public Constraint constraint
        {
            get { return m_Constraint; }
            set { SetProperty(ref m_Constraint, value); }
        }

        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { SetProperty(ref m_ConstraintCount, Mathf.Max(1, value)); }
        }

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            int n = rectChildren.Count;
            int minColumns;
            int preferredColumns;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                minColumns = preferredColumns = m_ConstraintCount;
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                minColumns = preferredColumns = Mathf.CeilToInt(n / (float)m_ConstraintCount - 0.001f);
            }
            else
            {
                minColumns = 1;
                preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(n));
            }
            SetLayoutInputForAxis(
                m_Padding.horizontal + (m_CellSize.x + m_Spacing.x) * minColumns - m_Spacing.x,
                m_Padding.horizontal + (m_CellSize.x + m_Spacing.x) * preferredColumns - m_Spacing.x,
                -1f, 0);
        }

        public override void CalculateLayoutInputVertical()
        {
            int n = rectChildren.Count;
            int minRows;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                minRows = Mathf.CeilToInt(n / (float)m_ConstraintCount - 0.001f);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                minRows = m_ConstraintCount;
            }
            else
            {
                float width = rectTransform.rect.width;
                int columns = Mathf.Max(1, Mathf.FloorToInt((width - m_Padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
                minRows = Mathf.CeilToInt(n / (float)columns);
            }
            float space = m_Padding.vertical + (m_CellSize.y + m_Spacing.y) * minRows - m_Spacing.y;
            SetLayoutInputForAxis(space, space, -1f, 1);
        }

        public override void SetLayoutHorizontal()
        {
            SetCellsAlongAxis(0);
        }

        public override void SetLayoutVertical()
        {
            SetCellsAlongAxis(1);
        }

        /// <summary>The horizontal pass sizes the cells; the vertical pass places them in the grid.</summary>
        private void SetCellsAlongAxis(int axis)
        {
            List<RectTransform> children = rectChildren;
            int n = children.Count;
            if (axis == 0)
            {
                foreach (RectTransform child in children)
                {
                    Vector2 amin = child.anchorMin;
                    Vector2 amax = child.anchorMax;
                    amin.x = 0f;
                    amax.x = 0f;
                    amin.y = 1f;
                    amax.y = 1f;
                    child.SetAll(amin, amax, m_CellSize, child.pivot, child.anchoredPosition);
                }
                return;
            }
            if (n == 0)
            {
                return;
            }
            Vector2 size = rectTransform.rect.size;
            int countX;
            int countY;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                countX = m_ConstraintCount;
                countY = n > countX ? Mathf.CeilToInt(n / (float)countX - 0.001f) : 1;
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                countY = m_ConstraintCount;
                countX = n > countY ? Mathf.CeilToInt(n / (float)countY - 0.001f) : 1;
            }
            else
            {
                countX = m_CellSize.x + m_Spacing.x <= 0f ? int.MaxValue
                    : Mathf.Max(1, Mathf.FloorToInt((size.x - m_Padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
                countY = m_CellSize.y + m_Spacing.y <= 0f ? int.MaxValue
                    : Mathf.Max(1, Mathf.FloorToInt((size.y - m_Padding.vertical + m_Spacing.y + 0.001f) / (m_CellSize.y + m_Spacing.y)));
            }
            int cornerX = (int)m_StartCorner % 2;
            int cornerY = (int)m_StartCorner / 2;
            int perMainAxis;
            int actualX;
            int actualY;
            if (m_StartAxis == Axis.Horizontal)
            {
                perMainAxis = countX;
                actualX = Mathf.Clamp(countX, 1, n);
                actualY = Mathf.Clamp(countY, 1, Mathf.CeilToInt(n / (float)perMainAxis));
            }
            else
            {
                perMainAxis = countY;
                actualY = Mathf.Clamp(countY, 1, n);
                actualX = Mathf.Clamp(countX, 1, Mathf.CeilToInt(n / (float)perMainAxis));
            }
            Vector2 required = new Vector2(
                actualX * m_CellSize.x + (actualX - 1) * m_Spacing.x,
                actualY * m_CellSize.y + (actualY - 1) * m_Spacing.y);
            Vector2 start = new Vector2(GetStartOffset(0, required.x), GetStartOffset(1, required.y));
            for (int i = 0; i < n; i++)
            {
                int px;
                int py;
                if (m_StartAxis == Axis.Horizontal)
                {
                    px = i % perMainAxis;
                    py = i / perMainAxis;
                }
                else
                {
                    px = i / perMainAxis;
                    py = i % perMainAxis;
                }
                if (cornerX == 1)
                {
                    px = actualX - 1 - px;
                }
                if (cornerY == 1)
                {
                    py = actualY - 1 - py;
                }
                SetChildAlongAxis(children[i], 0, start.x + (m_CellSize[0] + m_Spacing[0]) * px, m_CellSize[0]);
                SetChildAlongAxis(children[i], 1, start.y + (m_CellSize[1] + m_Spacing[1]) * py, m_CellSize[1]);
            }
        }
    }

    /// <summary>Overrides the layout sizes of its object for the layout groups (or takes it out of layout).</summary>
    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
    {
        [SerializeField] private bool m_IgnoreLayout;
        [SerializeField] private float m_MinWidth = -1f;
        [SerializeField] private float m_MinHeight = -1f;
        [SerializeField] private float m_PreferredWidth = -1f;
        [SerializeField] private float m_PreferredHeight = -1f;
        [SerializeField] private float m_FlexibleWidth = -1f;
        [SerializeField] private float m_FlexibleHeight = -1f;
        [SerializeField] private int m_LayoutPriority = 1;

        public LayoutElement()
        {
        }

        public virtual bool ignoreLayout
        {
            get { return m_IgnoreLayout; }
            set { Set(ref m_IgnoreLayout, value); }
        }

        public virtual float minWidth
        {
            get { return m_MinWidth; }
            set { Set(ref m_MinWidth, value); }
        }

        public virtual float minHeight
        {
            get { return m_MinHeight; }
            set { Set(ref m_MinHeight, value); }
        }

        public virtual float preferredWidth
        {
            get { return m_PreferredWidth; }
            set { Set(ref m_PreferredWidth, value); }
        }

        public virtual float preferredHeight
        {
            get { return m_PreferredHeight; }
            set { Set(ref m_PreferredHeight, value); }
        }

        public virtual float flexibleWidth
        {
            get { return m_FlexibleWidth; }
            set { Set(ref m_FlexibleWidth, value); }
        }

        public virtual float flexibleHeight
        {
            get { return m_FlexibleHeight; }
            set { Set(ref m_FlexibleHeight, value); }
        }

        public virtual int layoutPriority
        {
            get { return m_LayoutPriority; }
            set { Set(ref m_LayoutPriority, value); }
        }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }

        private void Set<T>(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            SetDirty();
        }

        protected void SetDirty()
        {
            if (IsActive())
            {
                LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        protected override void OnDisable()
        {
            LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
            base.OnDisable();
        }
    }

    /// <summary>Sizes its own rect to the min or preferred size of its layout elements.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode
        {
            Unconstrained = 0,
            MinSize = 1,
            PreferredSize = 2
        }

        [SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

        public ContentSizeFitter()
        {
        }

        public FitMode horizontalFit
        {
            get { return m_HorizontalFit; }
            set
            {
                if (m_HorizontalFit == value)
                {
                    return;
                }
                m_HorizontalFit = value;
                SetDirty();
            }
        }

        public FitMode verticalFit
        {
            get { return m_VerticalFit; }
            set
            {
                if (m_VerticalFit == value)
                {
                    return;
                }
                m_VerticalFit = value;
                SetDirty();
            }
        }

        public virtual void SetLayoutHorizontal()
        {
            Fit(0, m_HorizontalFit);
        }

        public virtual void SetLayoutVertical()
        {
            Fit(1, m_VerticalFit);
        }

        private void Fit(int axis, FitMode mode)
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null || mode == FitMode.Unconstrained)
            {
                return;
            }
            float size = mode == FitMode.MinSize ? LayoutUtility.GetMinSize(rt, axis) : LayoutUtility.GetPreferredSize(rt, axis);
            rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
        }

        protected void SetDirty()
        {
            if (IsActive())
            {
                LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        protected override void OnDisable()
        {
            LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
            base.OnDisable();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            SetDirty();
        }

        protected virtual void LateUpdate()
        {
            LayoutRebuilder.FrameUpdate(this);
        }
    }
}
