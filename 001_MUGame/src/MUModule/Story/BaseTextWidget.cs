/*
 * Builds a text line on its own canvas under the story UI root and exposes its visibility, text,
 * vertical offset, width, alpha, shadow and outline as properties that text events set. Initialize
 * must run before any property or setter is used, since each one reaches into the canvas or text
 * object that Initialize creates. The font arrives later through ResMgr's callback, and the widget
 * starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using MUEngine;

namespace MUModule.Story
{
    /// <summary>
    /// A line of text on its own canvas named CanvasName, in the font FontName.
    /// </summary>
    public abstract class BaseTextWidget : IStoryUIWidget
    {
        private const string TEXT_NAME = "Text";
        private const int FONT_SIZE = 28;

        private GameObject _canvasObj;
        private Text _text;
        private Shadow _shadow;
        private Outline _outline;
        private string _fontName;

        public BaseTextWidget()
        {
        }

        protected abstract string CanvasName
        {
            get;
        }

        protected virtual string FontName
        {
            get { return StoryModule.ClientProxy.GetDefaultFontName(); }
        }

        public bool Enable
        {
            get
            {
                return _canvasObj.activeSelf;
            }
            set
            {
                _canvasObj.SetActive(value);
            }
        }

        /// <summary>
        /// False until Initialize has created the canvas, and false again once Unity has destroyed
        /// it, since a destroyed object compares equal to null.
        /// </summary>
        public bool IsValid
        {
            get { return _canvasObj != null; }
        }

        public string Text
        {
            get
            {
                return _text.text;
            }
            set
            {
                _text.text = value;
            }
        }

        public float OffsetY
        {
            get
            {
                return _text.rectTransform.anchoredPosition.y;
            }
            set
            {
                // anchoredPosition is a Vector2 value, so it is copied, changed and assigned back;
                // setting y on the returned copy alone would be lost.
                var position = _text.rectTransform.anchoredPosition;
                position.y = value;
                _text.rectTransform.anchoredPosition = position;
            }
        }

        public float Width
        {
            get
            {
                return _text.rectTransform.sizeDelta.x;
            }
            set
            {
                var size = _text.rectTransform.sizeDelta;
                size.x = value;
                _text.rectTransform.sizeDelta = size;
            }
        }

        public float Alpha
        {
            get
            {
                return _text.color.a;
            }
            set
            {
                // Color is a value type, so the whole colour is written back with only alpha
                // changed; for example white at alpha 0.4 becomes (1, 1, 1, 0.4).
                var color = _text.color;
                color.a = value;
                _text.color = color;
            }
        }

        public void SetShadow(bool enable, Color color)
        {
            _shadow.enabled = enable;
            _shadow.effectColor = color;
        }

        public void SetOutline(bool enable, Color color)
        {
            _outline.enabled = enable;
            _outline.effectColor = color;
        }

        public void Initialize()
        {
            _canvasObj = StoryUtilityExtension.CreateDefaultCanvas();
            _canvasObj.name = CanvasName;
            _canvasObj.transform.SetParent(StoryUIManager.UIRoot.transform);
            _canvasObj.GetComponent<Canvas>().worldCamera = StoryModule.ClientProxy.GetUICamera();

            var textObj = new GameObject(TEXT_NAME);
            textObj.transform.SetParent(_canvasObj.transform);
            // The text is centred in its rect at size 28 and white; Shadow and Outline are added
            // here, so SetShadow and SetOutline only switch and recolour them later.
            _text = textObj.AddComponent<Text>();
            _text.alignment = TextAnchor.MiddleCenter;
            _text.fontSize = FONT_SIZE;
            _text.color = Color.white;
            _shadow = textObj.AddComponent<Shadow>();
            _outline = textObj.AddComponent<Outline>();
            StoryUIWidget.SetLayerToUI(_canvasObj);

            _fontName = FontName;
            MURoot.ResMgr.GetAsset(_fontName, OnFontLoaded);
            // Stays hidden until a text event sets Enable.
            Enable = false;
        }

        private void OnFontLoaded(string name, Object obj)
        {
            if (_text == null)
            {
                // The widget has no text by the time the font arrives, so the loaded font is
                // handed back to ResMgr instead of being kept.
                MURoot.ResMgr.ReleaseAsset(name, obj);
                return;
            }
            // A loaded object that is not a Font sets the font to null.
            _text.font = obj as Font;
        }
    }
}
