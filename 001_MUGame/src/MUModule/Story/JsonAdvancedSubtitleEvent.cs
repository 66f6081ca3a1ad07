/*
 * Saved form of FAdvancedSubtitleEvent. It has the same outline and shadow defaults, the vertical
 * offset, and SubtitleText as a second name for Text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUModule.Story
{
	internal class JsonAdvancedSubtitleEvent : JsonBaseTextEvent
	{
		public JsonAdvancedSubtitleEvent ()
		{
			EnableShadow = EnableOutline = true;
			// The chained assignment sets both colour strings to black at 75% alpha.
			string resetColorStr = (ShadowColor_Str = OutlineColor_Str = StoryUtility.ColorToString(new Color (0, 0, 0, 0.75f)));
		}

		public string SubtitleText
		{
			get
			{
				return this.Text;
			}
			set
			{
				this.Text = value;
			}
		}

		public int YOffset
		{
			get;
			set;
		}

		public override Type GetFEventType ()
		{
			return typeof(FAdvancedSubtitleEvent);
		}

		/// <summary>
		/// Because SubtitleText is Text, the list holds the same string twice.
		/// </summary>
		public override List<string> GetI18nText ()
		{
			List<string> returnValue = new List<string> ();
			returnValue.Add (Text);
			returnValue.Add (SubtitleText);
			return returnValue;
		}

		public override bool ReplaceI18nText (Dictionary<string, string> i18nTextDict)
		{
			bool returnValue = false;
			string replace = null;
			if (i18nTextDict.TryGetValue (Text, out replace)) 
			{
				Text = replace;
				returnValue = true;
			}

			// Since SubtitleText is Text, after the first replacement this looks up the new text.
			if (i18nTextDict.TryGetValue (SubtitleText, out replace)) {
				SubtitleText = replace;
				returnValue = true;
			}
			return returnValue;
		}
	}
}
