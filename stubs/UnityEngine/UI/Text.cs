// Stand-in for Unity's UnityEngine.UI.Text, Image and RawImage (host engine API): plain state, events fire, nothing is drawn. Own code.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A text label. Nothing is laid out by glyphs: the preferred size is an estimate, each
    /// character half the font size wide and each line one font size (times lineSpacing) high.
    /// </summary>
    public class Text : MaskableGraphic, ILayoutElement
    {
        private static readonly Regex s_RichTag = new Regex("</?(b|i|size|color|material|quad|a|u|s|sub|sup)(=[^>]*)?[^>]*>", RegexOptions.IgnoreCase);

        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private FontStyle m_FontStyle = FontStyle.Normal;
        [SerializeField] private bool m_BestFit;
        [SerializeField] private int m_MinSize = 10;
        [SerializeField] private int m_MaxSize = 40;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] private bool m_AlignByGeometry;
        [SerializeField] private bool m_RichText = true;
        [SerializeField] private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] private VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;
        [SerializeField] private float m_LineSpacing = 1f;

        public Text()
        {
        }

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? string.Empty;
                if (m_Text == v)
                {
                    return;
                }
                m_Text = v;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public Font font
        {
            get { return m_Font; }
            set
            {
                if (m_Font == value)
                {
                    return;
                }
                m_Font = value;
                SetAllDirty();
            }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { SetLayoutValue(ref m_FontSize, value); }
        }

        public FontStyle fontStyle
        {
            get { return m_FontStyle; }
            set { SetLayoutValue(ref m_FontStyle, value); }
        }

        public bool resizeTextForBestFit
        {
            get { return m_BestFit; }
            set { SetLayoutValue(ref m_BestFit, value); }
        }

        public int resizeTextMinSize
        {
            get { return m_MinSize; }
            set { SetLayoutValue(ref m_MinSize, value); }
        }

        public int resizeTextMaxSize
        {
            get { return m_MaxSize; }
            set { SetLayoutValue(ref m_MaxSize, value); }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { SetLayoutValue(ref m_Alignment, value); }
        }

        public bool alignByGeometry
        {
            get { return m_AlignByGeometry; }
            set { SetLayoutValue(ref m_AlignByGeometry, value); }
        }

        public bool supportRichText
        {
            get { return m_RichText; }
            set { SetLayoutValue(ref m_RichText, value); }
        }

        public HorizontalWrapMode horizontalOverflow
        {
            get { return m_HorizontalOverflow; }
            set { SetLayoutValue(ref m_HorizontalOverflow, value); }
        }

        public VerticalWrapMode verticalOverflow
        {
            get { return m_VerticalOverflow; }
            set { SetLayoutValue(ref m_VerticalOverflow, value); }
        }

        public float lineSpacing
        {
            get { return m_LineSpacing; }
            set { SetLayoutValue(ref m_LineSpacing, value); }
        }

        public float pixelsPerUnit
        {
            get
            {
                Canvas c = canvas;
                return c == null ? 1f : c.scaleFactor;
            }
        }

        public override Texture mainTexture
        {
            get
            {
                if (m_Font != null && m_Font.material != null && m_Font.material.mainTexture != null)
                {
                    return m_Font.material.mainTexture;
                }
                return m_Material != null ? m_Material.mainTexture : base.mainTexture;
            }
        }

        public virtual float minWidth
        {
            get { return 0f; }
        }

        public virtual float preferredWidth
        {
            get
            {
                float longest = 0f;
                foreach (string line in Lines())
                {
                    longest = Mathf.Max(longest, line.Length);
                }
                return longest * CharWidth;
            }
        }

        public virtual float flexibleWidth
        {
            get { return -1f; }
        }

        public virtual float minHeight
        {
            get { return 0f; }
        }

        public virtual float preferredHeight
        {
            get
            {
                float width = rectTransform != null ? rectTransform.rect.width : 0f;
                int count = 0;
                foreach (string line in Lines())
                {
                    if (m_HorizontalOverflow == HorizontalWrapMode.Wrap && width > 0f && CharWidth > 0f)
                    {
                        int perLine = Mathf.Max(1, Mathf.FloorToInt(width / CharWidth));
                        count += Mathf.Max(1, Mathf.CeilToInt(line.Length / (float)perLine));
                    }
                    else
                    {
                        count++;
                    }
                }
                if (count == 0)
                {
                    return 0f;
                }
                return count * m_FontSize * m_LineSpacing;
            }
        }

        public virtual float flexibleHeight
        {
            get { return -1f; }
        }

        public virtual int layoutPriority
        {
            get { return 0; }
        }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }

        public void FontTextureChanged()
        {
            SetVerticesDirty();
        }

        private float CharWidth
        {
            get { return m_FontSize * 0.5f; }
        }

        /// <summary>The lines of the text as shown (rich-text tags removed when rich text is on).</summary>
        private string[] Lines()
        {
            if (string.IsNullOrEmpty(m_Text))
            {
                return new string[0];
            }
            string shown = m_RichText ? s_RichTag.Replace(m_Text, string.Empty) : m_Text;
            return shown.Replace("\r\n", "\n").Split('\n');
        }

        private void SetLayoutValue<T>(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            SetVerticesDirty();
            SetLayoutDirty();
        }
    }

    public class Image : MaskableGraphic, ICanvasRaycastFilter, ILayoutElement
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        public enum OriginHorizontal
        {
            Left = 0,
            Right = 1
        }

        public enum OriginVertical
        {
            Bottom = 0,
            Top = 1
        }

        public enum Origin90
        {
            BottomLeft = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomRight = 3
        }

        public enum Origin180
        {
            Bottom = 0,
            Left = 1,
            Top = 2,
            Right = 3
        }

        public enum Origin360
        {
            Bottom = 0,
            Right = 1,
            Top = 2,
            Left = 3
        }

        [SerializeField] private Sprite m_Sprite;
        [NonSerialized] private Sprite m_OverrideSprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private bool m_PreserveAspect;
        [SerializeField] private bool m_FillCenter = true;
        [SerializeField] private FillMethod m_FillMethod = FillMethod.Radial360;
        [SerializeField] private float m_FillAmount = 1f;
        [SerializeField] private bool m_FillClockwise = true;
        [SerializeField] private int m_FillOrigin;
        [SerializeField] private bool m_UseSpriteMesh;
        [SerializeField] private float m_PixelsPerUnitMultiplier = 1f;

        public Image()
        {
        }

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                if (m_Sprite == value)
                {
                    return;
                }
                m_Sprite = value;
                SetAllDirty();
            }
        }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set
            {
                if (m_OverrideSprite == value)
                {
                    return;
                }
                m_OverrideSprite = value;
                SetAllDirty();
            }
        }

        public Type type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
                SetVerticesDirty();
            }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set
            {
                m_PreserveAspect = value;
                SetVerticesDirty();
            }
        }

        public bool fillCenter
        {
            get { return m_FillCenter; }
            set
            {
                m_FillCenter = value;
                SetVerticesDirty();
            }
        }

        public FillMethod fillMethod
        {
            get { return m_FillMethod; }
            set
            {
                if (m_FillMethod == value)
                {
                    return;
                }
                m_FillMethod = value;
                m_FillOrigin = 0;
                SetVerticesDirty();
            }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set
            {
                m_FillAmount = Mathf.Clamp01(value);
                SetVerticesDirty();
            }
        }

        public bool fillClockwise
        {
            get { return m_FillClockwise; }
            set
            {
                m_FillClockwise = value;
                SetVerticesDirty();
            }
        }

        public int fillOrigin
        {
            get { return m_FillOrigin; }
            set
            {
                m_FillOrigin = value;
                SetVerticesDirty();
            }
        }

        public bool useSpriteMesh
        {
            get { return m_UseSpriteMesh; }
            set { m_UseSpriteMesh = value; }
        }

        public float pixelsPerUnitMultiplier
        {
            get { return m_PixelsPerUnitMultiplier; }
            set { m_PixelsPerUnitMultiplier = Mathf.Max(0.01f, value); }
        }

        public float alphaHitTestMinimumThreshold { get; set; }

        public bool hasBorder
        {
            get
            {
                Sprite s = overrideSprite;
                return s != null && s.border.sqrMagnitude > 0f;
            }
        }

        public float pixelsPerUnit
        {
            get
            {
                float spritePpu = 100f;
                Sprite s = overrideSprite;
                if (s != null)
                {
                    spritePpu = s.pixelsPerUnit;
                }
                Canvas c = canvas;
                float referencePpu = c != null ? c.referencePixelsPerUnit : 100f;
                return referencePpu > 0f ? spritePpu / referencePpu : 1f;
            }
        }

        public override Texture mainTexture
        {
            get
            {
                Sprite s = overrideSprite;
                if (s != null)
                {
                    return s.texture;
                }
                return m_Material != null ? m_Material.mainTexture : base.mainTexture;
            }
        }

        /// <summary>Sizes the rect to the sprite's pixel size (through pixelsPerUnit).</summary>
        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            RectTransform rt = rectTransform;
            if (s == null || rt == null)
            {
                return;
            }
            float ppu = pixelsPerUnit;
            Rect r = s.rect;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(r.width / ppu, r.height / ppu);
            SetAllDirty();
        }

        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            return true;
        }

        public virtual float minWidth
        {
            get { return 0f; }
        }

        public virtual float preferredWidth
        {
            get
            {
                Sprite s = overrideSprite;
                return s == null ? 0f : s.rect.width / pixelsPerUnit;
            }
        }

        public virtual float flexibleWidth
        {
            get { return -1f; }
        }

        public virtual float minHeight
        {
            get { return 0f; }
        }

        public virtual float preferredHeight
        {
            get
            {
                Sprite s = overrideSprite;
                return s == null ? 0f : s.rect.height / pixelsPerUnit;
            }
        }

        public virtual float flexibleHeight
        {
            get { return -1f; }
        }

        public virtual int layoutPriority
        {
            get { return 0; }
        }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public RawImage()
        {
        }

        public Texture texture
        {
            get { return m_Texture; }
            set
            {
                if (m_Texture == value)
                {
                    return;
                }
                m_Texture = value;
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }

        public Rect uvRect
        {
            get { return m_UVRect; }
            set
            {
                if (m_UVRect == value)
                {
                    return;
                }
                m_UVRect = value;
                SetVerticesDirty();
            }
        }

        public override Texture mainTexture
        {
            get
            {
                if (m_Texture != null)
                {
                    return m_Texture;
                }
                return m_Material != null ? m_Material.mainTexture : base.mainTexture;
            }
        }

        /// <summary>Sizes the rect to the shown part of the texture in pixels.</summary>
        public override void SetNativeSize()
        {
            Texture tex = mainTexture;
            RectTransform rt = rectTransform;
            if (tex == null || rt == null)
            {
                return;
            }
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(Mathf.RoundToInt(tex.width * m_UVRect.width), Mathf.RoundToInt(tex.height * m_UVRect.height));
        }
    }
}
