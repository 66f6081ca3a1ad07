/*
 * Knocks the owning entity along its facing direction when the act triggers, by adding an
 * MUEntityMovePingPong mover set up from this component's fields. The mover goes from the current
 * position to an end point MoveDis away, backward or forward, over MoveTime, and when IsPingPong
 * is set it returns after WaitTime. Pause and Restart are passed on to the mover, and OnDestroy
 * ends it through LifeOver. A static constructor fills arrayType with the six movement method
 * names, each mapped to itself.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MUEngine.Implement
{
    /// 击退
    [ActTypeName(ActType.KnockBack)]
    [DisplayName("击退")]
    [Obfuscation(Exclude = true)]
    internal class MUActMoveKnockBack : MUActComponent
    {
        /// <summary>
        /// The act's owner cast to Entity; it is null when the owner is some other type.
        /// </summary>
        private Entity target;
        /// <summary>
        /// Stays null until OnTrigger finds an owner with a GameObject, which is why Pause, Restart
        /// and OnDestroy all check it.
        /// </summary>
        private MUEntityMovePingPong move;
        public static Dictionary<string, string> arrayType;

        //移动方式
        private string mMoveMethod = "Linear";
        //移动距离
        private float mMoveDis = 0.0f;
        //单程移动时间
        private float mMoveTime = 0.0f;
        //先后退or前进
        private bool mIsBack = true;
        //是否需要复位
        private bool mIsPingPong = true;
        //复位前等待时间
        private float mWaitTime = 0.0f;

        private Vector3 initStartPos = Vector3.zero;

        public MUActMoveKnockBack()
        {
        }

        /// <summary>
        /// Copies the six settings only; target and move are set again when the copy triggers.
        /// </summary>
        protected MUActMoveKnockBack(MUActMoveKnockBack src)
            : base(src)
        {
            MoveMethod = src.MoveMethod;
            MoveDis = src.MoveDis;
            MoveTime = src.MoveTime;
            IsBack = src.IsBack;
            IsPingPong = src.IsPingPong;
            WaitTime = src.WaitTime;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActMoveKnockBack(this);
        }

        /// 移动方式
        [DisplayName("移动类型")]
        [JsonField(JsonFieldTypes.TextEnumeration)]
        public string MoveMethod { get { return mMoveMethod; } set { mMoveMethod = value; } }

        /// 移动距离
        [DisplayName("移动距离")]
        public float MoveDis { get { return mMoveDis; } set { mMoveDis = value; } }

        /// 单程移动时间
        [DisplayName("单程移动时间")]
        public float MoveTime { get { return mMoveTime; } set { mMoveTime = value; } }

        /// 先后退or前进
        [DisplayName("先后退or前进")]
        public bool IsBack { get { return mIsBack; } set { mIsBack = value; } }

        /// 是否需要复位
        [DisplayName("是否需要复位")]
        public bool IsPingPong { get { return mIsPingPong; } set { mIsPingPong = value; } }

        /// 复位前等待时间
        [DisplayName("复位前等待时间")]
        public float WaitTime { get { return mWaitTime; } set { mWaitTime = value; } }

        internal override void OnTrigger()
        {
            base.OnTrigger();
            target = EntityAct.Owner as Entity;
            if (target != null && target.GameObject != null)
            {
                move = target.AddComponent<MUEntityMovePingPong>();
                move.MoveSingleTime = mMoveTime;
                move.StartPos = target.Position;
                initStartPos = target.Position;
                move.Delay = mWaitTime;
                // Example: IsBack true gives -1, so for an entity at the origin facing +Z with
                // MoveDis 2, EndPos becomes (0,0,-2); with IsBack false it would be (0,0,2).
                int direction = mIsBack ? -1 : 1;
                move.PingPong = mIsPingPong;
                Vector3 forward = target.GameObject.transform.forward * direction;
                Vector3 temp = forward.normalized * MoveDis;
                move.EndPos = target.Position + temp;
                // The name is turned into a method type by GetMethodType; arrayType holds the six
                // names defined here.
                move.setMethod = MUEntityMovePingPong.GetMethodType(MoveMethod);
            }
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
        }

        internal override void PreLoad()
        {
        }

        internal override void Pause()
        {
            base.Pause();
            if (move != null)
            {
                move.Pause();
            }
        }

        internal override void Restart()
        {
            base.Restart();
            if (move != null)
            {
                move.Restart();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (move != null)
            {
                // The mover is flagged as finished instead of being removed here.
                move.LifeOver = true;
            }
        }
        /// <summary>
        /// Runs once before first use of the type; Dictionary.Add would throw on a repeated name,
        /// so each name must be listed only once.
        /// </summary>
        static MUActMoveKnockBack()
        {
            Dictionary<string, string> list = new Dictionary<string, string>();

            list.Add("Linear", "Linear");
            list.Add("EaseIn", "EaseIn");
            list.Add("EaseOut", "EaseOut");
            list.Add("EaseInOut", "EaseInOut");
            list.Add("BounceIn", "BounceIn");
            list.Add("BounceOut", "BounceOut");

            arrayType = list;
        }
    }
}
