/*
 * Saved form of FClickGoToEvent; it carries no data of its own.
 */
using MUEngine;
using UnityEngine;
using System;

namespace MUModule.Story
{
	internal class JsonClickGoToEvent : JsonEvent
	{
		public JsonClickGoToEvent()
		{
		}

		public override System.Type GetFEventType ()
		{
			return typeof(FClickGoToEvent);
		}
	}
}
