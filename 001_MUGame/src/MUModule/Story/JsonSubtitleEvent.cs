/*
 * Saved form of FSubtitleEvent, holding subtitle text that starts empty rather than null.
 */
using System;

namespace MUModule.Story
{
	public class JsonSubtitleEvent : JsonEvent
	{
		public JsonSubtitleEvent()
		{
			SubtitleText = string.Empty;
		}
		

		public string SubtitleText
		{
			get;
			set;
		}

		public override System.Type GetFEventType ()
		{
			return typeof(FSubtitleEvent);
		}
	}
}
