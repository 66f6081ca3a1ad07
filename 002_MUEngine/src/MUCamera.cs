/*
 * Wraps a Unity camera that is created once, tagged MainCamera and kept across scene loads, and
 * hands most positioning to a GOECameraControllerComponent: look targets, distance, angles,
 * offset, gestures, scripted moves, follow and fight settings. On top of the controller it keeps
 * its own list of timed interpolations that write controller values each frame. It also adds a
 * shake along the camera's up axis to the final position, offers four distance stages, and caches
 * values to apply once on scene entry. Update refreshes the look target and advances the
 * interpolations before base.Update. LateUpdate runs base.LateUpdate and then the shake, and
 * EnableUpdate can pause both, optionally resuming after a set time.
 */
using System;
using UnityEngine;
using MUEngine.Implement;

namespace MUEngine
{
    /// <summary>
    /// The scene's main camera: a Unity camera driven by GOECameraControllerComponent (look-at,
    /// follow, orbit, pinch, swipe, scripted moves, fight mode), plus shake, smooth value changes
    /// and camera stages.
    /// </summary>
    public class MUCamera : MUCameraInstAgent
    {
        /// <summary>
        /// One running interpolation. Scalar values are lerped from From to To; vector values use
        /// From 0 and To 1 and lerp inside Apply.
        /// </summary>
        private class Tween
        {
            public float From;
            public float To;
            /// <summary>
            /// Duration in seconds; AddTween only stores tweens whose Time is above zero, so the
            /// division in UpdateTweens is never by zero.
            /// </summary>
            public float Time;
            /// <summary>
            /// Seconds accumulated from Time.deltaTime since the tween was added.
            /// </summary>
            public float Elapsed;
            /// <summary>
            /// Receives the interpolated value every frame, including the exact To value on the
            /// last frame.
            /// </summary>
            public Action<float> Apply;
        }

        // starting distances of the camera stages, nearest first
        private static readonly float[] StageDistances = { 4f, 7f, 11f, 16f };

        private readonly GOECameraControllerComponent mController;
        private GameObject mCameraObj;
        private Entity mLookAtTarget;
        private float mLookAtOffset = 0f;
        private bool mIsSmooth = true;
        private int mCamIdx = 0;
        /// <summary>
        /// Index into StageDistances, kept in range by SetCameraToStage; it starts at 1, which is 7
        /// units.
        /// </summary>
        private int mStage = 1;
        private bool mEnableUpdate = true;
        /// <summary>
        /// Time.time at which a timed pause ends; 0 means no automatic resume.
        /// </summary>
        private float mEnableUpdateTime = 0f;
        private Action<Camera> mOnMainCameraReseted;
        private readonly System.Collections.Generic.List<Tween> mTweens = new System.Collections.Generic.List<Tween>();

        /// <summary>
        /// Shake state set by Shake and consumed by UpdateShake: angular speed of the sine, peak
        /// offset, seconds at full strength, and loss of offset per second after that.
        /// </summary>
        private float mShakeSpeed;
        private float mShakeOffset;
        private float mShakeHold;
        private float mShakeDecay;
        /// <summary>
        /// Seconds since the shake started; any negative value means no shake is running.
        /// </summary>
        private float mShakeTime = -1f;
        /// <summary>
        /// Offset added to the camera position last frame, kept so it can be taken off again before
        /// the next one is added.
        /// </summary>
        private Vector3 mShakeApplied = Vector3.zero;

        /// <summary>
        /// -1 marks the cache as empty; ForceSetEnterSceneParam applies the cache only when this is
        /// zero or more, then resets it to -1.
        /// </summary>
        private float mCachedRadius = -1f;
        private float mCachedAngle;
        private Vector3 mCachedOffset;

        public MUCamera()
        {
            // The MainCamera tag lets Unity's Camera.main find this camera, and DontDestroyOnLoad
            // keeps it alive through scene changes.
            mCameraObj = new GameObject("MainCamera");
            mCameraObj.tag = "MainCamera";
            UnityEngine.Object.DontDestroyOnLoad(mCameraObj);
            mCamera = mCameraObj.AddComponent<Camera>();
            mCameraObj.AddComponent<LightFaceEffect>();
            mController = AddComponent<GOECameraControllerComponent>();
        }

        #region properties
        public LightFaceEffect LightFaceEffect
        {
            // Looked up on each access, and null when there is no camera.
            get { return mCamera != null ? mCamera.GetComponent<LightFaceEffect>() : null; }
        }

        public Action<Camera> OnMainCameraReseted
        {
            get { return mOnMainCameraReseted; }
            set { mOnMainCameraReseted = value; }
        }

        public Action<Vector3> OnMainCameraPosChange
        {
            // These callbacks are stored on the controller itself, so assigning one replaces
            // whatever the controller held.
            get { return mController.OnPosChange; }
            set { mController.OnPosChange = value; }
        }

        public Action OnCameraSwipeFinished
        {
            get { return mController.OnSwipeFinished; }
            set { mController.OnSwipeFinished = value; }
        }

        public Action OnCameraPinchFinished
        {
            get { return mController.OnPinchFinished; }
            set { mController.OnPinchFinished = value; }
        }

        public Camera MoveCamera
        {
            get { return mMoveCamera; }
            set { mMoveCamera = value; }
        }

        public Vector3 LocalPosition
        {
            get { return mCamera.transform.localPosition; }
            set { mCamera.transform.localPosition = value; }
        }

        public GameObject GameObject
        {
            get { return mCameraObj; }
        }

        public Quaternion Rotation
        {
            get { return mCamera.transform.rotation; }
            set { mCamera.transform.rotation = value; }
        }

        public float Fov
        {
            get { return mCamera.fieldOfView; }
            set { mCamera.fieldOfView = value; }
        }

        public float Near
        {
            get { return mCamera.nearClipPlane; }
            set { mCamera.nearClipPlane = value; }
        }

        public float Far
        {
            get { return mCamera.farClipPlane; }
            set { mCamera.farClipPlane = value; }
        }

        public float TargetHeight
        {
            get { return mController.TargetHeight; }
        }

        public float TargetHeightDefault
        {
            get { return mController.TargetHeightDefault; }
            set { mController.TargetHeightDefault = value; }
        }

        public float Radius
        {
            get { return mController.Distance; }
            set { mController.Distance = value; }
        }

        public float MaxRadius
        {
            get { return mController.MaxDistance; }
            set { mController.MaxDistance = value; }
        }

        /// <summary>Pitch of the camera around its target.</summary>
        public float Y
        {
            get { return mController.XAngle; }
            set { mController.XAngle = value; }
        }

        /// <summary>Yaw of the camera around its target.</summary>
        public float Angle
        {
            get { return mController.YAngle; }
            set { mController.YAngle = value; }
        }

        public override float YOffset
        {
            get { return mController.YOffSet; }
            set { mController.YOffSet = value; }
        }

        public Vector3 Offset
        {
            get { return mController.Offset; }
            set { mController.Offset = value; }
        }

        public Vector3 OffsetSmooth
        {
            set
            {
                // Both ends are fixed when the value is set. The tween then runs 0 to 1 over 0.5
                // s, or, with IsSmooth off, jumps straight to the new offset.
                Vector3 from = mController.Offset;
                Vector3 to = value;
                AddTween(0f, 1f, 0.5f, t => mController.Offset = Vector3.Lerp(from, to, t));
            }
        }

        public bool EnableTouch
        {
            get { return mController.EnableTouch; }
            set { mController.EnableTouch = value; }
        }

        public bool EnableControl
        {
            get { return mController.Enable; }
            set { mController.Enable = value; }
        }

        public Entity LookAtTarget
        {
            get { return mLookAtTarget; }
        }

        public float LookAtOffset
        {
            get { return mLookAtOffset; }
            set
            {
                // Both this field and the controller's YOffSet are written, so YOffset and
                // LookAtOffset read the same controller value only when set through here.
                mLookAtOffset = value;
                mController.YOffSet = value;
            }
        }

        public bool IsSmooth
        {
            get { return mIsSmooth; }
            set { mIsSmooth = value; }
        }

        public int CamIdx
        {
            get { return mCamIdx; }
            set { mCamIdx = value; }
        }
        #endregion

        #region look at
        public void LookAt(Entity target)
        {
            // The target is stored even when its GameObject is not there yet, so Update can bind
            // it later. A null target clears the field but leaves the controller aimed where it
            // was.
            mLookAtTarget = target;
            if (target != null && target.GameObject != null)
            {
                mController.LookAt(target.GameObject.transform);
                LightFaceEffect.LookAtTarget = target.GameObject.transform;
            }
            // the game refocuses its depth of field on the new target
            if (target != null && MURoot.GameMod != null)
            {
                MURoot.GameMod.LookAt(target);
            }
        }

        public void LookAt(Vector3 target, Vector3 lookoffset)
        {
            // Clearing the entity target stops Update from re-aiming at the previous entity on the
            // next frame.
            mLookAtTarget = null;
            mController.Offset = lookoffset;
            mController.LookAtPos(target);
        }

        public void LookAtPos(Vector3 target)
        {
            // Clearing the entity target stops Update from re-aiming at the previous entity on the
            // next frame.
            mLookAtTarget = null;
            mController.LookAtPos(target);
        }

        public void ChangeLookAt(Entity target)
        {
            ChangeLookAt(target, 0f);
        }

        /// <summary>Looks at target; with lerp &gt; 0 the look point glides from the old target over lerp seconds.</summary>
        public void ChangeLookAt(Entity target, float lerp)
        {
            if (target == null)
            {
                return;
            }
            // The look point falls back to an instant switch when there is no duration or no old
            // target position to glide from.
            if (lerp <= 0f || mLookAtTarget == null || mLookAtTarget.GameObject == null)
            {
                LookAt(target);
                return;
            }
            // The start point is a fixed snapshot, but target.Position is read again each frame,
            // so the glide follows a moving target.
            Vector3 from = mLookAtTarget.Position;
            // LookAt sets the target again when the glide ends
            mLookAtTarget = null;
            // With IsSmooth off, AddTween calls this once with t = 1, which leads straight to
            // LookAt(target). InterruptSmooth drops the glide before that call, leaving no look
            // target set.
            AddTween(0f, 1f, lerp, t =>
            {
                if (t >= 1f)
                {
                    LookAt(target);
                }
                else
                {
                    mController.LookAtPos(Vector3.Lerp(from, target.Position, t));
                }
            });
        }
        #endregion

        #region touch
        /// <summary>
        /// The gesture calls below are passed to the controller unchanged.
        /// </summary>
        public void Pinch()
        {
            mController.Pinch();
        }

        public void PinchOut(float val)
        {
            mController.PinchOut(val);
        }

        public void PinchIn(float val)
        {
            mController.PinchIn(val);
        }

        public void PinchEnd()
        {
            mController.PinchEnd();
        }

        public void Swipe(Vector2 pos)
        {
            mController.Swipe(pos);
        }

        public void OnSwipeEnd()
        {
            mController.OnSwipeEnd();
        }

        public void OnSwipeStart(Vector2 pos)
        {
            mController.OnSwipeStart(pos);
        }
        #endregion

        #region stages and smooth values
        public void SetCameraToStage(int stage)
        {
            SetCameraToStage(stage, false);
        }

        public void SetCameraToStage(int stage, bool isUseMaxDis)
        {
            // Out-of-range stages are clamped; for example, stage 7 becomes 3 and gives a distance
            // of 16, and stage -2 becomes 0 and gives 4.
            mStage = Mathf.Clamp(stage, 0, StageDistances.Length - 1);
            float dis = isUseMaxDis ? mController.MaxDistance : StageDistances[mStage];
            // The smooth path starts from the current distance and moves to the new one over 0.5
            // s.
            if (mIsSmooth)
            {
                SmoothRadius(mController.Distance, dis, 0.5f);
            }
            else
            {
                mController.Distance = dis;
            }
        }

        public int GetCurCameraStage()
        {
            return mStage;
        }

        /// <summary>
        /// Returns the first stage whose distance is at least dis, and does not change the current
        /// stage. For example, 5 gives 1 (7), 4 gives 0, and 20 gives 3 because larger values map
        /// to the farthest stage.
        /// </summary>
        public int GetStageByStartingDistance(float dis)
        {
            for (int i = 0; i < StageDistances.Length; i++)
            {
                if (dis <= StageDistances[i])
                {
                    return i;
                }
            }
            return StageDistances.Length - 1;
        }

        public void SetShift(float x, float z, float smoothTime)
        {
            // Only x and z are replaced; the offset's current y is kept.
            Vector3 to = new Vector3(x, mController.Offset.y, z);
            Vector3 from = mController.Offset;
            AddTween(0f, 1f, smoothTime, t => mController.Offset = Vector3.Lerp(from, to, t));
        }

        public void SmoothRadius(float from, float to, float smoothTime)
        {
            AddTween(from, to, smoothTime, v => mController.Distance = v);
        }

        public void SmoothY(float from, float to, float smoothTime)
        {
            AddTween(from, to, smoothTime, v => mController.XAngle = v);
        }

        public void SmoothAngle(float from, float to, float smoothTime)
        {
            AddTween(from, to, smoothTime, v => mController.YAngle = v);
        }

        public void InterruptSmooth()
        {
            // Removes every pending tween at once, whatever it drives. Values stay where the last
            // frame left them.
            mTweens.Clear();
        }

        public void EnterZoom(float zoomInRadius)
        {
            EnterZoom(zoomInRadius, 0.5f);
        }

        public void EnterZoom(float zoomInRadius, float zoomSmoothTime)
        {
            SmoothRadius(mController.Distance, zoomInRadius, zoomSmoothTime);
        }

        /// <summary>Opening shot: the camera pulls back from close to the current distance.</summary>
        public void PlayIntroAnimation()
        {
            float dis = mController.Distance;
            // With distance 10, the radius starts at 3 and grows back to 10 over 2 s. From is
            // applied only at the first UpdateTweens, so the current frame still shows 10.
            SmoothRadius(dis * 0.3f, dis, 2f);
        }

        /// <summary>Keeps radius, angle and offset to be applied when the next scene is entered.</summary>
        public void CacheValue(float radius, float angle, float ignoreSmoothWhenSpaceLt)
        {
            // Only radius and angle are stored here; the offset comes from CacheValueOffset.
            mCachedRadius = radius;
            mCachedAngle = angle;
        }

        public void CacheValueOffset(Vector3 ofs)
        {
            mCachedOffset = ofs;
        }

        public void ForceSetEnterSceneParam(bool hasLastPosition, bool ignoreSmoothWhenSpaceLt)
        {
            // The cached values apply once and only with a last position. The offset is whatever
            // CacheValueOffset last stored, a zero vector if it was never called.
            if (!hasLastPosition || mCachedRadius < 0f)
            {
                return;
            }
            // Values are written directly with no tween, so the camera jumps to them.
            mController.Distance = mCachedRadius;
            mController.YAngle = mCachedAngle;
            mController.Offset = mCachedOffset;
            mCachedRadius = -1f;
        }

        private void AddTween(float from, float to, float time, Action<float> apply)
        {
            // A zero or negative duration, or IsSmooth off, applies the end value at once and
            // stores nothing.
            if (time <= 0f || !mIsSmooth)
            {
                apply(to);
                return;
            }
            mTweens.Add(new Tween { From = from, To = to, Time = time, Elapsed = 0f, Apply = apply });
        }

        private void UpdateTweens()
        {
            // Iterating backwards lets finished tweens be removed without skipping entries. When
            // two tweens drive the same value, the earlier-added one runs last each frame, so its
            // value stands until it ends.
            for (int i = mTweens.Count - 1; i >= 0; i--)
            {
                Tween tw = mTweens[i];
                tw.Elapsed += UnityEngine.Time.deltaTime;
                // For example, with Time 0.5 and frames of 0.1 s, t goes 0.2, 0.4 … 1.0. Clamping
                // makes the last frame land exactly on To even if Elapsed passes Time.
                float t = Mathf.Clamp01(tw.Elapsed / tw.Time);
                tw.Apply(Mathf.Lerp(tw.From, tw.To, t));
                if (t >= 1f)
                {
                    mTweens.Remove(tw);
                }
            }
        }
        #endregion

        #region camera params and moves
        public void SetCameraParam(float smoothY, float smoothAngle, float smoothRadius, Vector3 shift, float shiftSmoothTime, float cameraDirection, float targetHeight, float fov)
        {
            mController.SetCameraParam(smoothY, smoothAngle, smoothRadius, shift, shiftSmoothTime, cameraDirection, targetHeight, fov);
        }

        public void RevertCameraParam(float smoothTimeFactor)
        {
            mController.RevertCameraParam(smoothTimeFactor);
        }

        public void BeginCameraMove()
        {
            mController.BeginCameraMove();
        }

        public void AddCameraPosition(float x, float y, float z, Vector3 offset, float speed, float smoothCoefficient)
        {
            mController.AddCameraPosition(x, y, z, offset, speed, smoothCoefficient);
        }

        public void EndCameraMove(float duration)
        {
            mController.EndCameraMove(duration);
        }

        public void BeginCameraFollow()
        {
            // Each shorter overload fills the missing values with 9999 and a smooth-time factor of
            // 1.
            BeginCameraFollow(9999f, 9999f, 9999f, 1f);
        }

        public void BeginCameraFollow(float angle)
        {
            BeginCameraFollow(angle, 9999f, 9999f, 1f);
        }

        public void BeginCameraFollow(float angle, float pitch)
        {
            BeginCameraFollow(angle, pitch, 9999f, 1f);
        }

        public void BeginCameraFollow(float angle, float pitch, float radius)
        {
            BeginCameraFollow(angle, pitch, radius, 1f);
        }

        public void BeginCameraFollow(float angle, float pitch, float radius, float smoothTimeFactor)
        {
            // The controller takes pitch before angle, so the two are swapped when forwarded.
            mController.BeginCameraFollow(pitch, angle, radius, smoothTimeFactor);
        }

        public void EndCameraFollow()
        {
            mController.EndCameraFollow();
        }

        public void EnableUpdate(bool enableUpdate)
        {
            EnableUpdate(enableUpdate, 0f);
        }

        /// <summary>Stops (or restarts) the camera's per-frame work; with time &gt; 0 it comes back by itself after time seconds.</summary>
        public void EnableUpdate(bool enableUpdate, float time)
        {
            mEnableUpdate = enableUpdate;
            // Timed resumption applies only to a pause. For example, pausing at Time.time 30 with
            // time 2 resumes at the first frame where Time.time is at least 32. Enabling, or
            // pausing with time 0, clears any pending resume.
            mEnableUpdateTime = !enableUpdate && time > 0f ? UnityEngine.Time.time + time : 0f;
        }

        public void SetCameraParamEx(bool isSet, float smoothY, float smoothAngle, float smoothRadius, float smoothRadiusMin, bool isShift, float shiftX, float shiftZ, float shiftSmoothTime, float cameraDirection, float targetHeight)
        {
            mController.SetCameraParamEx(isSet, smoothY, smoothAngle, smoothRadius, smoothRadiusMin, isShift, shiftX, shiftZ, shiftSmoothTime, cameraDirection, targetHeight);
        }

        public void EnterFightCameraSetting(bool isEnter)
        {
            mController.EnterFightCameraSetting(isEnter);
        }

        public void SetFightTarget(Transform target)
        {
            mController.SetFightTarget(target);
        }

        public void SetCameraSmoothMove(float smoothY, float smoothAngle, float smoothRadius, float stageCameraDefualtRotation)
        {
            mController.SetCameraSmoothMove(smoothY, smoothAngle, smoothRadius, stageCameraDefualtRotation);
        }

        public void SetVHSSpeed(float offsetX, float offsetY, float pushScreenSpeed)
        {
            // Forwards to the same controller method as SetCameraMoveSpeed.
            mController.SetCameraMoveSpeed(offsetX, offsetY, pushScreenSpeed);
        }

        public void SetCameraMoveSpeed(float horizontal, float vertical, float wheel)
        {
            mController.SetCameraMoveSpeed(horizontal, vertical, wheel);
        }

        /// <summary>The camera's forward turned by f degrees around the up axis, flattened.</summary>
        public Vector3 GetDirection(float f)
        {
            Vector3 forward = mCamera.transform.forward;
            // Dropping y keeps the direction horizontal. For example, f = 90 turns a forward of
            // (0, 0, 1) into (1, 0, 0). When the camera looks straight down, the flattened vector
            // is zero and so is the result.
            forward.y = 0f;
            return Quaternion.Euler(0f, f, 0f) * forward.normalized;
        }
        #endregion

        #region view tests
        public void SetCullingMask(int mask, bool bExclude)
        {
            // mask is a layer index, not a bit mask. For example, 5 clears or sets bit value 32.
            if (bExclude)
            {
                mCamera.cullingMask &= ~(1 << mask);
            }
            else
            {
                mCamera.cullingMask |= (1 << mask);
            }
        }

        public bool IsPosVisible(Vector3 pt)
        {
            Vector3 vp = mCamera.WorldToViewportPoint(pt);
            // Viewport x and y must be within 0..1, and z above 0 means the point is in front of
            // the camera.
            return vp.z > 0f && vp.x >= 0f && vp.x <= 1f && vp.y >= 0f && vp.y <= 1f;
        }

        public bool IsPosZVisible(Vector3 pt)
        {
            return mCamera.WorldToViewportPoint(pt).z > 0f;
        }

        public bool IsAABBVisible(Bounds b)
        {
            // visible when the box holds the camera or a corner is in view
            if (b.Contains(mCamera.transform.position))
            {
                return true;
            }
            Vector3 min = b.min;
            Vector3 max = b.max;
            for (int i = 0; i < 8; i++)
            {
                // Bits 0, 1 and 2 of i pick min or max for x, y and z. For example, i = 5 gives
                // (max.x, min.y, max.z), so the loop visits all eight corners.
                Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
                if (IsPosVisible(corner))
                {
                    return true;
                }
            }
            return false;
        }

        public Vector3 WorldToViewportPoint(Vector3 worldPoint)
        {
            return mCamera.WorldToViewportPoint(worldPoint);
        }
        #endregion

        #region shake
        public void Shake(float speed, float offset, float holdTime, float speedPerSecond)
        {
            mShakeSpeed = speed;
            mShakeOffset = offset;
            mShakeHold = holdTime;
            mShakeDecay = speedPerSecond;
            // Calling again restarts the shake at full strength, replacing any running one.
            mShakeTime = 0f;
        }

        private void UpdateShake()
        {
            Transform tm = mCamera.transform;
            // The previous frame's offset is taken off first so shakes never pile up on the
            // position.
            tm.position -= mShakeApplied;
            mShakeApplied = Vector3.zero;
            if (mShakeTime < 0f)
            {
                return;
            }
            mShakeTime += UnityEngine.Time.deltaTime;
            float amount = mShakeOffset;
            if (mShakeTime > mShakeHold)
            {
                // For example, with offset 0.2, hold 0.5 and decay 0.4, at 1.0 s the amount is 0.2
                // − 0.4 × 0.5 = 0, and the shake ends. With decay 0 the amount never drops.
                amount -= mShakeDecay * (mShakeTime - mShakeHold);
            }
            if (amount <= 0f)
            {
                mShakeTime = -1f;
                return;
            }
            // The displacement follows the camera's own up axis and swings between −amount and
            // +amount as sin(time × speed).
            mShakeApplied = tm.up * (Mathf.Sin(mShakeTime * mShakeSpeed) * amount);
            tm.position += mShakeApplied;
        }
        #endregion

        #region frame
        public void EnterScene()
        {
            // Every attached MUCameraComponent is told first; the reset callback then gets the
            // Unity camera.
            for (int i = 0; i < mListComponent.Count; i++)
            {
                MUCameraComponent comp = mListComponent[i] as MUCameraComponent;
                if (comp != null)
                {
                    comp.EnterScene();
                }
            }
            if (mOnMainCameraReseted != null)
            {
                mOnMainCameraReseted(mCamera);
            }
        }

        public override void Update()
        {
            // A timed pause ends here on the first frame at or past the stored time.
            if (!mEnableUpdate && mEnableUpdateTime > 0f && UnityEngine.Time.time >= mEnableUpdateTime)
            {
                mEnableUpdate = true;
            }
            // While paused, look target, tweens, base update and shake all stop. The last shake
            // offset stays on the position until updates resume.
            if (!mEnableUpdate)
            {
                return;
            }
            // the look target may load after LookAt was called; the light effect's fog areas, light
            // areas and depth of field follow it too
            if (mLookAtTarget != null && mLookAtTarget.GameObject != null)
            {
                mController.LookAt(mLookAtTarget.GameObject.transform);
                LightFaceEffect.LookAtTarget = mLookAtTarget.GameObject.transform;
            }
            // Tweens write controller values before base.Update, so values set this frame are in
            // place when it runs.
            UpdateTweens();
            base.Update();
        }

        public override void LateUpdate()
        {
            if (!mEnableUpdate)
            {
                return;
            }
            base.LateUpdate();
            // The shake runs after base.LateUpdate, on top of the final camera position of the
            // frame.
            UpdateShake();
        }
        #endregion
    }
}
