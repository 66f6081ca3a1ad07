/*
 * Two timeline act components that change scene presentation while they run. MUActCameraFreePos
 * takes over the main camera when triggered: it saves the camera's control flag and transform,
 * turns control off, and starts a spline-follow helper with the path and look curves anchored on
 * the owning entity. Pause, restart and seek are passed on to that helper, and destroy stops it
 * and restores the saved camera state. MUActCameraHideEntityGroup calls the scene's hide callback
 * on trigger and the matching unhide callback either once its elapsed time passes its span or on
 * destroy, with a flag so that unhide is sent at most once per hide.
 */
using MUCore;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using MUEngine;

namespace MUEngine.Implement
{
	[ActTypeName(ActType.CameraFreePos)]
	[DisplayName("摄像机FreePos")]
    [Obfuscation(Exclude = true)]
	class MUActCameraFreePos : MUActComponent
	{
        private bool mIsLookEntity = false;
        [DisplayName("相机运动位置轨迹")]
        public string PathCurveName
        {
            get { return mPathCurveName; }
            set { mPathCurveName = value; }
        }
        private string mPathCurveName = "";
        [DisplayName("相机朝向轨迹")]
        public string LookCurveName
        {
            get { return mLookCurveName; }
            set { mLookCurveName = value; }
        }
        private string mLookCurveName = "";
        [DisplayName("相机朝向目标对象")]
        public bool IsLookEntity
        {
            get { return mIsLookEntity; }
            set { mIsLookEntity = value; }
        }

        private MUCameraSpLineFollow _camCurve = null;
        private Transform cameraScene = null;
        /// <summary>
        /// Placeholder only; OnTrigger overwrites this with the camera's real position before
        /// anything reads it.
        /// </summary>
        private Vector3 initPosition = new Vector3(0f, 5f, 5f);
        private Quaternion initRotation = Quaternion.identity;
        /// <summary>
        /// Holds the camera's control flag from before the trigger, so StoFreeCamera can put back
        /// whatever state was active rather than forcing control on.
        /// </summary>
        private bool oriEnableControl = true;

		public MUActCameraFreePos() : base() { }
		protected MUActCameraFreePos(MUActCameraFreePos src) : base(src)
		{
            this.PathCurveName = src.PathCurveName;
            this.LookCurveName = src.LookCurveName;
            this.IsLookEntity = src.IsLookEntity;
		}

		public override MUActComponent CreateCopy() { return new MUActCameraFreePos(this); }

		internal override void OnTrigger()
		{
			base.OnTrigger();
			// The flag must be saved before it is cleared; if the order were swapped, restore
			// would always write false.
			oriEnableControl = MURoot.MUCamera.EnableControl;
			MURoot.MUCamera.EnableControl = false;
			cameraScene = MURoot.MUCamera.Camera.transform;
			initPosition = cameraScene.position;
			initRotation = cameraScene.rotation;
			_camCurve = MUCameraSpLineFollow.AddCameraSpLineFollow();
			if (_camCurve != null)
			{
                // The entity transform is passed as the look target only when IsLookEntity is set,
                // otherwise null.
                _camCurve.Play(mPathCurveName, mLookCurveName, Entity.GameObject.transform, IsLookEntity?Entity.GameObject.transform:null);
			}
		}

		/// <summary>
		/// Each call toggles the helper between paused and playing instead of always pausing.
		/// </summary>
		internal override void Pause()
		{
			base.Pause();
			if (_camCurve != null)
			{
                if (_camCurve.IsPause)
                {
					_camCurve.Play();
				}
                else
                {
                    _camCurve.Pause();
                }
			}
		}

		internal override void Restart()
		{
			base.Restart();
			if (_camCurve != null && _camCurve.IsPause)
			{
				_camCurve.Play();
			}
		}

		/// <summary>
		/// Camera restore runs only while cameraScene is set and then clears it, so a repeated call
		/// leaves the camera alone and only stops the helper again.
		/// </summary>
		private void StoFreeCamera()
		{
			if (_camCurve != null)
			{
				_camCurve.Stop();
			}
			if (cameraScene != null)
			{
				MURoot.MUCamera.EnableControl = oriEnableControl;
                cameraScene.position = initPosition;
                cameraScene.rotation = initRotation;
                cameraScene = null;
			}
		}

		internal override void SetLocalTime(float time)
		{
			base.SetLocalTime(time);
			if (hasTriggered && _camCurve != null)
			{
				// Converts timeline time to time since trigger: time 3.5 with TriggerTime 2 seeks
				// to 1.5, and times before the trigger clamp to 0.
				time = Mathf.Max(time - TriggerTime, 0);
				_camCurve.Pause(time);
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			StoFreeCamera();
		}

		internal override void GetResAsset(HashSet<string> setRes)
		{
		}

		internal override void PreLoad()
		{
		}
	}

    [Obfuscation(Exclude = true)]
    [ActTypeName(ActType.HideEntityGroup)]
    [DisplayName("隐藏同阵营模型")]
    class MUActCameraHideEntityGroup : MUActComponent
    {
        [DisplayName("隐藏相同(or对面)阵营")]
        public bool HideGroup
        {
            get { return mHideGroup; }
            set { mHideGroup = value; }
        }
        private bool mHideGroup = true;

        public MUActCameraHideEntityGroup() : base() { }
        protected MUActCameraHideEntityGroup(MUActCameraHideEntityGroup src) : base(src)
        {
            this.HideGroup = src.HideGroup;
        }

        public override MUActComponent CreateCopy() { return new MUActCameraHideEntityGroup(this); }

        internal override void OnTrigger()
        {
            base.OnTrigger();
            // Resets the timer so a retrigger measures its span from zero again.
            durationtm = 0;
            isHided = true;

            if (MURoot.Scene.OnHideEntityGroup != null)
            {
                MURoot.Scene.OnHideEntityGroup(Entity.ID, mHideGroup, true);
            }
        }

        internal override void GetResAsset(HashSet<string> setRes) { }

        internal override void PreLoad() { }

        private float durationtm = 0f;
        private bool isHided = true;

        public override void Update()
        {
            base.Update();
            durationtm += Time.deltaTime;

            // With TriggerTime 1 and EndTime 4 the span is 3, so hiding ends once more than 3
            // seconds have accumulated; a span of zero or less never ends here and only OnDestroy
            // unhides.
            if (durationtm > EndTime - TriggerTime  && EndTime - TriggerTime > 0f)
            {
                Enable = false;
                LifeOver = true;

                //结束隐藏
                ResumeHide();
            }
        }

        private void ResumeHide()
        {
            // The isHided guard keeps Update and OnDestroy from both sending the unhide callback.
            if (isHided)
            {
                isHided = false;
                if (MURoot.Scene.OnHideEntityGroup != null)
                {
                    MURoot.Scene.OnHideEntityGroup(Entity.ID, mHideGroup, false);
                }
            }
        }

        internal override void Pause()
        {
            base.Pause();
        }

        internal override void Restart()
        {
            base.Restart();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Covers destruction before the span elapsed, so entities hidden on trigger are not
            // left hidden.
            ResumeHide();
        }
    }
}
