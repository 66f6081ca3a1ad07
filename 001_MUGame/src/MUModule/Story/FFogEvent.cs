/*
 * Keyframed scene fog. FFogEvent blends a colour and six float settings between keyframes and
 * writes them to the LightFaceEffect. JsonFogEvent and JsonKeyFrameFog hold the saved form, with
 * the colour as a string and the floats copied as they are, and FKeyFrameFog turns a keyframe into
 * that form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUModule.Story
{
	// FEvent
	/// <summary>
	/// Moves the scene fog between its keyframes; the story's FogRecord puts it back afterwards.
	/// </summary>
	public class FFogEvent : FKeyFrameEvent<FFogParam>
	{
		/// <summary>
		/// Mathf.Lerp, like Color.Lerp, clamps t to 0..1; for example, FogStart going from 10 to 30
		/// at t = 0.5 gives 20.
		/// </summary>
		protected override FFogParam Lerp (FFogParam from, FFogParam to, float t)
		{
			return new FFogParam () {
				FogColor = Color.Lerp (from.FogColor, to.FogColor, t),
				FogIntensity = Mathf.Lerp (from.FogIntensity, to.FogIntensity, t),
				FogStart = Mathf.Lerp (from.FogStart, to.FogStart, t),
				FogEnd = Mathf.Lerp (from.FogEnd, to.FogEnd, t),
				FogYStart = Mathf.Lerp (from.FogYStart, to.FogYStart, t),
				FogFadeStart = Mathf.Lerp (from.FogFadeStart, to.FogFadeStart, t),
				FogFadeEnd = Mathf.Lerp (from.FogFadeEnd, to.FogFadeEnd, t)
			};
		}

		protected override void ApplyValue (FFogParam value)
		{
			// Without a LightFaceEffect in the scene the frame does nothing. Unlike
			// FDayAndNightEvent, this sets no shader globals.
			var lightEffect = StoryUtility.GetLightFaceEffect ();
			if (lightEffect == null)
				return;
			lightEffect.FogColor = value.FogColor;
			lightEffect.FogIntensity = value.FogIntensity;
			lightEffect.FogStart = value.FogStart;
			lightEffect.FogEnd = value.FogEnd;
			lightEffect.FogYStart = value.FogYStart;
			lightEffect.FogFadeStart = value.FogFadeStart;
			lightEffect.FogFadeEnd = value.FogFadeEnd;
		}

		protected override System.Type OnGetJsonEventType ()
		{
			return typeof(JsonFogEvent);
		}
	}

	// Json
	public class JsonFogEvent : JsonKeyFrameEvent
	{
		public JsonFogEvent()
		{
			// Starts with an empty list, so a new instance has no null KeyFrames.
			KeyFrames = new List<JsonKeyFrameFog> ();
		}

		public List<JsonKeyFrameFog> KeyFrames
		{
			get;
			set;
		}

		public override System.Type GetFEventType ()
		{
			return typeof(FFogEvent);
		}
	}

	// FKeyFrame
	public class FKeyFrameFog : FKeyFrame<FFogParam>
	{
		public override JsonKeyFrame ToJsonKeyFrame ()
		{
			return new JsonKeyFrameFog(this);
		}
	}

	// JsonKeyFrame
	public class JsonKeyFrameFog : JsonKeyFrame
	{
		public JsonKeyFrameFog()
		{
			// Only the colour needs a default here; the float properties start at 0.
			FogColor 			= StoryUtility.ColorToString (Color.white);
		}

		public JsonKeyFrameFog(FKeyFrameFog keyFrame)
			:base(keyFrame)
		{
			// Only the colour goes through a string conversion; the floats are copied directly.
			C_FogColor = 		keyFrame.Value.FogColor;
			FogIntensity = 		keyFrame.Value.FogIntensity;
			FogStart 	= 		keyFrame.Value.FogStart;
			FogEnd 		= 		keyFrame.Value.FogEnd;
			FogYStart 	= 		keyFrame.Value.FogYStart;
			FogFadeStart = 		keyFrame.Value.FogFadeStart;
			FogFadeEnd 	= 		keyFrame.Value.FogFadeEnd;
		}


		public string FogColor
		{
			get;
			set;
		}

		private Color C_FogColor
		{
			get
			{
				return StoryUtility.StringToColor (FogColor);
			}
			set
			{
				FogColor = StoryUtility.ColorToString (value);
			}
		}


		public float FogIntensity
		{
			get;
			set;
		}

		public float FogStart
		{
			get;
			set;
		}

		public float FogEnd
		{
			get;
			set;
		}

		public float FogYStart
		{
			get;
			set;
		}

		public float FogFadeStart
		{
			get;
			set;
		}

		public float FogFadeEnd
		{
			get;
			set;
		}


		/// <summary>
		/// Rebuilds the param on every read, parsing FogColor again.
		/// </summary>
		public FFogParam Value
		{
			get
			{
				return new FFogParam () {
					FogColor = C_FogColor,
					FogIntensity = FogIntensity,
					FogStart = FogStart,
					FogEnd = FogEnd,
					FogYStart = FogYStart,
					FogFadeStart = FogFadeStart,
					FogFadeEnd = FogFadeEnd
				};
			}
		}

		public override Type GetFKeyFrameType ()
		{
			return typeof(FKeyFrameFog);
		}

		public override object GetValue ()
		{
			return Value;
		}
	}
}
