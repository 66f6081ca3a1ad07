/*
 * Adds the text fields shared by text events and makes Text the one translatable string.
 * GetI18nText returns it alone, and ReplaceI18nText swaps it for the translation keyed by the text
 * itself.
 */
using System.Collections.Generic;

namespace MUModule.Story
{
    /// <summary>
    /// A text event as stored in JSON: the text, its fades, and its shadow and outline, colours
    /// as StoryUtility strings.
    /// </summary>
    public abstract class JsonBaseTextEvent : JsonEvent
    {
        protected JsonBaseTextEvent()
        {
            // Empty rather than null, since a null Text would make the TryGetValue lookup throw.
            Text = string.Empty;
        }

        public string Text
        {
            get;
            set;
        }

        public float FadeInTime
        {
            get;
            set;
        }

        public float FadeOutTime
        {
            get;
            set;
        }

        public bool EnableShadow
        {
            get;
            set;
        }

        public bool EnableOutline
        {
            get;
            set;
        }

        public string ShadowColor_Str
        {
            get;
            set;
        }

        public string OutlineColor_Str
        {
            get;
            set;
        }

        public override List<string> GetI18nText()
        {
            List<string> returnValue = new List<string>();
            returnValue.Add(Text);
            return returnValue;
        }

        public override bool ReplaceI18nText(Dictionary<string, string> i18nTextDict)
        {
            string replace = null;
            // A text missing from the dictionary stays as it is and the result is false, e.g. a
            // line with no translation.
            if (i18nTextDict.TryGetValue(Text, out replace))
            {
                Text = replace;
                return true;
            }
            return false;
        }
    }
}
