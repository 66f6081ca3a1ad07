/*
 * Saved form of FAdvancedDofEvent: depth-of-field keyframes plus a force flag and a focal actor
 * ID.
 */
using System;
using System.Collections.Generic;

namespace MUModule.Story
{
	internal class JsonAdvancedDofEvent : JsonKeyFrameEvent
	{
		public JsonAdvancedDofEvent()
		{
			FocalActorID = -1;
			KeyFrames = new List<JsonKeyFrameDofParam> ();
		}

		public List<JsonKeyFrameDofParam> KeyFrames
		{
			get;
			set;
		}

		public bool ForceEnable 
		{
			get;
			set;
		}

		public int FocalActorID
		{
			get;
			set;
		}

		public override System.Type GetFEventType ()
		{
			return typeof(FAdvancedDofEvent);
		}
	}
}
