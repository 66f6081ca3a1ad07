// Stand-in for Unity's UnityEngine.GUI, GUIStyle and GUIContent (host engine API): plain state, nothing is simulated. Own code.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
        }

        public string name { get; set; } = string.Empty;

        public GUIStyleState normal { get; set; } = new GUIStyleState();

        public int fontSize { get; set; }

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

        public string text { get; set; } = string.Empty;

        public static GUIContent none
        {
            get { return new GUIContent(string.Empty); }
        }
    }

    public class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static int depth { get; set; }

        public static void Label(Rect position, string text, GUIStyle style)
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
    }
}
