/*
 * Runs an orbit camera around a look-at point, which is either a Transform or a fixed position,
 * using three eased quantities: distance, pitch (X angle) and yaw (Y angle). Each quantity keeps a
 * preferred value (Record), the applied value (Current) and a goal (Next). Every LateUpdate runs
 * these steps in a fixed order: the scripted keyframe state machine, follow goals, the delayed
 * smooth move, easing of Current toward Next, fight-focus yaw, pivot height, ground and
 * obstruction raycasts that shorten the distance, and finally placing the camera. Pinch and swipe
 * input write all three values directly and suspend easing of the touched quantities while the
 * gesture lasts. Scripted moves queued through BeginCameraMove, AddCameraPosition and
 * EndCameraMove interpolate Current values along a constant-acceleration path and then revert to
 * the view captured before the first move.
 */
using MUEngine.Interface;
using System;
using MUCommon;
using MUEngine.AbandonableObject;
using MUEngine.Main;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
namespace MUEngine.Implement
{
    /// <summary>
    /// Start must run before LateUpdate does useful work, because init creates the three
    /// CameraParamEx objects that nearly every method dereferences.
    /// </summary>
    class GOECameraControllerComponent : MUCameraComponent
    {
        protected bool mEnableTouch = true;

        private bool mInited = false;

        /// <summary>
        /// Selects where mTargetPos reads from: the live mTarget position, or the stored
        /// mTargetPosSign point.
        /// </summary>
        private enum LockAtType
        {
            Target,
            TargetPos
        }
        private LockAtType mLookAtType = LockAtType.Target;

        /// <summary>
        /// Smallest allowed clearance between the camera and the surface hit by a downward ray.
        /// Together with mTargetHeightDefault it also sets how far below the pivot the camera may
        /// drop at negative pitch.
        /// </summary>
        protected float mCameraMinHeight = 0.75f;
        /// <summary>
        /// Fixed look-at point for TargetPos mode. In that mode a value of exactly Vector3.zero
        /// makes LateUpdate skip the frame.
        /// </summary>
        protected Vector3 mTargetPosSign;
        //the target of camera
        protected Transform mTarget = null;

        /*the height of target
         * |       default distance   max distance     |
         * |<----------•-------------------------------|mTargetHeight
         * |                            |              |
         * |                            •              |
         * |                           /               |
         * |                          /                |mTargetHeightOffset
         * |                         / xAngle          |
         * |                        /                  |
         * |                       /______minlimit     |
         * |                      /                    |
         * |                     /xAngle               |
         * |                    /                      |
         * |--------------------|mCameraMinHeigt      mTargetHeightDefult
         * |                    .
         * |---------------------min distance
         */
        protected float mTargetHeight = 1.4f;
        /// <summary>
        /// Pivot height at minimum distance; the pivot rises by up to mTargetHeightOffset as the
        /// distance approaches its maximum.
        /// </summary>
        protected float mTargetHeightDefault = 1.4f;
        protected float mTargetHeightOffset = 0.6f;
        /// <summary>
        /// Subtracted from the camera's height above the target, so a positive value lowers the
        /// camera while it keeps the same distance along its view direction.
        /// </summary>
        protected float mTargetYOffset = 0;//between camera pos and lookat target
        /// <summary>
        /// Resolved through MURoot on every access; LateUpdate returns early whenever it is null.
        /// </summary>
        protected Transform mCamera { get { return MURoot.MUCamera.Camera.transform; } }//main camera of scene

        /// <summary>
        /// One controlled camera quantity. Record is the preferred value that collision shortening
        /// returns to, Current is what is applied this frame, and Next is the goal Current eases
        /// toward at Speed per second. InputSpeed scales touch deltas. All four value setters pass
        /// through isValueValid.
        /// </summary>
        private class CameraParamEx
        {
            public bool IsAngle;
            /// <summary>
            /// When false, every value setter discards writes, so the quantity stays frozen at
            /// whatever it held beforehand.
            /// </summary>
            public bool Enable;
            public bool Limit;

            public float Max;
            public float Min;

            private float mDefault;
            public float Default
            {
                get { return mDefault; }
                set
                {
                    if (!isValueValid(ref value)) return;
                    mDefault = value;
                }
            }
            private float mRecord;
            public float Record
            {
                get { return mRecord; }
                set
                {

                    if (!isValueValid(ref value)) return;
                    mRecord = value;
                }
            }
            private float mCurrent;
            public float Current
            {
                get { return mCurrent; }
                set
                {

                    if (!isValueValid(ref value)) return;
                    mCurrent = value;
                }
            }
            private float mNext;
            public float Next
            {
                get { return mNext; }
                set
                {

                    if (!isValueValid(ref value)) return;
                    mNext = value;
                }
            }

            public float Speed;
            public float InputSpeed;

            /// <summary>
            /// Returns false only when the quantity is disabled; otherwise it clamps v by reference
            /// into Min..Max (when Limit is set) and returns true, so an out-of-range write is
            /// stored at the bound rather than rejected. Example with pitch Min -50 and Max 89: v =
            /// 100 gives DeltaAngle(100, 89) = -11, which is below zero, so 89 is stored.
            /// </summary>
            private bool isValueValid(ref float v)
            {
                if (!Enable) return false;

                if (!Limit) return true;

                if (IsAngle)
                {
                    // Angles are compared by their shortest signed difference, so 320 counts as
                    // -40 and passes. A value more than 180 degrees from a bound is judged from
                    // the other side: v = 200 gives DeltaAngle(-50, 200) = -110 and snaps to Min.
                    if (Mathf.DeltaAngle(Min, v) < 0)
                    {
                        v = Min;
                        return true;
                    }

                    if (Mathf.DeltaAngle(v, Max) < 0)
                    {
                        v = Max;
                        return true;
                    }
                }
                else
                {
                    if (Min > v)
                    {
                        v = Min;
                        return true;
                    }

                    if (Max < v)
                    {
                        v = Max;
                        return true;
                    }
                }

                return true;
            }
        };

        private CameraParamEx mDistance;
        /// <summary>
        /// Pitch, limited to Min..Max. Min is lowered automatically when the distance is forced to
        /// its minimum near the ground.
        /// </summary>
        private CameraParamEx mXAngle;
        /// <summary>
        /// Yaw, unlimited; its Min and Max stay at zero and are never consulted.
        /// </summary>
        private CameraParamEx mYAngle;


        //Offset of camera in local axis
        protected Vector3 mOffset;

        //smooth or not
        protected bool mIsSmooths = true;
        protected int mSmoohType = 0;

        /// <summary>
        /// Layers hit by every ground and obstruction raycast; filled in init.
        /// </summary>
        protected int mLayMask = 0;


        //the param of follow function
        private float mSmoothMoveDis = -1f;
        /// <summary>
        /// -1 marks "not requested" for each smooth-move value, so a requested value of exactly -1
        /// is treated as unset by updateSmoothMove.
        /// </summary>
        private float mSmoothMoveXAngle = -1f;
        private float mSmoothMoveYAngle = -1f;

        protected bool mPinch = false;
        protected Vector2 mSwipeStart = new Vector2(0, 0);
        protected bool mSwipe = false;

        /// <summary>
        /// Invoked with the new camera position, and only on frames where the position actually
        /// changed.
        /// </summary>
        public Action<Vector3> OnPosChange;
        public Action OnSwipeFinished;
        public Action OnPinchFinished;

        protected Transform mFocusTarget;//other target which camera want to focus, like a boss
        /// <summary>
        /// Game time before which updateFocusTarget does not run; touch input and fight entry push
        /// it FocusTime seconds ahead.
        /// </summary>
        protected float mFocusDelay;

        protected bool mFightPoint = false;
        protected bool mEnterFight = false;
        protected float mPreFightDistance = 0f;
        protected float mFightDistance = 0f;
        protected static float FocusTime = 3f;
        protected float mPreFightEnterSpeed = 0f;
        protected float mFightEnterSpeed = 0f;

        //the param for follow function
        protected bool mFollowEnable = false;
        /// <summary>
        /// checkFollow waits until this game time; zero means no wait. It is set 2 seconds ahead
        /// when a pinch or swipe ends.
        /// </summary>
        protected float mFollowDelayTime = 0f;
        protected float mFollowX = 0f;
        protected float mFollowY = 0;
        protected float mFollowDistance = 0;
        protected float mFollowSpeed = 1f;

        /// <summary>
        /// Speeds saved by BeginCameraFollow; -1 means nothing has been saved yet, and
        /// resetPreFollow then does nothing.
        /// </summary>
        protected float mPreFollowSSpd = -1;
        protected float mPreFollowVSpd = -1;
        protected float mPreFollowHSpd = -1;

        public bool Inited { get { return mInited && mCamera != null; } }

        public bool EnableTouch
        {
            get { return mEnableTouch; }
            set { mEnableTouch = value; }
        }

        /// <summary>
        /// In Target mode with a null mTarget this falls back to mTargetPosSign.
        /// </summary>
        protected Vector3 mTargetPos
        {
            get
            {

                if (mLookAtType == LockAtType.Target && mTarget != null)
                {
                    return mTarget.position;
                }
                return mTargetPosSign;
            }

        }

        /// <summary>
        /// Looks up the Camera component on every get and set.
        /// </summary>
        public float Fov
        {
            get { return mCamera.GetComponent<Camera>().fieldOfView; }
            set { mCamera.GetComponent<Camera>().fieldOfView = value; }
        }
        public float TargetHeight
        {
            get { return mTargetHeight; }
        }
        /// <summary>
        /// Rescales the clearance and the pivot lift in proportion to the default height, keeping
        /// the base ratios of 0.75 and 0.6 to 1.4. Example: 2.8 gives a minimum height of 1.5 and
        /// an offset of 1.2.
        /// </summary>
        public float TargetHeightDefault
        {
            get { return mTargetHeightDefault; }
            set
            {
                mTargetHeightDefault = value;
                mCameraMinHeight = value * 0.75f / 1.4f;
                mTargetHeightOffset = value * 0.6f / 1.4f;
            }
        }
        public float Distance
        {
            get { return mDistance.Current; }
            // The chained assignment hands the same raw value to each setter, and each setter
            // clamps it independently. With Max 20, assigning 25 stores 20 in all three.
            set { mDistance.Record = mDistance.Current = mDistance.Next = value; }
        }

        public float MaxDistance
        {
            get { return mDistance.Max; }
            set { mDistance.Max = value; }
        }

        public float XAngle
        {
            get { return mXAngle.Current; }
            set
            {
                // Converts a 0..360 Euler pitch to a signed one before clamping, e.g. 350 becomes
                // -10 and lies inside -50..89.
                if (value > mXAngle.Max)
                {
                    value -= 360;
                }
                mXAngle.Record = mXAngle.Current = mXAngle.Next = value;
            }
        }

        public float YAngle
        {
            get { return mYAngle.Current; }
            set { mYAngle.Record = mYAngle.Current = mYAngle.Next = value; }
        }
        public float YOffSet
        {
            get { return mTargetYOffset; }
            set { mTargetYOffset = value; }
        }
        public Vector3 Offset
        {
            get { return mOffset; }
            set { mOffset = value; }
        }

        public override void Start()
        {
            base.Start();
            init();
        }

        /// <summary>
        /// Order matters in the steps below. Easing runs before the collision checks so that checks
        /// see this frame's values. The raycast probes run after adjustTargetHeight because they
        /// depend on mTargetHeight. checkHit runs last so an obstruction always wins over any other
        /// distance change before the camera is placed.
        /// </summary>
        public override void LateUpdate()
        {
            base.LateUpdate();

            if (!Enable) return;

            if (mCamera == null)
                return;

            // Nothing to orbit: skip the frame rather than place the camera around an undefined
            // point.
            if (mTarget == null && mLookAtType == LockAtType.Target)
                return;

            if (mTargetPosSign == Vector3.zero && mLookAtType == LockAtType.TargetPos)
                return;


            // The scripted state machine writes Current values directly and places the camera
            // itself; the steps that follow can still adjust the result.
            if (mStateMoveEnable)
            {
                UpdateOld();
            }

            // Follow goals are not applied during a gesture, so touch input is not immediately
            // pulled back.
            if (!mPinch && !mSwipe)
            {
                checkFollow();
            }

            if (mSmoothMoveCheck && mSmoothMoveDelay < Time.time)
            {
                updateSmoothMove();
            }

            if (!mPinch)
            {
                // 只有缩放结束才允许拉回（优先级高与俯视）
                updateCameraParam(mDistance);
            }

            // Fight focus only steers Next values, so easing applies it gradually on the following
            // frames.
            if (mFightPoint && mFocusDelay < Time.time)
            {
                updateFocusTarget();
            }

            // Swipe writes pitch and yaw directly, so easing them during the swipe would fight the
            // finger.
            if (!mSwipe)
            {
                updateCameraParam(mXAngle);
                updateCameraParam(mYAngle);
            }

            adjustTargetHeight(mDistance.Current);

            // When the ground is too close, needReduceDistance has already set a shorter distance
            // goal, and the pitch-based adjustment is skipped for this frame.
            if (!needReduceDistance())
            {
                checkDistanceAboutXAngle();
            }
            checkHit();

            updateCameraPos();

        }
        internal override void EnterScene()
        {
            base.EnterScene();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }


        /// <summary>
        /// Restores all defaults. mTargetHeight is left at 2 and is recomputed from the distance on
        /// the first LateUpdate. The layer mask is OR-ed, so calling init again keeps the same
        /// bits.
        /// </summary>
        private void init()
        {
            mCameraMinHeight = 0.75f;
            mTargetHeight = 1.4f;
            mTargetHeightDefault = 1.4f;
            mTargetHeightOffset = 0.6f;
            mTargetHeight = 2;
            //setting the parameters which will be used in camera move
            initCameraParam();

            //the offset of camera in local axis
            mOffset = Vector3.zero;

            //the flag of smooth effect
            mIsSmooths = true;
            mSmoohType = 0;

            mLayMask |= (1 << RenderLayerDef.RL_COLLIDER);
            mLayMask |= (1 << RenderLayerDef.RL_WALK_SURFACE);

            mFightPoint = false;
            mPreFightDistance = 0f;
            mFightDistance = 0f;

            //the parameter of follow move
            mFollowEnable = false;
            mFollowX = 0f;
            mFollowY = 0f;
            mFollowDistance = 0f;
            mFollowSpeed = 1f;

            mInited = true;
        }
        #region//////////////////////Camera param Inner opreation/////////////////////////
        //parameters of camera move will be set here
        private void initCameraParam()
        {
            // Enable, Limit, Max and Min are set before the values because the setters discard
            // writes while Enable is still false (its default) and clamp using Limit, Min and Max.
            mDistance = new CameraParamEx();
            mDistance.IsAngle = false;
            mDistance.Enable = true;
            mDistance.Limit = true;
            mDistance.Max = 20f;
            mDistance.Min = 1.5f;
            mDistance.Default = 8f;
            mDistance.Record = 8f;
            mDistance.Current = 8f;
            mDistance.Next = 8f;
            mDistance.InputSpeed = 0.0112f;
            mDistance.Speed = 0.007f;

            mXAngle = new CameraParamEx();
            mXAngle.IsAngle = true;
            mXAngle.Enable = true;
            mXAngle.Limit = true;
            mXAngle.Max = 89f;
            mXAngle.Min = -50f; // the value will change automatically along with the mDistance.Min
            mXAngle.Default = 45f;
            mXAngle.Record = 45f;
            mXAngle.Current = 45f;
            mXAngle.Next = 45f;
            mXAngle.InputSpeed = 0.32f;
            mXAngle.Speed = 0.1f;
            mYAngle = new CameraParamEx();
            mYAngle.IsAngle = true;
            mYAngle.Enable = true;
            mYAngle.Limit = false;
            mYAngle.Default = 45f;
            mYAngle.Record = 45f;
            mYAngle.Current = 45f;
            mYAngle.Next = 45f;
            // The negative input speed makes a rightward swipe increase yaw; see Swipe for the
            // arithmetic.
            mYAngle.InputSpeed = -0.32f;
            mYAngle.Speed = 0.1f;
        }

        /// <summary>
        /// Returns the negative pitch, in degrees, at which a camera at distance dis sits exactly
        /// (mTargetHeightDefault - mCameraMinHeight) below the default pivot. Example: defaults 1.4
        /// and 0.75 with dis 1.5 give asin(0.433), about 25.7, so -25.7. A distance of zero returns
        /// 0 instead of dividing by zero.
        /// </summary>
        private float getXAngleMin(float dis)
        {
            if (dis == 0)
                return 0f;

            return -Mathf.Asin((mTargetHeightDefault - mCameraMinHeight) / dis) * 180 / Mathf.PI;


        }

        /// <summary>
        /// Sets goals only, so easing at the follow speed moves the camera. Yaw is kept relative to
        /// the target's heading and therefore turns with it.
        /// </summary>
        private void checkFollow()
        {
            if (mFollowDelayTime != 0 && mFollowDelayTime > Time.time)
                return;
            if (!mFollowEnable || mTarget == null)
                return;

            mXAngle.Next = mFollowX;
            mYAngle.Next = mFollowY + mTarget.eulerAngles.y;
            mDistance.Next = mFollowDistance;
        }
        // variable smooth
        private void updateCameraParam(CameraParamEx cp)
        {
            if (!cp.Enable)
                return;
            // Exact float comparison: once Current reaches Next, nothing is done. Each step moves
            // Speed * deltaTime of the remaining gap, e.g. 0.1 * 0.016 = 0.0016, so Current
            // approaches Next ever more slowly instead of arriving at a fixed time.
            if (cp.Current != cp.Next)
            {
                var tmp = cp.Current;
                if (cp.IsAngle)
                {
                    tmp = Mathf.LerpAngle(cp.Current, cp.Next, cp.Speed * Time.deltaTime);
                }
                else
                {
                    tmp = Mathf.Lerp(cp.Current, cp.Next, cp.Speed * Time.deltaTime);
                }

                if (cp.Current > cp.Next && tmp < cp.Next) tmp = cp.Next;
                if (cp.Current < cp.Next && tmp > cp.Next) tmp = mDistance.Next;
                cp.Current = tmp;
            }
        }
        /**
         * |__________________|________________|_____________...>mDistance
         *                 max.dis           min dis
         *      mTargetHeight=mTargetHeightDefault+mTargetHeightOffset
         * 
         **/

        private void adjustTargetHeight(float dis)
        {
            //if mTargetHeight=mTargetHeightDefault, only mTargetHeightOffset is 0f, the camera will not be adjusted

            float rate = (dis - mDistance.Min) / (mDistance.Max - mDistance.Min);
            // rate is 0 at Min and 1 at Max. Example: Min 1.5, Max 20, dis 8 gives 6.5 / 18.5 =
            // 0.351, so the height is 1.4 + 0.6 * 0.351 = 1.61. A distance below Min gives a
            // negative rate and leaves the previous height unchanged. A distance above Max is not
            // clamped.
            if (rate >= 0)
            {
                mTargetHeight = mTargetHeightDefault + mTargetHeightOffset * rate;
            }
        }

        /// <summary>
        /// Returns true when the camera at dis would sit at or below mCameraMinHeight above the
        /// surface, and also when no surface lies within 100 units below it. disH is written only
        /// when the ray hits. getCameraPosByDis also rotates the real camera as a side effect.
        /// </summary>
        private bool rayDownCheckHeight(float dis, ref float disH)
        {
            Vector3 pos = getCameraPosByDis(dis);
            RaycastHit _hit;

            bool checkH = Physics.Raycast(pos, Vector3.down, out _hit, 100, mLayMask);

            if (!checkH)
                return true;

            Debug.DrawLine(pos, _hit.point, Color.blue);


            disH = (_hit.point - pos).magnitude;
            if (disH > mCameraMinHeight)
            {
                return false;
            }

            return true;
        }
        //lookat pos to cam pos
        private bool rayFromPosToCamCheckHit(float dis, ref float disV)
        {
            // Casts from the raised pivot to the candidate camera position and returns true if
            // anything on mLayMask lies between them. disV is the distance from the target base to
            // a point 0.5 units back toward the pivot from the hit; callers read disV only when
            // the method returns true.
            Vector3 pos = getCameraPosByDis(dis);
            Vector3 ori = mTargetPos + new Vector3(0, mTargetHeight, 0);
            Vector3 dir = pos - ori;
            RaycastHit hitrh;

            bool checkV = Physics.Raycast(ori, dir.normalized, out hitrh, dir.magnitude, mLayMask);

            Debug.DrawLine(pos, ori, Color.red);

            disV = (hitrh.point - dir.normalized * 0.5f - mTargetPos).magnitude;
            return checkV;
        }

        /// <summary>
        /// Tests a candidate distance and returns true if it is rejected, meaning the camera would
        /// be too near the ground or the view is blocked. The obstruction ray is cast only when the
        /// ground ray passes. mTargetHeight is set for the candidate first, because both probes
        /// depend on it, and it is restored from Current only on rejection.
        /// </summary>
        private bool checkHitNewDis(float dis)
        {
            float hvL = mCameraMinHeight;//low
            float hvH = mDistance.Max;//high

            adjustTargetHeight(dis);
            if (rayDownCheckHeight(dis, ref hvL) ||
                rayFromPosToCamCheckHit(dis, ref hvH))
            {
                adjustTargetHeight(mDistance.Current);
                return true;
            }
            else
            {
                return false;
            }
        }

        /**
         *    |\     |
         * v1 | \    |
         *    |  \   |v2
         *    |   \  |
         *     \   | |v
         *  hv1 \--| |
         *       \ | |hv2
         *        \| |
         *         \ |
         *          \|  |hv
         *           \--|
         *  v1=dis, hv1=pos.y+mTargetHeightDefault-camPoslowest.y
         *  v2=v=v1*hv/hv1
         *  
         **/
        //ray from target pos to camp pos up to (xang,yang,v)
        //并检测相机与地面的碰撞


        private bool needReduceDistance()
        {
            // Uses similar triangles (see the diagram above) to shrink the distance so that the
            // measured gap under the camera grows back to mCameraMinHeight. Example: Current 8,
            // pivot 1.4 + 0.6, clearance 0.75 and a measured gap of 0.5 give 8 * 1.25 / 1.5 =
            // 6.67. If the ray finds no ground, disVertical stays at 0.75, the ratio is 1, and
            // Next is simply set to Current.
            float disVertical = mCameraMinHeight;
            if (!rayDownCheckHeight(mDistance.Current, ref disVertical))
                return false;

            float disNow = mDistance.Current * (mTargetHeightDefault + mTargetHeightOffset - mCameraMinHeight) / (mTargetHeightDefault + mTargetHeightOffset - disVertical);

            // At the minimum distance the pitch floor is recomputed for that distance, e.g. -25.7
            // degrees for 1.5, so the camera cannot swing lower.
            if (disNow < mDistance.Min)
            {
                disNow = mDistance.Min;
                mXAngle.Min = getXAngleMin(disNow);
            }

            mDistance.Next = disNow;

            return true;
        }

        private void checkDistanceAboutXAngle()
        {
            // Below the pivot, the distance is capped so the camera drops no more than (default
            // height - clearance). Example: pitch -10 gives 0.65 / sin(10°) = 3.74; with a Record
            // of 8, Current jumps straight to 3.74. At pitch -30 the cap is 1.3, which is below
            // Min 1.5, so nothing changes.
            if (mXAngle.Current < 0)
            {
                float disAcceptable = (mTargetHeightDefault - mCameraMinHeight) / Mathf.Sin(Mathf.PI * -mXAngle.Current / 180);

                if (disAcceptable > mDistance.Record)
                {
                    return;
                }

                if (checkHitNewDis(disAcceptable))
                {
                    return;
                }

                if (disAcceptable >= mDistance.Min)
                {
                    // The 0.01 tolerance avoids rewriting the distance every frame once it has
                    // settled.
                    if (Math.Abs(mDistance.Current - disAcceptable) > 0.01f)
                    {
                        mDistance.Current = disAcceptable;
                        if (mDistance.Current > mDistance.Record)
                            mDistance.Current = mDistance.Record;
                        mDistance.Next = mDistance.Current;
                    }
                }

            }
            else
            {
                // At zero or positive pitch the distance goal relaxes toward the preferred Record
                // by one easing step per frame, but only while that step's distance is neither
                // blocked nor too close to the ground.
                float disChange = 0;
                if (mDistance.Next == mDistance.Record)
                {
                    return;
                }

                disChange = Mathf.Lerp(mDistance.Next, mDistance.Record, mDistance.Speed * Time.deltaTime);

                if (checkHitNewDis(disChange))
                {
                    return;
                }

                mDistance.Next = disChange;
            }
        }
        //拉远相机
        //有碰撞则拉近相机
        private void checkHit()
        {
            // When the view is blocked, both Current and Next snap to the clear distance with no
            // easing, so the camera jumps in front of the obstacle within the same frame.
            float disC = mDistance.Max;
            if (!rayFromPosToCamCheckHit(mDistance.Current, ref disC))
            {
                return;
            }
            mDistance.Next = mDistance.Current = disC;
        }


        private Vector3 getCameraPosByDis(float dis)
        {


            // Also writes the real camera rotation, so every probe made through this method
            // rotates the camera as a side effect.
            Quaternion rotation = Quaternion.Euler(mXAngle.Current, mYAngle.Current, 0);

            mCamera.rotation = rotation;

            // Derivation: position = target - forward * dis + up * (mTargetHeight -
            // mTargetYOffset). Example: pitch 45, yaw 0, dis 8, height 1.6 gives forward (0,
            // -0.707, 0.707), so the camera sits at target + (0, 7.26, -5.66).
            Vector3 xD = rotation * Vector3.forward * dis + new Vector3(0, -mTargetHeight + mTargetYOffset, 0);

            Vector3 cameraPos = mTargetPos - xD;
            // Each offset component is subtracted along the camera's own axes, so a positive x
            // moves the camera to its left and a positive z pulls it back.
            cameraPos -= mCamera.right * mOffset.x;
            cameraPos -= mCamera.up * mOffset.y;
            cameraPos -= mCamera.forward * mOffset.z;

            return cameraPos;
        }

        //计算相机在某个时间的位置，以合成快照
        private Vector3 getCameraPosition(float camX, float camY, float distance, Vector3 _offset)
        {


            // Same placement as getCameraPosByDis, but for explicit angles, distance and offset,
            // and without touching the camera's rotation; it still uses the current target and
            // pivot height.
            Quaternion rotation = Quaternion.Euler(camX, camY, 0);

            Vector3 xD = rotation * Vector3.forward * distance + new Vector3(0, -mTargetHeight + mTargetYOffset, 0);

            Vector3 cameraPos = mTargetPos - xD;
            cameraPos -= rotation * Vector3.right * _offset.x;
            cameraPos -= rotation * Vector3.up * _offset.y;
            cameraPos -= rotation * Vector3.forward * _offset.z;

            return cameraPos;



        }

        /// <summary>
        /// A positive delta lengthens the distance by delta * InputSpeed, e.g. 100 * 0.0112 = 1.12.
        /// A rejected candidate leaves the distance unchanged; an accepted one is written to all
        /// three values (clamped by the setters), cancels any pending smooth move and postpones
        /// fight focus.
        /// </summary>
        private void freeStretch(float delta)
        {
            if (!mEnable || !mPinch || !mEnableTouch)
                return;

            float disNextPre = mDistance.Current + delta * mDistance.InputSpeed;

            if (checkHitNewDis(disNextPre))
            {
                return;
            }

            mDistance.Record = mDistance.Current = mDistance.Next = disNextPre;
            mSmoothMoveCheck = false;

            if (mFightPoint)
            {
                mFocusDelay = Time.time + FocusTime;
            }
        }
        private void updateCameraPos()
        {
            Vector3 posThis = getCameraPosByDis(mDistance.Current);
            // Returning early keeps OnPosChange silent on frames where the camera has not moved.
            if (posThis == mCamera.position) return;
            mCamera.position = getCameraPosByDis(mDistance.Current);

            if (OnPosChange != null)
                OnPosChange(posThis);
        }

        /// <summary>
        /// When the player is at least 6 units from the focus target, this sets the fight distance
        /// as goal and turns yaw so the camera looks from behind the player toward the focus
        /// target. With camera forward equal to the focus-to-player direction, the angle is 0 and
        /// yaw turns by 180.
        /// </summary>
        private void updateFocusTarget()
        {
            if (mTarget == null || mFocusTarget == null || !mEnterFight)
                return;

            float dis = Vector3.Distance(mTarget.position, mFocusTarget.position);
            if (dis < 6)
                return;
            mDistance.Record = mDistance.Next = mFightDistance;

            Vector3 camDir = new Vector3(mCamera.forward.x, 0, mCamera.forward.z);
            Vector3 tarDir = new Vector3(mTarget.position.x - mFocusTarget.position.x, 0, mTarget.position.z - mFocusTarget.position.z);

            // The sign of the cross product's y component tells which side the focus direction
            // lies on, since Vector3.Angle alone is unsigned.
            Vector3 p = Vector3.Cross(camDir, tarDir);
            //ang在有些时候相反
            float _ang = Vector3.Angle(camDir, tarDir);
            float _xAng = mYAngle.Current + (p.y > 0 ? 180 + _ang : 180 - _ang);
            mYAngle.Next = _xAng;
        }

        /// <summary>
        /// Rewrites the requested goals every frame while the check is active. A requested distance
        /// is applied only while the view toward it is unobstructed.
        /// </summary>
        private void updateSmoothMove()
        {
            if (mSmoothMoveDis != -1)
            {
                float hvH = mDistance.Max;//high
                if (!rayFromPosToCamCheckHit(mSmoothMoveDis, ref hvH))
                {
                    mDistance.Record = mDistance.Next = mSmoothMoveDis;
                }
            }
            if (mSmoothMoveXAngle != -1)
            {
                mXAngle.Record = mXAngle.Next = mSmoothMoveXAngle;
            }
            if (mSmoothMoveYAngle != -1)
            {
                mYAngle.Record = mYAngle.Next = mSmoothMoveYAngle;
            }

            // The check ends once the distance is within 0.1 of the request (or of its eased goal)
            // and both DeltaAngle values measured from the requested angles are below 0.1.
            if (Mathf.Abs(mSmoothMoveDis - mDistance.Current) < 0.1f ||
                Mathf.Abs(mDistance.Next - mDistance.Current) < 0.1f)
            {
                if (Mathf.DeltaAngle(mSmoothMoveXAngle, mXAngle.Current) < 0.1f
                    && Mathf.DeltaAngle(mSmoothMoveYAngle, mYAngle.Current) < 0.1f)
                {
                    mSmoothMoveCheck = false;
                }
            }

        }

        #endregion//////////////////////Camera param Inner opreation/////////////////////////

        #region//////Camera follow//////
        /// <summary>
        /// set the target where the camera will lookat
        /// </summary>

        public void LookAt(Transform trans)
        {
            // Repeating the same target is a no-op, so calling this every frame costs nothing.
            if (mTarget == trans && mLookAtType == LockAtType.Target)
                return;
            mTarget = trans;
            mLookAtType = LockAtType.Target;

        }

        public void LookAtPos(Vector3 pos)
        {
            if (mTargetPosSign == pos && mLookAtType == LockAtType.TargetPos)
                return;
            mTargetPosSign = pos;
            mLookAtType = LockAtType.TargetPos;
        }
        /// <summary>
        /// begin the function of camera follow
        /// </summary>
        public void BeginCameraFollow(float camX, float camY, float distance, float followSpeed)
        {
            // 9999 means "keep the current goal" for any argument. Yaw is stored relative to the
            // target's heading (or the camera's yaw without a target). Example: a yaw goal of 90
            // with target yaw 30 stores 60, and checkFollow later adds the target's yaw at that
            // moment.
            mFollowEnable = true;

            mFollowY = (camY == 9999 ? mYAngle.Next - (mTarget != null ? mTarget.eulerAngles.y : mCamera.eulerAngles.y) : camY);
            // A pending smooth move's requested pitch and distance take precedence over the
            // current goals when an argument is 9999.
            if (mSmoothMoveCheck)
            {
                mFollowX = (camX == 9999 ? mSmoothMoveXAngle : camX);

                mFollowDistance = (distance == 9999 ? mSmoothMoveDis : distance);
            }
            else
            {
                mFollowX = (camX == 9999 ? mXAngle.Next : camX);

                mFollowDistance = (distance == 9999 ? mDistance.Next : distance);

            }
            mFollowSpeed = followSpeed;

            // The current speeds are saved before all three are replaced by the follow speed.
            mPreFollowSSpd = mDistance.Speed;
            mPreFollowVSpd = mXAngle.Speed;
            mPreFollowHSpd = mYAngle.Speed;

            mDistance.Speed = mXAngle.Speed = mYAngle.Speed = mFollowSpeed;
        }
        /// <summary>
        /// end the function of camera follow
        /// </summary>
        public void EndCameraFollow()
        {
            // All three speeds are set to 1.5 here.
            mFollowEnable = false;

            mDistance.Speed = 1.5f;
            mXAngle.Speed = 1.5f;
            mYAngle.Speed = 1.5f;
        }

        /// <summary>
        /// Restores the speeds saved by BeginCameraFollow, but only once all three have been saved.
        /// </summary>
        private void resetPreFollow()
        {
            if (mPreFollowSSpd == -1 || mPreFollowVSpd == -1 || mPreFollowHSpd == -1)
                return;
            mDistance.Speed = mPreFollowSSpd;
            mXAngle.Speed = mPreFollowVSpd;
            mYAngle.Speed = mPreFollowHSpd;
        }
        #endregion//////Camera follow//////

        // functionpart for touch operation
        public void Pinch()
        {
            // PinchIn and PinchOut act only while this flag is set; distance easing and follow are
            // suspended until PinchEnd.
            mPinch = true;
        }

        public void PinchIn(float delta)
        {
            freeStretch(delta);
        }

        public void PinchOut(float delta)
        {
            // Negating the delta makes PinchOut shorten the distance for positive input.
            freeStretch(-delta);
        }

        public void PinchEnd()
        {
            mPinch = false;

            if (OnPinchFinished != null)
                OnPinchFinished();

            // Follow goals resume 2 seconds after the gesture ends.
            mFollowDelayTime = Time.time + 2f;

        }

        public void OnSwipeStart(Vector2 pos)
        {
            if (!Enable || !mEnableTouch)
                return;
            mSwipe = true;
            mSwipeStart = pos;

        }

        /// <summary>
        /// Incremental: mSwipeStart moves to each new position, so every call applies only the
        /// movement since the last call. Example: moving 100 pixels right gives (-100) * -0.32 =
        /// +32 degrees of yaw; moving 50 up gives -50 * 0.32 = -16 degrees of pitch, which the
        /// setter clamps to Min..Max.
        /// </summary>
        public void Swipe(Vector2 pos)
        {
            if (!Enable || !mSwipe || !mEnableTouch)
                return;

            if (mSwipeStart == pos)
            {
                return;
            }

            float _yAngle = (mSwipeStart.x - pos.x) * mYAngle.InputSpeed + mYAngle.Current;
            float _xAngle = (mSwipeStart.y - pos.y) * mXAngle.InputSpeed + mXAngle.Current;
             mSwipeStart = pos;

            mYAngle.Record = mYAngle.Current = mYAngle.Next = _yAngle;
            mXAngle.Record = mXAngle.Current = mXAngle.Next = _xAngle;

            // Touch cancels any pending smooth move and postpones fight focus by FocusTime.
            mSmoothMoveCheck = false;

            if (mFightPoint)
            {
                mFocusDelay = Time.time + FocusTime;
            }
        }
        public void OnSwipeEnd()
        {
            mSwipe = false;

            mFollowDelayTime = Time.time + 2f;

            if (OnSwipeFinished != null)
                OnSwipeFinished();
        }

        // functionpart for old
        private class CameraParam
        {
            public float camXAngle;
            public float startingDistance;
            public float eulerAnglesY;
            public Vector3 offset;
        }
        /// <summary>
        /// One queued keyframe: the target view plus the time and acceleration used to reach it.
        /// </summary>
        private class CameraMove
        {
            public float time;
            public float acceleration;
            public CameraParam param;
        }

        private CameraParam mFrom;
        /// <summary>
        /// The view captured before the first move of a sequence; it is kept across chained moves
        /// so that Revert returns to it.
        /// </summary>
        private CameraParam mRoot;
        private CameraParam mTo;
        private Queue<CameraMove> mListMove = new Queue<CameraMove>();

        private float mSmoothTime = -1;
        private float mEffectiveTime = -1;
        private float mRevertTime = -1;

        // start after SetCameraParam
        private float v;
        private float a;
        private float s;

        private float mStateDeltaTime;

        private enum State
        {
            None,
            Smooth,
            Effective,
            Revert,
            End
        }
        private State mState = State.None;
        /// <summary>
        /// When true, LateUpdate ticks UpdateOld every frame. It starts false, and this code only
        /// ever sets it to true.
        /// </summary>
        private bool mStateMoveEnable = false;

        /// <summary>
        /// Starts a move to the given view. Any argument equal to 9999 keeps its current value, and
        /// for the offset only x is checked. If every argument is 9999 the sequence ends
        /// immediately. Example for v: s 10, a 0, time 2 gives v 5; with a 2, v = (10 - 4) / 2 = 3.
        /// </summary>
        public void SetCameraParam(float camX, float camY, float distance, Vector3 _offset
            , float acceleration, float smoothTime, float effectiveTime, float revertTime)
        {
            if (mFrom == null)
            {
                mFrom = new CameraParam();
            }
            // Captured only when no sequence is active, so chained moves keep the original view as
            // the revert target.
            if (mRoot == null)
            {
                mRoot = new CameraParam();
                mRoot.camXAngle = mXAngle.Current;
                mRoot.eulerAnglesY = mYAngle.Current;
                mRoot.startingDistance = mDistance.Current;
                mRoot.offset = mOffset;
            }
            mFrom.camXAngle = mXAngle.Current;
            mFrom.eulerAnglesY = mYAngle.Current;
            mFrom.startingDistance = mDistance.Current;
            mFrom.offset = mOffset;

            if (mTo == null)
            {
                mTo = new CameraParam();
            }
            mTo.camXAngle = (camX == 9999 ? mXAngle.Current : camX);
            mTo.eulerAnglesY = (camY == 9999 ? mYAngle.Current : camY);
            mTo.startingDistance = (distance == 9999 ? mDistance.Current : distance);
            mTo.offset = (_offset.x == 9999 ? mOffset : _offset);

            bool enable = false;
            enable |= (camX == 9999 ? false : true);
            enable |= (camY == 9999 ? false : true);
            enable |= (distance == 9999 ? false : true);
            enable |= (_offset.x == 9999 ? false : true);

            a = acceleration;

            s = (mCamera.position - getCameraPosition(camX, camY, distance, _offset)).magnitude;

            v = (s - a * smoothTime * smoothTime / 2) / smoothTime;

            if (!enable)
            {
                SetState(State.End);
                return;
            }
            mSmoothTime = smoothTime;
            mEffectiveTime = effectiveTime;
            mRevertTime = revertTime;
            mState = State.Smooth;
            mStateMoveEnable = true;

        }


        /// <summary>
        /// Jumps straight to the Revert phase, interpolating from the last goal back to the root
        /// view over the given time. It does nothing unless a sequence is in progress.
        /// </summary>
        public void RevertCameraParam(float smoothtime)
        {
            if (mFrom == null || mTo == null || mRoot == null)
            {
                return;
            }
            mRevertTime = smoothtime;
            SetState(State.Revert);
        }

        /// <summary>
        /// Resets the phase timer. Entering End clears the sequence through OnResetParam, which
        /// also sets the state back to None.
        /// </summary>
        private void SetState(State state)
        {
            mState = state;
            mStateDeltaTime = 0;

            if (state == State.End)
            {
                OnResetParam();
            }
        }

        /// <summary>
        /// Clears the endpoints and timings and returns to None; UpdateOld keeps being ticked, but
        /// in None it only places the camera.
        /// </summary>
        private void OnResetParam()
        {
            // clean
            mFrom = null;
            mTo = null;
            mRoot = null;

            mSmoothTime = -1;
            mEffectiveTime = -1;
            mRevertTime = -1;
            mState = State.None;
            s = 1;
            a = 0;
            v = 0;
            mStateMoveEnable = true;
        }

        public void BeginCameraMove()
        {
            mListMove.Clear();
            OnResetParam();
        }
        /// <summary>
        /// Yaw is stored relative to the target's heading at the time of the call, so mTarget must
        /// be set before queuing.
        /// </summary>
        public void AddCameraPosition(float camX, float camY, float distance, Vector3 _offset, float a, float t)
        {
            CameraMove move = new CameraMove();
            move.acceleration = a;
            move.time = t;

            move.param = new CameraParam();
            move.param.startingDistance = distance;
            move.param.camXAngle = camX;
            move.param.eulerAnglesY = mTarget.eulerAngles.y + camY;
            move.param.offset = _offset;

            mListMove.Enqueue(move);
        }
        /// <summary>
        /// Starts the first queued move. Every queued move is given an effective time of 0 and
        /// shares this revert time.
        /// </summary>
        public void EndCameraMove(float revertTime)
        {
            mRevertTime = revertTime;
            if (mListMove.Count == 0)
            {
                return;
            }
            CameraMove move = mListMove.Dequeue();
            SetCameraParam(move.param.camXAngle, move.param.eulerAnglesY, move.param.startingDistance, move.param.offset
                , move.acceleration, move.time, 0, mRevertTime);
        }

        /// <summary>
        /// t<0 is RevertCameraParam
        /// t>0 is SetCameraParam
        /// </summary>
        private void UpdateSmoothCameraParam(float t)
        {
            // A positive t interpolates from mFrom to mTo, a negative t from mTo back to mRoot
            // using its absolute value, and zero does nothing.
            if (t > 0)
            {
                UpdateSmoothCameraParam(mFrom, mTo, t);
            }
            else if (t < 0)
            {
                UpdateSmoothCameraParam(mTo, mRoot, Mathf.Abs(t));
            }
        }
        private void OnCameraPositionMoveEnd()
        {
            // With an empty queue the state machine keeps being ticked from LateUpdate, so the
            // Effective and Revert phases still run. If moves remain, the next one restarts Smooth
            // from the current view, which overrides the Effective state just set.
            if (mListMove.Count == 0)
            {
                mStateMoveEnable = true;
                return;
            }
            CameraMove move = mListMove.Dequeue();
            SetCameraParam(move.param.camXAngle, move.param.eulerAnglesY, move.param.startingDistance, move.param.offset
                , move.acceleration, move.time, 0, mRevertTime);
        }
        /// <summary>
        /// Writes Current values directly, bypassing Next and easing; the setters still clamp them.
        /// LerpAngle takes the short way round, so 350 to 10 passes through 0.
        /// </summary>
        private void UpdateSmoothCameraParam(CameraParam from, CameraParam to, float t)
        {
            mXAngle.Current = Mathf.LerpAngle(from.camXAngle, to.camXAngle, t);
            mYAngle.Current = Mathf.LerpAngle(from.eulerAnglesY, to.eulerAnglesY, t);
            mDistance.Current = Mathf.Lerp(from.startingDistance, to.startingDistance, t);
            mOffset = Vector3.Lerp(from.offset, to.offset, t);
        }

        /// <summary>
        /// Smooth converts elapsed time into a fraction of s from the kinematic terms and snaps to
        /// the goal at the end. Example: s 10, v 3, a 2 at 1 s gives d = 4, so t = 0.4. A negative
        /// effective time holds the Effective phase until RevertCameraParam. A negative revert time
        /// ends the sequence without moving back.
        /// </summary>
        private void UpdateOld()
        {
            if (State.Smooth == mState)
            {
                mStateDeltaTime += Time.deltaTime;
                if (mStateDeltaTime >= mSmoothTime)
                {
                    UpdateSmoothCameraParam(1.0f);
                    SetState(State.Effective);
                    OnCameraPositionMoveEnd();
                }
                else
                {
                    float d = v * mStateDeltaTime + a * mStateDeltaTime * mStateDeltaTime / 2;
                    float t = d / s;
                    t = Mathf.Clamp(t, 0, 1);
                    UpdateSmoothCameraParam(t);
                }
            }
            else if (State.Effective == mState)
            {
                if (mEffectiveTime >= 0)
                {
                    mStateDeltaTime += Time.deltaTime;
                    if (mStateDeltaTime >= mEffectiveTime)
                    {
                        SetState(State.Revert);
                    }
                }
            }
            else if (State.Revert == mState)
            {
                mStateDeltaTime += Time.deltaTime;

                if (mRevertTime < 0)
                {
                    SetState(State.End);
                    return;
                }

                if (mStateDeltaTime >= mRevertTime)
                {
                    UpdateSmoothCameraParam(-1);
                    SetState(State.End);
                }
                else
                {
                    UpdateSmoothCameraParam(-1 * mStateDeltaTime / mRevertTime);
                }
            }

            updateCameraPos();
        }

        // used by others

        public void SetCameraParamEx(bool limit, float minDis, float maxDis, float lockA, float defaultSpd,
                                bool fightPoint, float fightDis, float fightEntSpd, float defaultX, float defaultY, float defaultDis)
        {

            // Min and Max are written directly, so the current values are not re-clamped until
            // their next write. A non-zero lockA writes pitch before disabling it, because a
            // disabled setter ignores writes; that is also why the later pitch Record and Next
            // writes have no effect while the pitch is locked.
            mDistance.Min = minDis;
            mDistance.Max = maxDis;

            if (lockA != 0)
            {
                mXAngle.Current = lockA;
                mXAngle.Enable = false;
            }
            else
                mXAngle.Enable = true;

            mDistance.Speed = mXAngle.Speed = mYAngle.Speed = defaultSpd;

            mFightPoint = fightPoint;
            mFightDistance = fightDis;
            mFightEnterSpeed = fightEntSpd;

            mDistance.Record = mDistance.Next = defaultDis;
            mXAngle.Record = mXAngle.Next = defaultX;
            // Without a target the yaw goal is left unchanged.
            if (mTarget != null)
                mYAngle.Record = mYAngle.Next = mTarget.eulerAngles.y + defaultY;

        }

        /// <summary>
        /// Works only in fight mode and ignores repeated calls with the same value. Entering saves
        /// the distance and the distance speed; leaving restores that distance as the goal and
        /// applies the saved distance speed to all three quantities.
        /// </summary>
        public void EnterFightCameraSetting(bool b)
        {

            if (mFightPoint)
            {
                if (mEnterFight == b)
                    return;
                mEnterFight = b;
                if (b)
                {
                    mPreFightDistance = mDistance.Current;
                    mPreFightEnterSpeed = mDistance.Speed;
                    mDistance.Speed = mXAngle.Speed = mYAngle.Speed = mFightEnterSpeed;
                    mFocusDelay = Time.time + FocusTime;
                }
                else
                {
                    mDistance.Record = mDistance.Next = mPreFightDistance;
                    mDistance.Speed = mXAngle.Speed = mYAngle.Speed = mPreFightEnterSpeed;
                }
            }
        }

        /// <summary>
        /// Ignored outside fight mode; focus begins FocusTime seconds later.
        /// </summary>
        public void SetFightTarget(Transform tf)
        {
            if (!mFightPoint)
                return;
            mFocusTarget = tf;
            mFocusDelay = Time.time + FocusTime;
        }

        /// <summary>
        /// Pass -1 for any value that should stay as it is. The request is applied each LateUpdate
        /// after the delay until it is reached, and touch input cancels it.
        /// </summary>
        public void SetCameraSmoothMove(float xa, float ya, float dis, float delay)
        {
            mSmoothMoveCheck = true;
            mSmoothMoveDis = dis;
            mSmoothMoveXAngle = xa;
            mSmoothMoveYAngle = ya;
            mSmoothMoveDelay = Time.time + delay;
        }


        public void SetCameraMoveSpeed(float xas, float yas, float diss)
        {
            // Replaces the easing speeds directly, including any speeds set by follow or fight
            // mode.
            mXAngle.Speed = xas;
            mYAngle.Speed = yas;
            mDistance.Speed = diss;
        }

        /// <summary>
        /// Gates updateSmoothMove in LateUpdate; it is cleared when the requested view is reached
        /// or by touch input.
        /// </summary>
        private bool mSmoothMoveCheck = false;
        private float mSmoothMoveDelay = 0;
    }
}
