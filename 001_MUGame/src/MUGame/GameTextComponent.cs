using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// Base of the wrappers that show text: label is the Text on the object or, failing that, the
    /// first one below it.
    /// </summary>
    public class GameTextComponent : GameUIComponent
    {
        protected Text mLabel;

        public Text label
        {
            get { return mLabel; }
        }

        protected override void OnInit()
        {
            base.OnInit();
            mLabel = GetComponent<Text>();
        }

        public virtual string Text
        {
            get { return mLabel != null ? mLabel.text : string.Empty; }
            set
            {
                if (mLabel != null)
                {
                    mLabel.text = value;
                }
            }
        }

        public Color color
        {
            get { return mLabel != null ? mLabel.color : Color.white; }
        }
    }
}
