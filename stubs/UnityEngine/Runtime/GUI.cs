// Stand-in for Unity's UnityEngine.GUI, GUIStyle and GUIContent (host engine API): plain state, nothing is simulated. Own code.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();

        public int fontSize { get; set; }

        /// <summary>A style named after a skin style (the stand-in has no skin: a blank style).</summary>
        public static implicit operator GUIStyle(string str)
        {
            return new GUIStyle();
        }
    }

    public class GUIContent
    {
        public GUIContent(string text)
        {
            this.text = text;
        }

        public string text { get; set; } = string.Empty;
    }

    public class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }
}
