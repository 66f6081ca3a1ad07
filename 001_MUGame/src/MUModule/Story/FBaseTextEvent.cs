/*
 * Shows Text on the one widget of type T that StoryUIManager keeps, setting its shadow and outline
 * at trigger and its alpha from the fade on every update, then hides it at finish or stop. The
 * text, fade times, effect switches and colours round-trip through JsonBaseTextEvent, with the
 * colours stored as strings.
 */
using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// Shows its text on the shared widget T from the trigger to the end, fading in and out.
    /// </summary>
    public abstract class FBaseTextEvent<T> : FFadeInOutEvent where T : BaseTextWidget, new()
    {
        [SerializeField]
        private string _text = string.Empty;
        /// <summary>
        /// Text has no setter, so the JSON load writes _text directly.
        /// </summary>
        public override string Text
        {
            get
            {
                return _text;
            }
        }

        [SerializeField]
        private bool _enableShadow;
        public bool EnableShadow
        {
            get
            {
                return _enableShadow;
            }
            set
            {
                _enableShadow = value;
            }
        }

        [SerializeField]
        private bool _enableOutline;
        public bool EnableOutline
        {
            get
            {
                return _enableOutline;
            }
            set
            {
                _enableOutline = value;
            }
        }

        [SerializeField]
        private Color _shadowColor = Color.black;
        public Color ShadowColor
        {
            get
            {
                return _shadowColor;
            }
            set
            {
                _shadowColor = value;
            }
        }

        [SerializeField]
        private Color _outlineColor = Color.black;
        public Color OutlineColor
        {
            get
            {
                return _outlineColor;
            }
            set
            {
                _outlineColor = value;
            }
        }

        /// <summary>
        /// Fetched from StoryUIManager on every access rather than cached.
        /// </summary>
        protected T TextWidget
        {
            get
            {
                return StoryUIManager.Instance.GetSingleton<T>(true);
            }
        }

        protected override void OnTrigger(float timeSinceTrigger)
        {
            base.OnTrigger(timeSinceTrigger);

            var widget = TextWidget;
            widget.Enable = true;
            // The widget is shared, so the last event of this type to trigger sets its text,
            // shadow and outline.
            widget.Text = Text;
            widget.SetShadow(EnableShadow, ShadowColor);
            widget.SetOutline(EnableOutline, OutlineColor);
            // Alpha is set at once so the first frame starts faded: with FadeInTime 0.5, a trigger
            // 0.1 s late gives 0.2.
            widget.Alpha = GetFadePercent(timeSinceTrigger);
        }

        protected override void OnUpdateEvent(float timeSinceTrigger)
        {
            // At the end UpdateEvent passes LengthTime here, so with any fade-out the last alpha
            // is 0 before OnFinish hides the widget.
            TextWidget.Alpha = GetFadePercent(timeSinceTrigger);
        }

        protected override void OnFinish()
        {
            TextWidget.Enable = false;
        }

        protected override void OnStop()
        {
            // Unlike the other lookups this passes false and allows a null widget, which is then
            // left alone.
            var widget = StoryUIManager.Instance.GetSingleton<T>(false);
            if (widget != null)
            {
                widget.Enable = false;
            }
        }

        #region FEvent Json
        protected override void OnSetValueToJsonEvnet(JsonEvent target)
        {
            base.OnSetValueToJsonEvnet(target);

            var jsonEvent = target as JsonBaseTextEvent;
            jsonEvent.Text = Text;
            jsonEvent.FadeInTime = FadeInTime;
            jsonEvent.FadeOutTime = FadeOutTime;
            jsonEvent.EnableShadow = EnableShadow;
            jsonEvent.EnableOutline = EnableOutline;
            // Colours go through StoryUtility as strings and come back through
            // StoryUtility.StringToColor on load.
            jsonEvent.ShadowColor_Str = StoryUtility.ColorToString(ShadowColor);
            jsonEvent.OutlineColor_Str = StoryUtility.ColorToString(OutlineColor);
        }

        protected override void OnGetValueFromJsonEvent(JsonEvent source)
        {
            base.OnGetValueFromJsonEvent(source);

            var jsonEvent = source as JsonBaseTextEvent;
            // Init has already set both fades to 0.5, so these JSON values replace those defaults.
            _text = jsonEvent.Text;
            FadeInTime = jsonEvent.FadeInTime;
            FadeOutTime = jsonEvent.FadeOutTime;
            EnableShadow = jsonEvent.EnableShadow;
            EnableOutline = jsonEvent.EnableOutline;
            // An empty or missing colour string keeps the current colour, which is black from the
            // field initialiser.
            if (!string.IsNullOrEmpty(jsonEvent.ShadowColor_Str))
            {
                ShadowColor = StoryUtility.StringToColor(jsonEvent.ShadowColor_Str);
            }
            if (!string.IsNullOrEmpty(jsonEvent.OutlineColor_Str))
            {
                OutlineColor = StoryUtility.StringToColor(jsonEvent.OutlineColor_Str);
            }
        }
        #endregion
    }
}
