/*
 * Keyframed animation of the scene's day/night colours. FDayAndNightEvent blends five colours
 * between keyframes and writes the result to the LightFaceEffect, to global shader colours and to
 * the skybox tint. JsonDayAndNightEvent and JsonKeyFrameDayNight hold the same data with each
 * colour stored as a string, and FKeyFrameDayNight converts a keyframe into that form. GetCurrent
 * and Apply are internal and static, so they can be called without an event instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUModule.Story
{
	// FEvent
	/// <summary>
	/// Moves the day/night light colours between its keyframes; the story's DayAndNightRecord puts
	/// them back afterwards.
	/// </summary>
	public class FDayAndNightEvent : FKeyFrameEvent<FDayAndNightParam>
	{
		private const string SKY_TINT = "_Tint";

		/// <summary>
		/// Each channel is blended on its own by Color.Lerp, which clamps t to 0..1; for example, t
		/// = 0.25 from black to white gives (0.25, 0.25, 0.25, 1).
		/// </summary>
		protected override FDayAndNightParam Lerp (FDayAndNightParam from, FDayAndNightParam to, float t)
		{
			return new FDayAndNightParam () {
				Diffuse = Color.Lerp (from.Diffuse, to.Diffuse, t),
				Specular = Color.Lerp (from.Specular, to.Specular, t),
				SkyColor = Color.Lerp (from.SkyColor, to.SkyColor, t),
				SunColor = Color.Lerp (from.SunColor, to.SunColor, t),
				FogColor = Color.Lerp (from.FogColor, to.FogColor, t)
			};
		}

		protected override void ApplyValue (FDayAndNightParam value)
		{
			Apply (value);
		}

		/// <summary>
		/// The colours as the scene's LightFaceEffect holds them now; null without one.
		/// </summary>
		internal static FDayAndNightParam GetCurrent ()
		{
			// Reads the same five fields that Apply writes.
			var lightEffect = StoryUtility.GetLightFaceEffect ();
			if (lightEffect == null)
				return null;
			return new FDayAndNightParam () {
				Diffuse = lightEffect.DifuseEnd,
				Specular = lightEffect.SpecEnd,
				SkyColor = lightEffect.SkyColor,
				SunColor = lightEffect.SunEnd,
				FogColor = lightEffect.NightFog
			};
		}

		/// <summary>
		/// Stores the colours on the LightFaceEffect and hands them to the shaders and the sky box.
		/// </summary>
		internal static void Apply (FDayAndNightParam value)
		{
			var lightEffect = StoryUtility.GetLightFaceEffect ();
			if (lightEffect == null)
				return;
			lightEffect.DifuseEnd = value.Diffuse;
			lightEffect.SpecEnd = value.Specular;
			lightEffect.SkyColor = value.SkyColor;
			lightEffect.SunEnd = value.SunColor;
			lightEffect.NightFog = value.FogColor;
			// The sky colour is not sent as a global; it goes only to the skybox material's _Tint,
			// and that step is skipped when the scene has no skybox.
			Shader.SetGlobalColor ("_DiffuseEnd", value.Diffuse);
			Shader.SetGlobalColor ("_SpecEnd", value.Specular);
			Shader.SetGlobalColor ("_SunEnd", value.SunColor);
			Shader.SetGlobalColor ("_FogColor", value.FogColor);
			if (RenderSettings.skybox != null)
				RenderSettings.skybox.SetColor (SKY_TINT, value.SkyColor);
		}

		protected override System.Type OnGetJsonEventType ()
		{
			return typeof(JsonDayAndNightEvent);
		}
	}

	// Json
	public class JsonDayAndNightEvent : JsonKeyFrameEvent
	{
		public JsonDayAndNightEvent()
		{
			// Starts with an empty list, so a new instance has no null KeyFrames.
			KeyFrames = new List<JsonKeyFrameDayNight> ();
		}

		public List<JsonKeyFrameDayNight> KeyFrames
		{
			get;
			set;
		}

		public override System.Type GetFEventType ()
		{
			return typeof(FDayAndNightEvent);
		}
	}

	// FKeyFrame
	public class FKeyFrameDayNight : FKeyFrame<FDayAndNightParam>
	{
		public override JsonKeyFrame ToJsonKeyFrame ()
		{
			return new JsonKeyFrameDayNight(this);
		}
	}

	// JsonKeyFrame
	public class JsonKeyFrameDayNight : JsonKeyFrame
	{
		public JsonKeyFrameDayNight()
		{
			// The chained assignment starts all five colour strings as white, in StoryUtility's
			// string form.
			FogColor 			= 
			SkyColor 			= 
			SunColor 			= 
			Specular 			= 
			Diffuse = StoryUtility.ColorToString (Color.white);
		}

		/// <summary>
		/// Each colour is converted to its string form through the private C_ setters.
		/// </summary>
		public JsonKeyFrameDayNight(FKeyFrameDayNight keyFrame)
			:base(keyFrame)
		{
			C_Diffuse		= keyFrame.Value.Diffuse;
			C_Specular 		= keyFrame.Value.Specular;
			C_SkyColor 		= keyFrame.Value.SkyColor;
			C_SunColor 		= keyFrame.Value.SunColor;
			C_FogColor 		= keyFrame.Value.FogColor;
		}


		public string Diffuse
		{
			get;
			set;
		}

		/// <summary>
		/// The C_ accessors convert between the stored string and a Color through StoryUtility; the
		/// public string properties carry the data.
		/// </summary>
		private Color C_Diffuse
		{
			get
			{
				return StoryUtility.StringToColor (Diffuse);
			}
			set
			{
				Diffuse = StoryUtility.ColorToString (value);
			}
		}

		public string Specular
		{
			get;
			set;
		}

		private Color C_Specular
		{
			get
			{
				return StoryUtility.StringToColor (Specular);
			}
			set
			{
				Specular = StoryUtility.ColorToString (value);
			}
		}

		public string SkyColor
		{
			get;
			set;
		}

		private Color C_SkyColor
		{
			get
			{
				return StoryUtility.StringToColor (SkyColor);
			}
			set
			{
				SkyColor = StoryUtility.ColorToString (value);
			}
		}

		public string SunColor {
			get;
			set;
		}

		private Color C_SunColor
		{
			get
			{
				return StoryUtility.StringToColor (SunColor);
			}
			set
			{
				SunColor = StoryUtility.ColorToString (value);
			}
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

		/// <summary>
		/// Builds a fresh FDayAndNightParam on every read, parsing all five strings again.
		/// </summary>
		public FDayAndNightParam Value
		{
			get
			{
				return new FDayAndNightParam () {
					Diffuse = C_Diffuse,
					Specular = C_Specular,
					SkyColor = C_SkyColor,
					SunColor = C_SunColor,
					FogColor = C_FogColor
				};
			}
		}

		public override Type GetFKeyFrameType ()
		{
			return typeof(FKeyFrameDayNight);
		}

		/// <summary>
		/// Hands the parsed colours to the base class as an object.
		/// </summary>
		public override object GetValue ()
		{
			return Value;
		}
	}
}
