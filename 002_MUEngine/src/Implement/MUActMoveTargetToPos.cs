/*
 * Timed act that moves an entity toward a point. In self mode the act's own entity travels to
 * TargetPos, or to the first target's position when TargetPos is zero. It then waits StayTime and
 * goes back to where it started, with the time left after StayTime split between the outbound and
 * return legs by RoundTimeSplit. Otherwise the first listed target is moved once, over the whole
 * act duration. Each leg is done by attaching an MUEntityMoveToDirect component, and Update steps
 * mState through moving, staying, returning and finished.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MUEngine.Implement
{
    [Obfuscation(Exclude = true), ActTypeName(ActType.MoveTargetToPos), DisplayName("将目标移动到目标点")]
    class MUActMoveTargetToPos : MUActComponent
    {
        [DisplayName("目标者或者自己的移动")]
        public bool IsSelft
        {
            get { return mIsSelft; }
            set { mIsSelft = value; }
        }

        /// <summary>
        /// 目标的stay时间
        /// </summary>
        [DisplayName("停留时间")]
        public float StayTime
        {
            get { return mStayTime; }
            set { mStayTime = value; }
        }

        /// <summary>
        /// 补充距离，表示距离目标点，距离的远近，如果为0就用重叠部分距离近，不为0就是远近。
        /// </summary>
        [DisplayName("补充距离")]
        public float OffsetDis
        {
            get { return mOffsetDis; }
            set { mOffsetDis = value; }
        }

        [DisplayName("一个回合时间拆分比")]
        public float RoundTimeSplit
        {
            get
            {
                return mRoundTimeSplit;
            }
            set
            {
                // Clamped to 0..1. It is the share of (duration − StayTime) spent on the outbound
                // leg; the return leg gets the rest.
                mRoundTimeSplit = Mathf.Clamp01(value);
            }
        }
        public MUActMoveTargetToPos() : base()
        {
        }
        /// <summary>
        /// Copies only the configured properties; target, move, state and start position keep their
        /// initial values.
        /// </summary>
        protected MUActMoveTargetToPos(MUActMoveTargetToPos src)
            : base(src)
        {
            IsSelft = src.IsSelft;
            StayTime = src.StayTime;
            OffsetDis = src.OffsetDis;
            RoundTimeSplit = src.RoundTimeSplit;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActMoveTargetToPos(this);
        }
        private Entity target = null;
        private MUEntityMoveToDirect move;
        private int mState = 0;
        private float mTimestamp = 0f;
        private bool mIsSelft = false;
        private float mStayTime = 0.0f;
        private float mOffsetDis = 0;
        private float mRoundTimeSplit = 0.5f;
        private Vector3 mStartPos = Vector3.zero;
        internal override void OnTrigger()
        {
            base.OnTrigger();
            float maxTime = 0f;
            var endPos = EntityAct.TargetPos;
            if (mIsSelft)
            {
                target = Entity;
                mStartPos = new Vector3(target.Position.x, target.Position.y, target.Position.z);
                // Example: trigger at 0, end at 3, StayTime 1 and split 0.5 give (3 − 0 − 1) × 0.5
                // = 1 s outbound.
                maxTime = (EndTime - TriggerTime - mStayTime) * mRoundTimeSplit;
                if (endPos.Equals(Vector3.zero))
                {
                    var lst = EntityAct.TargetList;
                    if (lst.Count > 0)
                    {
                        endPos = lst[0].Position;
                    }
                }
            }
            else
            {
                var lst = EntityAct.TargetList;
                if (lst.Count > 0)
                {
                    target = lst[0];
                }
                maxTime = EndTime - TriggerTime;
                // With -1 the increment below leaves the state at 0, so Update never runs the stay
                // and return steps for another entity. With no target it stays at -1, and Update
                // does nothing.
                mState = -1;
            }
            if (target != null)
            {
                move = target.AddComponent<MUEntityMoveToDirect>();

                move.MaxTime = maxTime;
                move.StartPos = target.Position;

                // The end point is pushed past endPos along the travel direction by OffsetDis, so
                // a negative offset stops short of it.
                var dir = (endPos - target.Position).normalized;
                move.EndPos = endPos + dir * mOffsetDis;

                // In self mode this moves the state from 0 to 1, which waits for the first move's
                // LifeOver.
                ++mState;
            }
        }
        internal override void GetResAsset(HashSet<string> setRes)
        {
        }

        internal override void PreLoad()
        {
        }

        public override void Update()
        {
            base.Update();

            // States: 1 is moving out, 2 is staying, 3 starts the return and 4 is finished; zero
            // or below means inactive.
            if (mState <= 0)
                return;

            if (mState == 1 && move.LifeOver)
            {
                ++mState;
            }

            if (mState == 2)
            {
                mTimestamp += Time.deltaTime;
                if (mTimestamp >= mStayTime)
                {
                    ++mState;
                }
            }

            if (mState == 3)
            {
                move = target.AddComponent<MUEntityMoveToDirect>();
                // The return leg uses the remaining share, so a 3 s act with StayTime 1 and split
                // 0.5 takes 1 s to get back to mStartPos.
                move.MaxTime = (EndTime - TriggerTime - mStayTime) * (1f - mRoundTimeSplit);

                move.StartPos = target.Position;
                move.EndPos = mStartPos;

                ++mState;
            }
        }

        internal override void Pause()
        {
            
            base.Pause();
            if(move!=null)
                move.Pause();
        }

        internal override void Restart()
        {
            base.Restart();
            if (move != null)
                move.Restart();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (move != null)
                move.LifeOver = true;
            mState = 0;
            mTimestamp = 0f;
            // Only self mode records a start position, so only then is the entity snapped back
            // when the act is destroyed. A real start exactly at the origin is treated as unset.
            if (!mStartPos.Equals(Vector3.zero))
            {
                Entity.Position = mStartPos;
            }
            mStartPos.x = 0f;
            mStartPos.y = 0f;
            mStartPos.z = 0;
        }
    }
}
