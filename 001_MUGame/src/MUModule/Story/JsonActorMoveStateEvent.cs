/*
 * Saved form of FActorMoveStateEvent, holding one integer State.
 */
using System;

namespace MUModule.Story
{
	internal class JsonActorMoveStateEvent : JsonEvent
	{
		public int State { get; set; }

		public override System.Type GetFEventType ()
		{
			return typeof(FActorMoveStateEvent);
		}
	}
}
