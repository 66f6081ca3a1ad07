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

        /// <summary>
        /// This method is internal here, while Unity's MarkLayoutForRebuild is public. The root is
        /// queued in s_Pending instead of being registered with Unity's canvas update registry.
        /// </summary>
        internal static void MarkLayoutForRebuild(RectTransform rect)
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

        /// <summary>
        /// Unity only walks into the children of a rect that has an enabled layout element or
        /// layout group, but this stub recurses into every active child.
        /// </summary>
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

        /// <summary>
        /// Unity likewise descends only below a rect that has an enabled layout controller, but
        /// this stub visits every active child.
        /// </summary>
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

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();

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

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            SetDirty();
        }

        /// <summary>
        /// Unity's LayoutGroup has no LateUpdate and its rebuilds run in the canvas update. In this
        /// stub, that is replaced by a rebuild once per frame from here.
        /// </summary>
        protected virtual void LateUpdate()
        {
            LayoutRebuilder.FrameUpdate(this);
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        /// <summary>
        /// Unity also defines UpperRight, LowerLeft and LowerRight. Only UpperLeft is declared
        /// here, so cornerX and cornerY are 0 for it.
        /// </summary>
        public enum Corner
        {
            UpperLeft = 0
        }

        /// <summary>
        /// Unity also defines Vertical. Only Horizontal is declared here, so the column-first
        /// branches run only for a value cast into this enum.
        /// </summary>
        public enum Axis
        {
            Horizontal = 0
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
}
