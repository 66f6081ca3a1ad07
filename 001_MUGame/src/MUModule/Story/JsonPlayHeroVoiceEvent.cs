/*
 * Saved form of FPlayHeroVoiceEvent, holding three voice asset names.
 */
using System;

namespace MUModule.Story
{
	internal class JsonPlayHeroVoiceEvent : JsonEvent
	{

		public JsonPlayHeroVoiceEvent()
		{
			// All three names start empty rather than null.
			GirlVoice = WomanVoice = ManVoice = string.Empty;
		}

		public string WomanVoice
		{
			get;
			set;
		}

		public string ManVoice
		{
			get;
			set;
		}

		public string GirlVoice
		{
			get;
			set;
		}

		public override Type GetFEventType ()
		{
			return typeof(FPlayHeroVoiceEvent);
		}
	}
}
