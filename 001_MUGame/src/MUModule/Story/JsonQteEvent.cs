/*
 * Saved event with no fields; GetFEventType returns the base FEvent type.
 */
using System;

namespace MUModule.Story
{
	public class JsonQteEvent : JsonEvent
	{
		public JsonQteEvent()
		{

		}

		public override System.Type GetFEventType ()
		{
			return typeof(FEvent);
		}
	}
}
