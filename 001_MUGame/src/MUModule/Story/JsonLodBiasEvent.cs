/*
 * Saved form of FLodBiasEvent, holding one float LodBias.
 */
using System;

namespace MUModule.Story
{
	internal class JsonLodBiasEvent : JsonEvent
	{
		public float LodBias { get; set; }

		public override System.Type GetFEventType ()
		{
			return typeof(FLodBiasEvent);
		}
	}
}
