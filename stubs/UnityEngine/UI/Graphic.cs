// Stand-in for Unity's UnityEngine.UI.Graphic, GraphicRaycaster, masks and mesh effects (host engine API): plain state, events fire, nothing is drawn. Own code.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the visible UI elements. Colour, material and raycast settings are kept; the
    /// "dirty" calls only record that a rebuild is due (a layout change is queued for the
    /// layout rebuilder). Cross-fades apply their end value to the CanvasRenderer at once.
    /// </summary>
    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        private CanvasRenderer m_CanvasRenderer;

        protected Graphic()
        {
        }

        public virtual Color color
        {
            get { return m_Color; }
            // Unlike Unity, whose setter also marks the vertices dirty so the mesh gets rebuilt,
            // this setter only stores a changed colour.
            set
            {
                if (m_Color == value)
                {
                    return;
                }
                m_Color = value;
            }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>The nearest enabled Canvas at or above this object.</summary>
        public Canvas canvas
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Canvas c = t.gameObject.GetComponent<Canvas>();
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null)
                {
                    m_CanvasRenderer = GetComponent<CanvasRenderer>();
                    if (m_CanvasRenderer == null && gameObject != null)
                    {
                        m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
                    }
                }
                return m_CanvasRenderer;
            }
        }

        public virtual Texture mainTexture
        {
            // Unity's base Graphic returns its default white texture here, but this stub returns
            // null.
            get { return null; }
        }

        /// <summary>
        /// Unity also marks the vertices and the material dirty here, but this stub only queues a
        /// layout rebuild.
        /// </summary>
        internal virtual void SetAllDirty()
        {
            SetLayoutDirty();
        }

        internal virtual void SetLayoutDirty()
        {
            if (IsActive())
            {
                LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            }
        }

        public virtual void SetNativeSize()
        {
        }

        /// <summary>
        /// False when a CanvasGroup that blocks no raycasts, or another ICanvasRaycastFilter
        /// (a Mask the point is outside of), sits on this object or above it.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }
            bool groupsDone = false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    Canvas cv = c as Canvas;
                    if (cv != null && cv.overrideSorting)
                    {
                        stop = true;
                    }
                    ICanvasRaycastFilter filter = c as ICanvasRaycastFilter;
                    if (filter == null)
                    {
                        continue;
                    }
                    Behaviour b = c as Behaviour;
                    if (b != null && !b.enabled)
                    {
                        continue;
                    }
                    CanvasGroup group = c as CanvasGroup;
                    if (group != null)
                    {
                        if (groupsDone)
                        {
                            continue;
                        }
                        if (group.ignoreParentGroups)
                        {
                            groupsDone = true;
                        }
                    }
                    if (!filter.IsRaycastLocationValid(sp, eventCamera))
                    {
                        return false;
                    }
                }
                if (stop)
                {
                    break;
                }
            }
            return true;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            if (rectTransform != null)
            {
                LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            }
            base.OnDisable();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        protected MaskableGraphic()
        {
        }
    }

    /// <summary>
    /// Hit-tests the active Graphics of its Canvas (those whose nearest raycaster-owning canvas is
    /// this one): raycastTarget set, the point inside the rect, no blocking filter above; the
    /// later (drawn on top) graphic first.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        [SerializeField] private bool m_IgnoreReversedGraphics = true;

        public GraphicRaycaster()
        {
        }

        private Canvas OwnCanvas
        {
            get { return GetComponent<Canvas>(); }
        }

        public override Camera eventCamera
        {
            get
            {
                Canvas c = OwnCanvas;
                return c == null ? null : c.EventCamera;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas canvas = OwnCanvas;
            if (canvas == null || !canvas.enabled || gameObject == null || !gameObject.activeInHierarchy)
            {
                return;
            }
            canvas.rootCanvas.ApplyScreenLayout();
            Camera cam = eventCamera;
            Vector2 sp = eventData.position;

            Graphic[] graphics = canvas.GetComponentsInChildren<Graphic>();
            List<KeyValuePair<Graphic, int>> hits = new List<KeyValuePair<Graphic, int>>();
            int depthCounter = 0;
            foreach (Graphic g in graphics)
            {
                if (!g.IsActive())
                {
                    continue;
                }
                // The depth is the number of active graphics met earlier in
                // GetComponentsInChildren order, so a later child sorts first. Unity takes the
                // CanvasRenderer's absolute depth instead.
                int d = depthCounter++;
                if (!g.raycastTarget || g.canvasRenderer.cull || OwningRaycaster(g) != this)
                {
                    continue;
                }
                RectTransform rt = g.rectTransform;
                if (rt == null || !RectTransformUtility.RectangleContainsScreenPoint(rt, sp, cam))
                {
                    continue;
                }
                if (!g.Raycast(sp, cam))
                {
                    continue;
                }
                hits.Add(new KeyValuePair<Graphic, int>(g, d));
            }
            hits.Sort((a, b) => b.Value.CompareTo(a.Value));

            Vector3 camForward = cam != null ? cam.transform.forward : Vector3.forward;
            foreach (KeyValuePair<Graphic, int> hit in hits)
            {
                Graphic g = hit.Key;
                Transform gt = g.transform;
                Vector3 graphicForward = gt.rotation * Vector3.forward;
                if (m_IgnoreReversedGraphics && Vector3.Dot(camForward, graphicForward) <= 0f)
                {
                    continue;
                }
                Vector3 world;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(g.rectTransform, sp, cam, out world);
                float distance = 0f;
                if (cam != null)
                {
                    distance = Vector3.Dot(world - cam.transform.position, camForward);
                    if (distance < 0f)
                    {
                        continue;
                    }
                }
                Canvas gc = g.canvas;
                RaycastResult result = new RaycastResult
                {
                    gameObject = g.gameObject,
                    module = this,
                    distance = distance,
                    screenPosition = sp,
                    depth = hit.Value,
                    sortingOrder = gc != null ? gc.EffectiveSortingOrder : 0,
                    worldPosition = world
                };
                resultAppendList.Add(result);
            }
        }

        private static GraphicRaycaster OwningRaycaster(Graphic g)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
            {
                Canvas c = t.gameObject.GetComponent<Canvas>();
                if (c == null)
                {
                    continue;
                }
                GraphicRaycaster r = t.gameObject.GetComponent<GraphicRaycaster>();
                if (r != null && r.enabled)
                {
                    return r;
                }
            }
            return null;
        }
    }

    /// <summary>Base of effects that change a Graphic's mesh; there is no mesh here, so only their settings are kept.</summary>
    [ExecuteInEditMode]
    public abstract class BaseMeshEffect : UIBehaviour
    {
    }

    public class Shadow : BaseMeshEffect
    {
        /// <summary>
        /// These auto-properties start at zero here. Unity's Shadow starts with half-transparent
        /// black and a distance of (1, -1), and marks the graphic dirty when either changes.
        /// </summary>
        public Color effectColor { get; set; }

        public Vector2 effectDistance { get; set; }
    }

    public class Outline : Shadow
    {
    }
}
