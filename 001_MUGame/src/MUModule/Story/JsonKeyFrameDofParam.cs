/*
 * Saved form of a depth-of-field keyframe: the frame number and four floats, rebuilt into a new
 * DofParam each time Value is read.
 */
using UnityEngine;

namespace MUModule.Story
{
	public class JsonKeyFrameDofParam : JsonKeyFrame
	{
		public JsonKeyFrameDofParam()
		{
		}

		/// <summary>
		/// The keyframe is not passed to a base constructor; Frame is copied here directly,
		/// followed by the four DofParam values.
		/// </summary>
		public JsonKeyFrameDofParam(FKeyFrame<DofParam> keyFrame)
		{
			Frame = keyFrame.Frame;

			FocalDistance = keyFrame.Value.FocalDistance;
			FocalSize = keyFrame.Value.FocalSize;
			Aperture = keyFrame.Value.Aperture;
			MaxBlurSize = keyFrame.Value.MaxBlurSize;
		}

		public float FocalDistance
		{
			get;
			set;
		}

		public float FocalSize
		{
			get;
			set;
		}

		public float Aperture
		{
			get;
			set;
		}

		public float MaxBlurSize
		{
			get;
			set;
		}

		public DofParam Value
		{
			get
			{
				return new DofParam 
				{
					FocalDistance = this.FocalDistance,
					FocalSize = this.FocalSize,
					Aperture = this.Aperture,
					MaxBlurSize = this.MaxBlurSize
				};
			}
		}

		public override System.Type GetFKeyFrameType ()
		{
			return typeof(FKeyFrameDoFParam);
		}

		public override object GetValue ()
		{
			return Value;
		}
	}
}
