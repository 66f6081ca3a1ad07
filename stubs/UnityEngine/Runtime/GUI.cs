// Stand-in for Unity's UnityEngine.GUI, GUIStyle and GUIContent (host engine API): plain state, nothing is simulated. Own code.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;

        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            if (other != null)
            {
                name = other.name;
                fontSize = other.fontSize;
                wordWrap = other.wordWrap;
                richText = other.richText;
                normal.textColor = other.normal.textColor;
                normal.background = other.normal.background;
            }
        }

        public string name { get; set; } = string.Empty;

        public GUIStyleState normal { get; set; } = new GUIStyleState();

        public GUIStyleState hover { get; set; } = new GUIStyleState();

        public GUIStyleState active { get; set; } = new GUIStyleState();

        public int fontSize { get; set; }

        public bool wordWrap { get; set; }

        public bool richText { get; set; } = true;

        public static GUIStyle none
        {
            get { return new GUIStyle { name = "none" }; }
        }

        /// <summary>A style named after a skin style (the stand-in has no skin: a blank style with that name).</summary>
        public static implicit operator GUIStyle(string str)
        {
            return new GUIStyle { name = str ?? string.Empty };
        }
    }

    public class GUIContent
    {
        public GUIContent()
        {
        }

        public GUIContent(string text)
        {
            this.text = text;
        }

        public GUIContent(string text, string tooltip)
        {
            this.text = text;
            this.tooltip = tooltip;
        }

        public GUIContent(Texture image)
        {
            this.image = image;
        }

        public GUIContent(string text, Texture image)
        {
            this.text = text;
            this.image = image;
        }

        public GUIContent(GUIContent src)
        {
            if (src != null)
            {
                text = src.text;
                image = src.image;
                tooltip = src.tooltip;
            }
        }

        public string text { get; set; } = string.Empty;

        public Texture image { get; set; }

        public string tooltip { get; set; } = string.Empty;

        public static GUIContent none
        {
            get { return new GUIContent(string.Empty); }
        }
    }

    public class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static Color backgroundColor { get; set; } = Color.white;

        public static Color contentColor { get; set; } = Color.white;

        public static bool enabled { get; set; } = true;

        public static int depth { get; set; }

        public static void Label(Rect position, string text)
        {
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static void Label(Rect position, GUIContent content)
        {
        }

        public static void Label(Rect position, GUIContent content, GUIStyle style)
        {
        }

        public static void Box(Rect position, string text)
        {
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
        }

        public static void Box(Rect position, GUIContent content, GUIStyle style)
        {
        }

        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return false;
        }

        public static bool Button(Rect position, GUIContent content)
        {
            return false;
        }

        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            return false;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
