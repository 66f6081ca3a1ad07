/*
 * Saved event with no fields; GetFEventType returns the base FEvent type.
 */
using System;

namespace MUModule.Story
{
	public class JsonPlayDialogEvent : JsonEvent
	{
		public JsonPlayDialogEvent()
		{
		}

		public override System.Type GetFEventType ()
		{
			return typeof(FEvent);
		}
	}
}
