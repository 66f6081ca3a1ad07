/*
 * Story settings that extend StoryConfig with visibility, camera and music flags. They also hold a
 * camera pose, which SetCameraControlToFinalState applies to MURoot.MUCamera only when
 * ResetToInitCameraState is off. By default the constructor hides the hero and others and resets
 * the camera.
 */
using MUEngine;
using UnityEngine;
using LuaInterface;

namespace MUModule.Story
{
	public class LHStoryConfig : StoryConfig
	{
		public bool IsBackground
		{
			get;
			set;
		}

		public bool HideHero
		{
			get;
			set;
		}

		public bool HideOthers
		{
			get;
			set;
		}

		public bool ResetToInitCameraState
		{
			get;
			set;
		}

		public float CameraPitchAngle
		{
			get;
			set;
		}

		public float CameraCourseAngle
		{
			get;
			set;
		}

		public float CameraDistance
		{
			get;
			set;
		}


		public bool MuteBGM
		{
			get;
			set;
		}


		public LuaTable RefLuaTable;


		public LHStoryConfig()
		{
			IsBackground = false;
			HideHero = true;
			HideOthers = true;
			ResetToInitCameraState = true;
			MuteBGM = false;
		}

		public static LHStoryConfig CreateDefault()
		{
			return new LHStoryConfig ();
		}

		public override void SetCameraControlToFinalState ()
		{
			// With the default ResetToInitCameraState of true this does nothing. Otherwise
			// CameraPitchAngle goes to Angle, CameraCourseAngle to Y and CameraDistance to Radius,
			// and each is 0 unless set.
			if (!ResetToInitCameraState) 
			{
				MURoot.MUCamera.Angle = CameraPitchAngle;
				MURoot.MUCamera.Y = CameraCourseAngle;
				MURoot.MUCamera.Radius = CameraDistance;
			}
		}
	}
}
