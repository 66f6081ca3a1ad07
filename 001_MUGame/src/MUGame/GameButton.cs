using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// A button; Text writes the caption of the Text on or under it.
    /// </summary>
    public class GameButton : GameUIComponent
    {
        public string Text
        {
            set
            {
                Text caption = GetComponent<Text>();
                if (caption != null)
                {
                    caption.text = value;
                }
            }
        }
    }
}
