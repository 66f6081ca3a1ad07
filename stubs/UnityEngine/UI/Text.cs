// Stand-in for Unity's UnityEngine.UI.Text, Image and RawImage (host engine API): plain state, events fire, nothing is drawn. Own code.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    /// <summary>
    /// Two anchors only; Unity's TextAnchor has nine, UpperLeft (0) to LowerRight (8).
    /// </summary>
    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4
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
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] private bool m_RichText = true;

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
                // Only the layout is marked dirty. Unity's Text also marks its vertices dirty when
                // the text changes.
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

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { SetLayoutValue(ref m_Alignment, value); }
        }

        public bool supportRichText
        {
            get { return m_RichText; }
            set { SetLayoutValue(ref m_RichText, value); }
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

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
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

        /// <summary>
        /// Marks only the layout dirty. Unity's Text also marks its vertices dirty when the font
        /// size, alignment or rich-text setting changes.
        /// </summary>
        private void SetLayoutValue<T>(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            SetLayoutDirty();
        }
    }

    public class Image : MaskableGraphic, ICanvasRaycastFilter, ILayoutElement
    {
        public enum Type
        {
            Simple = 0,
            Filled = 3
        }

        [SerializeField] private Sprite m_Sprite;
        [NonSerialized] private Sprite m_OverrideSprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private float m_FillAmount = 1f;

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
                // Nothing is marked dirty here. Unity calls SetAllDirty when the type changes.
                m_Type = value;
            }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set
            {
                // The value is clamped to 0..1 as in Unity, but this stub marks nothing dirty.
                // Unity also marks the vertices dirty when the clamped amount changes.
                m_FillAmount = Mathf.Clamp01(value);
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
            // Always true here. Unity tests the sprite's alpha at the point when
            // alphaHitTestMinimumThreshold is above zero.
            return true;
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
                // No vertices or material are marked dirty here. Unity marks both for a new
                // texture.
                m_Texture = value;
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
