using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GOGUI
{
    /// <summary>
    /// Text with hyperlinks written as &lt;a href=ID&gt;label&lt;/a&gt;. OriginalText keeps the
    /// markup; the shown text has each link replaced by its label. A click on the text is a click
    /// on its first link and hands the link's ID to OnClick; a press held for checktime seconds
    /// hands the shown text to the shared OnCopy. SetId names the image set embedded images are
    /// taken from, and auto lets the text size itself to its content.
    /// </summary>
    public class AdvancedText : Text, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        private static readonly Regex sLinkRegex = new Regex("<a href=([^>\\n\\s]+)>(.*?)</a>", RegexOptions.Singleline);

        public static UnityAction<string> OnCopy;
        public static float checktime = 1f;

        public UnityAction<string> OnClick;
        public int SetId;
        public bool auto;

        private string mOriginalText = string.Empty;
        private bool mClickedLink;
        private bool mPressing;
        private float mPressTime;
        private bool mCopied;

        public string OriginalText
        {
            get { return mOriginalText; }
        }

        public override string text
        {
            get { return base.text; }
            set
            {
                mOriginalText = value ?? string.Empty;
                base.text = sLinkRegex.Replace(mOriginalText, "$2");
            }
        }

        /// <summary>Whether the last click landed on a link.</summary>
        public bool IsClickHyperLinkContent()
        {
            return mClickedLink;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            mClickedLink = false;
            if (mCopied)
            {
                return;
            }
            Match m = sLinkRegex.Match(mOriginalText);
            if (!m.Success)
            {
                return;
            }
            mClickedLink = true;
            if (OnClick != null)
            {
                OnClick(m.Groups[1].Value);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            mPressing = true;
            mCopied = false;
            mPressTime = Time.unscaledTime;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            mPressing = false;
        }

        void Update()
        {
            if (mPressing && !mCopied && Time.unscaledTime - mPressTime >= checktime)
            {
                mCopied = true;
                if (OnCopy != null)
                {
                    OnCopy(base.text);
                }
            }
        }
    }
}
