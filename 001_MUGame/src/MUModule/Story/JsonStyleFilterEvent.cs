/*
 * Saved form of FStyleFilterEvent, holding one filter image name that starts empty.
 */
using System;

namespace MUModule.Story
{
	internal class JsonStyleFilterEvent : JsonEvent
	{
		public JsonStyleFilterEvent()
		{
			FilterImageName = string.Empty;
		}

		public string FilterImageName { get; set; }

		public override System.Type GetFEventType ()
		{
			return typeof(FStyleFilterEvent);
		}
	}
}
