/*
 * Saved form of FDisableDissolveAreaEvent, with no fields of its own.
 */
using System;

namespace MUModule.Story
{
	public class JsonDisableDissolveAreaEvent : JsonEvent
	{
		public JsonDisableDissolveAreaEvent()
		{
		}

		public override System.Type GetFEventType ()
		{
			return typeof(FDisableDissolveAreaEvent);
		}
	}
}
