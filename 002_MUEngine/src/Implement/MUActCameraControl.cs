/*
 * Drives the scene camera through a sequence of positions when the act triggers, optionally
 * retargeting it to the act's owner and restoring the previous target on destroy. Each
 * CameraPosition slot uses 9999 in distance, angles and offset.x to mean unset. Slots are sent to
 * the camera in order between BeginCameraMove and EndCameraMove, stopping at the first unset slot.
 * The initialized flag links OnTrigger and OnDestroy, so the look-at target is restored only when
 * the trigger ran through.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

namespace MUEngine.Implement
{
    [Obfuscation(Exclude = true)]
    [DisplayName("摄像机控制")]
    [ActTypeName(ActType.CameraControl)]
    class MUActCameraControl : MUActComponent
    {
        /// <summary>
        /// One camera waypoint. Its fields default to 9999 so a fresh slot counts as unset, while
        /// acceleration starts at 0 and move time at 0.5.
        /// </summary>
        [DisplayName("摄像机位置点")]
        public class CameraPosition
        {
            float acceleration = 0;
            float distance = 9999;
            float angleX = 9999;
            float angleY = 9999;
            float moveTime = 0.5f;
            Vector3 offset = new Vector3(9999, 0, 0);

            public CameraPosition() { }

            /// <summary>
            /// Copies field by field. Offset is a Vector3 struct, so the copy has its own value.
            /// </summary>
            public CameraPosition(CameraPosition src)
            {
                this.Distance = src.Distance;
                this.AngleX = src.AngleX;
                this.AngleY = src.AngleY;
                this.MoveTime = src.MoveTime;
                this.Acceleration = src.Acceleration;
                this.Offset = src.Offset;
            }


            [DisplayName("距离")]
            public float Distance
            {
                get { return distance; }
                set
                {
                    distance = value;
                }
            }

            [DisplayName("X角度")]
            public float AngleX
            {
                get { return angleX; }
                set
                {
                    angleX = value;
                }
            }

            [DisplayName("Y角度")]
            public float AngleY
            {
                get { return angleY; }
                set
                {
                    angleY = value;
                }
            }

            [DisplayName("移动时间")]
            public float MoveTime
            {
                get { return moveTime; }
                set
                {
                    moveTime = value;
                }
            }

            [DisplayName("加速度")]
            public float Acceleration
            {
                get { return acceleration; }
                set
                {
                    acceleration = value;
                }
            }

            [DisplayName("摄像机偏移")]
            public Vector3 Offset
            {
                get { return offset; }
                set
                {
                    offset = value;
                }
            }

            /// <summary>
            /// A slot is used when any one of distance, X angle, Y angle or offset.x differs from
            /// 9999. Setting only the move time or acceleration therefore leaves it unset, and
            /// offset y and z are not checked.
            /// </summary>
            public bool IsValid()
            {
                if (distance != 9999 || angleX != 9999 || angleY != 9999 || offset.x != 9999)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Starts with five unset slots for editing. The copy constructor does not run this, so a
        /// copy has exactly as many slots as its source.
        /// </summary>
        public MUActCameraControl()
        {
            mListCameraPosition.Add(new CameraPosition());
            mListCameraPosition.Add(new CameraPosition());
            mListCameraPosition.Add(new CameraPosition());
            mListCameraPosition.Add(new CameraPosition());
            mListCameraPosition.Add(new CameraPosition());
        }

        protected MUActCameraControl(MUActCameraControl src) : base(src)
        {
            for (int i = 0; i < src.ListCameraPosition.Count; ++i)
            {
                // Deep copies each slot, so edits to the copy's positions do not change the
                // source.
                mListCameraPosition.Add(new CameraPosition(src.ListCameraPosition[i]));
            }

            this.SelfActive = src.SelfActive;
            this.IsChangeCameraTarget = src.IsChangeCameraTarget;
            this.changeTargetTime = src.changeTargetTime;
            this.RevertTime = src.RevertTime;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActCameraControl(this);
        }

        [DisplayName("是否只对主角有效")]
        public bool SelfActive
        {
            get
            {
                return mSelfActive;
            }
            set
            {
                mSelfActive = value;
            }
        }

        [DisplayName("切换相机目标为施法者")]
        public bool IsChangeCameraTarget
        {
            get
            {
                return mIsChangeCameraTarget;
            }
            set
            {
                mIsChangeCameraTarget = value;
            }
        }

        [DisplayName("还原相机目标时间")]
        public float changeTargetTime
        {
            get
            {
                return mChangeTargetTime;
            }
            set
            {
                mChangeTargetTime = value;
            }
        }

        [DisplayName("相机复位时间")]
        public float RevertTime
        {
            get { return revertTime; }
            set
            {
                revertTime = value;
            }
        }

        [JsonField(JsonFieldTypes.ClassActionList)]
        public List<CameraPosition> ListCameraPosition
        {
            get { return mListCameraPosition; }
            set { mListCameraPosition = value; }
        }

        /// <summary>
        /// The camera target found at trigger time when retargeting, kept so OnDestroy can return
        /// to it.
        /// </summary>
        Entity oriLookAt = null;

        /// <summary>
        /// Set only at the end of OnTrigger, so an act disabled by SelfActive, or never triggered,
        /// skips the restore in OnDestroy.
        /// </summary>
        bool initialized = false;

        float lifeTime;
        float revertTime = 0.5f;

        List<CameraPosition> mListCameraPosition = new List<CameraPosition>();


        bool mSelfActive = false;
        bool mIsChangeCameraTarget = false;
        float mChangeTargetTime = 0;

        internal override void OnTrigger()
        {
            base.OnTrigger();

            // With SelfActive set, the act runs only on the scene's hero. It disables itself for
            // every other entity, or when there is no scene.
            if (SelfActive)
            {
                if (MURoot.Scene == null || Entity != MURoot.Scene.Hero)
                {
                    Enable = false;
                    return;
                }
            }

            if (mIsChangeCameraTarget)
            {
                oriLookAt = MURoot.MUCamera.LookAtTarget;
                // The current target is saved even when the owner is not an Entity with a game
                // object and the camera is not moved.
                Entity target = EntityAct.Owner as Entity;
                if (target != null && target.GameObject != null)
                {
                    MURoot.MUCamera.LookAt(target);
                }
            }

            MURoot.MUCamera.BeginCameraMove();

            // Slots after the first unset one are ignored even if they are filled. With slots 0
            // and 2 set and slot 1 unset, only slot 0 is queued.
            for (int i = 0; i < mListCameraPosition.Count; ++i)
            {
                CameraPosition p = mListCameraPosition[i];

                if (!p.IsValid())
                {
                    break;
                }

                MURoot.MUCamera.AddCameraPosition(p.AngleX, p.AngleY, p.Distance, p.Offset, p.Acceleration, p.MoveTime);
            }

            // Hands revertTime to the camera as the closing value of the move sequence.
            MURoot.MUCamera.EndCameraMove(revertTime);

            initialized = true;
        }


        public override void Update()
        {
            base.Update();
        }



        public override void OnDestroy()
        {
            base.OnDestroy();

            if (initialized)
            {
                if (mIsChangeCameraTarget)
                {
                    if (oriLookAt != null)
                    {
                        // Returns to the saved target over mChangeTargetTime. If no target was
                        // saved, the camera keeps the owner as its target.
                        MURoot.MUCamera.ChangeLookAt(oriLookAt, mChangeTargetTime);
                    }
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

        internal override void GetResAsset(HashSet<string> setRes) { }
        internal override void PreLoad() { }
    }
}
