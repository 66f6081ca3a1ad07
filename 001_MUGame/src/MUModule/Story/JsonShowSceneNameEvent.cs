/*
 * Saved form of FShowSceneNameEvent: the sprite asset name and the fade times. Here the fades
 * default to 0, while the event itself defaults them to 1 second each.
 */
using System;
using MUEngine;
using UnityEngine;

namespace MUModule.Story
{
	internal class JsonShowSceneNameEvent : JsonEvent
	{
		public JsonShowSceneNameEvent()
		{
			
		}

		public float FadeInTime
		{
			get;
			set;
		}

		public float FadeOutTime
		{
			get;
			set;
		}

		public string SpriteAssetName
		{
			get;
			set;
		}

		public override System.Type GetFEventType ()
		{
			return typeof(FShowSceneNameEvent);
		}
	}
}
