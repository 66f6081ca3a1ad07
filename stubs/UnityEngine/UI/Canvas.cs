// Stand-in for Unity's UnityEngine.Canvas, CanvasGroup, CanvasRenderer and UnityEngine.UI.CanvasScaler (host engine API): plain state, events fire, nothing is drawn. Own code.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    /// <summary>
    /// A root canvas in screen space lays its RectTransform over the screen: for an overlay canvas
    /// (or a camera canvas without a camera) world space is screen pixels, the rect is the screen
    /// size divided by scaleFactor and its scale is scaleFactor. A camera canvas with a camera is
    /// placed planeDistance in front of the camera, scaled to fill its view. The layout is applied
    /// when the canvas settings change, by Canvas.ForceUpdateCanvases, each frame by the
    /// EventSystem and CanvasScaler, and before raycasts.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();

        private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        private Camera m_WorldCamera;
        private float m_ScaleFactor = 1f;
        private float m_PlaneDistance = 100f;

        public Canvas()
        {
            referencePixelsPerUnit = 100f;
        }

        public RenderMode renderMode
        {
            get { return m_RenderMode; }
            set
            {
                m_RenderMode = value;
                ApplyScreenLayout();
            }
        }

        public Camera worldCamera
        {
            get { return m_WorldCamera; }
            set
            {
                m_WorldCamera = value;
                ApplyScreenLayout();
            }
        }

        public float scaleFactor
        {
            get { return m_ScaleFactor; }
            set
            {
                m_ScaleFactor = value > 0f ? value : 1f;
                ApplyScreenLayout();
            }
        }

        internal float referencePixelsPerUnit { get; set; }

        internal bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }

        public bool isRootCanvas
        {
            get { return ParentCanvas() == null; }
        }

        public Canvas rootCanvas
        {
            get
            {
                Canvas c = this;
                for (Canvas p = ParentCanvas(); p != null; p = p.ParentCanvas())
                {
                    c = p;
                }
                return c;
            }
        }

        /// <summary>The sorting order used when ordering raycast hits (an inheriting nested canvas uses its root's).</summary>
        internal int EffectiveSortingOrder
        {
            get
            {
                Canvas c = this;
                while (!c.overrideSorting)
                {
                    Canvas p = c.ParentCanvas();
                    if (p == null)
                    {
                        break;
                    }
                    c = p;
                }
                return c.sortingOrder;
            }
        }

        internal Canvas ParentCanvas()
        {
            Transform t = transform;
            if (t == null)
            {
                return null;
            }
            for (Transform p = t.parent; p != null; p = p.parent)
            {
                Canvas c = p.gameObject.GetComponent<Canvas>();
                if (c != null && c.enabled)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>The camera raycasts and rect maths use: none for an overlay canvas.</summary>
        internal Camera EventCamera
        {
            get
            {
                Canvas root = rootCanvas;
                if (root.m_RenderMode == RenderMode.ScreenSpaceOverlay)
                {
                    return null;
                }
                if (root.m_RenderMode == RenderMode.ScreenSpaceCamera)
                {
                    return root.m_WorldCamera;
                }
                return root.m_WorldCamera != null ? root.m_WorldCamera : Camera.main;
            }
        }

        internal static void UpdateRootCanvases()
        {
            foreach (Object o in FindObjectsOfType(typeof(Canvas)))
            {
                Canvas c = (Canvas)o;
                if (c.isRootCanvas)
                {
                    c.ApplyScreenLayout();
                }
            }
        }

        /// <summary>Lays a root screen-space canvas over the screen (see the class comment).</summary>
        internal void ApplyScreenLayout()
        {
            GameObject go = gameObject;
            if (go == null || m_RenderMode == RenderMode.WorldSpace || !isRootCanvas)
            {
                return;
            }
            RectTransform rt = go.transform as RectTransform;
            if (rt == null)
            {
                return;
            }
            float s = m_ScaleFactor > 0f ? m_ScaleFactor : 1f;
            float w = Screen.width;
            float h = Screen.height;
            Vector2 size = new Vector2(w / s, h / s);
            Vector3 position = new Vector3(w * 0.5f, h * 0.5f, 0f);
            Quaternion rotation = Quaternion.identity;
            float scale = s;
            Camera cam = m_RenderMode == RenderMode.ScreenSpaceCamera ? m_WorldCamera : null;
            if (cam != null)
            {
                float distance = m_PlaneDistance;
                float worldHeight = cam.orthographic
                    ? 2f * cam.orthographicSize
                    : 2f * distance * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
                scale = h > 0f ? worldHeight / h * s : s;
                Transform ct = cam.transform;
                rotation = ct.rotation;
                position = ct.position + ct.forward * distance;
            }
            Vector2 half = new Vector2(0.5f, 0.5f);
            bool same = rt.anchorMin == Vector2.zero && rt.anchorMax == Vector2.zero && rt.pivot == half
                && rt.sizeDelta == size && rt.localScale == new Vector3(scale, scale, scale)
                && rt.localRotation == rotation && rt.localPosition == position;
            if (same)
            {
                return;
            }
            rt.ApplyChildren(() =>
            {
                rt.SetAll(Vector2.zero, Vector2.zero, size, half, Vector2.zero);
                rt.localScale = new Vector3(scale, scale, scale);
                rt.localRotation = rotation;
                rt.localPosition = position;
            });
        }
    }

    /// <summary>Alpha, interactable and raycast blocking for a GameObject and its children.</summary>
    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        private float m_Alpha = 1f;

        public CanvasGroup()
        {
            interactable = true;
            blocksRaycasts = true;
        }

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; }

        internal bool blocksRaycasts { get; set; }

        internal bool ignoreParentGroups { get; set; }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return blocksRaycasts;
        }
    }

    /// <summary>The per-object render state of a UI Graphic; it keeps what is set and draws nothing.</summary>
    public sealed class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;
        private List<Material> m_Materials = new List<Material>();
        private Texture m_Texture;

        internal override void ResetClonedState()
        {
            base.ResetClonedState();
            m_Materials = new List<Material>(m_Materials);
        }

        internal bool cull { get; set; }

        public void SetColor(Color color)
        {
            m_Color = color;
        }

        public void SetTexture(Texture texture)
        {
            m_Texture = texture;
        }
    }
}

namespace UnityEngine.UI
{
    public interface ICanvasElement
    {
    }

    /// <summary>Sets its Canvas's scaleFactor from the screen size each frame (real maths).</summary>
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize = 0,
            ScaleWithScreenSize = 1,
            ConstantPhysicalSize = 2
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0,
            Expand = 1,
            Shrink = 2
        }

        public enum Unit
        {
            Centimeters = 0,
            Millimeters = 1,
            Inches = 2,
            Points = 3
        }

        [SerializeField] private ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
        [SerializeField] private float m_ScaleFactor = 1f;
        [SerializeField] private Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
        [SerializeField] private ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        [SerializeField] private float m_MatchWidthOrHeight;
        [SerializeField] private float m_ReferencePixelsPerUnit = 100f;
        [SerializeField] private Unit m_PhysicalUnit = Unit.Points;
        [SerializeField] private float m_FallbackScreenDPI = 96f;
        [SerializeField] private float m_DefaultSpriteDPI = 96f;

        public ScaleMode uiScaleMode
        {
            get { return m_UiScaleMode; }
            set { m_UiScaleMode = value; Handle(); }
        }

        public Vector2 referenceResolution
        {
            get { return m_ReferenceResolution; }
            set { m_ReferenceResolution = value; Handle(); }
        }

        public ScreenMatchMode screenMatchMode
        {
            get { return m_ScreenMatchMode; }
            set { m_ScreenMatchMode = value; Handle(); }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Handle();
        }

        protected override void OnDisable()
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas != null)
            {
                canvas.scaleFactor = 1f;
                canvas.referencePixelsPerUnit = 100f;
            }
            base.OnDisable();
        }

        protected virtual void Update()
        {
            Handle();
        }

        protected virtual void Handle()
        {
            if (gameObject == null || !isActiveAndEnabled)
            {
                return;
            }
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null || !canvas.isRootCanvas)
            {
                return;
            }
            // Unity also sets the scaleFactor of a world-space canvas from the scaler's dynamic
            // pixels per unit (1 by default); this stub leaves scaleFactor unchanged there.
            if (canvas.renderMode == RenderMode.WorldSpace)
            {
                canvas.referencePixelsPerUnit = m_ReferencePixelsPerUnit;
                return;
            }
            switch (m_UiScaleMode)
            {
                case ScaleMode.ConstantPixelSize:
                    canvas.scaleFactor = m_ScaleFactor;
                    canvas.referencePixelsPerUnit = m_ReferencePixelsPerUnit;
                    break;
                case ScaleMode.ScaleWithScreenSize:
                    canvas.scaleFactor = ScreenSizeScale();
                    canvas.referencePixelsPerUnit = m_ReferencePixelsPerUnit;
                    break;
                case ScaleMode.ConstantPhysicalSize:
                    float dpi = Screen.dpi > 0f ? Screen.dpi : m_FallbackScreenDPI;
                    float unitsPerInch = UnitsPerInch(m_PhysicalUnit);
                    canvas.scaleFactor = dpi / unitsPerInch;
                    canvas.referencePixelsPerUnit = m_ReferencePixelsPerUnit * unitsPerInch / m_DefaultSpriteDPI;
                    break;
            }
        }

        private float ScreenSizeScale()
        {
            float sx = m_ReferenceResolution.x > 0f ? Screen.width / m_ReferenceResolution.x : 1f;
            float sy = m_ReferenceResolution.y > 0f ? Screen.height / m_ReferenceResolution.y : 1f;
            if (sx <= 0f || sy <= 0f)
            {
                return 1f;
            }
            switch (m_ScreenMatchMode)
            {
                case ScreenMatchMode.Expand:
                    return Mathf.Min(sx, sy);
                case ScreenMatchMode.Shrink:
                    return Mathf.Max(sx, sy);
                default:
                    // Blend in log space so that matching halfway between two ratios is their geometric mean.
                    float lx = Mathf.Log(sx, 2f);
                    float ly = Mathf.Log(sy, 2f);
                    return Mathf.Pow(2f, Mathf.Lerp(lx, ly, m_MatchWidthOrHeight));
            }
        }

        private static float UnitsPerInch(Unit unit)
        {
            switch (unit)
            {
                case Unit.Centimeters:
                    return 2.54f;
                case Unit.Millimeters:
                    return 25.4f;
                case Unit.Inches:
                    return 1f;
                case Unit.Points:
                    return 72f;
                // Unity has a fifth unit, Picas, with 6 per inch; this enum lacks it, so this
                // branch is reached only by a value cast from outside the enum.
                default:
                    return 6f;
            }
        }
    }
}
