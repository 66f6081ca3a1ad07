/*
 * Saved form of FCenterTextEvent. Width defaults to 840, matching the event's own default.
 */
using UnityEngine;

namespace MUModule.Story
{
	internal class JsonCenterTextEvent : JsonBaseTextEvent
	{
		public JsonCenterTextEvent()
		{
			Width = 840f;
		}

		public float OffsetY
		{
			get;
			set;
		}

		public float Width
		{
			get;
			set;
		}

		public override System.Type GetFEventType ()
		{
			return typeof(FCenterTextEvent);
		}
	}
}
