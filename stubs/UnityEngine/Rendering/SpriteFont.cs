// Stand-in for Unity's UnityEngine.Sprite, Font and CharacterInfo (host engine API): plain state with simple fixed-size glyphs, nothing is drawn. Own code.

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_PivotPixels;
        private float m_PixelsPerUnit = 100f;

        internal Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return Create(texture, rect, pivot, pixelsPerUnit, 0u);
        }

        /// <summary>
        /// extrude is ignored here, while in Unity it pads the generated sprite mesh outward by
        /// that many pixels.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude)
        {
            if (texture == null)
            {
                Debug.LogError("Sprite.Create: texture is null");
                return null;
            }
            if (rect.x < 0f || rect.y < 0f || rect.xMax > texture.width || rect.yMax > texture.height)
            {
                Debug.LogError("Could not create sprite: the rectangle is outside the texture.");
                return null;
            }
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_PivotPixels = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.m_PixelsPerUnit = pixelsPerUnit > 0f ? pixelsPerUnit : 100f;
            return s;
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        public Rect rect
        {
            get { return m_Rect; }
        }

        public float pixelsPerUnit
        {
            get { return m_PixelsPerUnit; }
        }
    }

    public struct CharacterInfo
    {
        public int minX { get; set; }

        public int maxX { get; set; }

        public int minY { get; set; }

        public int maxY { get; set; }
    }

    // Every glyph is a plain box: full width for wide (CJK, fullwidth) characters, half width otherwise.
    public sealed class Font : Object
    {
        private Material m_Material;

        public Font()
        {
            fontSize = 16;
        }

        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material(Shader.Find("UI/Default"));
                    m_Material.name = "Font Material";
                }
                return m_Material;
            }
            set { m_Material = value; }
        }

        public int fontSize { get; set; }

        /// <summary>
        /// Empty in this stub, which keeps no font texture, while Unity renders the characters into
        /// the font texture here.
        /// </summary>
        public void RequestCharactersInTexture(string characters)
        {
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info)
        {
            return GetCharacterInfo(ch, out info, 0);
        }

        /// <summary>
        /// Always true here, even for characters never requested, while Unity returns false for a
        /// character not yet in the font texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            int s = size > 0 ? size : (fontSize > 0 ? fontSize : 16);
            int w = IsWide(ch) ? s : (s + 1) / 2;
            if (char.IsControl(ch))
            {
                w = 0;
            }
            info = new CharacterInfo();
            info.minX = 0;
            info.maxX = w;
            info.minY = 0;
            info.maxY = char.IsControl(ch) ? 0 : s;
            return true;
        }

        private static bool IsWide(char c)
        {
            return (c >= '\u1100' && c <= '\u115F') || (c >= '\u2E80' && c <= '\uA4CF') || (c >= '\uAC00' && c <= '\uD7A3')
                || (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFE30' && c <= '\uFE4F') || (c >= '\uFF00' && c <= '\uFF60') || (c >= '\uFFE0' && c <= '\uFFE6');
        }
    }
}
