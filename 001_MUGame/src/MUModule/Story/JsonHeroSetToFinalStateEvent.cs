/*
 * Saved form of FHeroSetToFinalStateEvent, with no fields of its own.
 */
using System;

namespace MUModule.Story
{
	internal class JsonHeroSetToFinalStateEvent : JsonEvent
	{
		public override System.Type GetFEventType ()
		{
			return typeof(FHeroSetToFinalStateEvent);
		}
	}
}
