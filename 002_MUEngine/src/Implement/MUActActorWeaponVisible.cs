/*
 * A timeline act that hides the weapons on two fixed bind points, left and/or right by its flags,
 * within a window of its local time, and shows them again afterwards. When AppearTime is not
 * greater than DisappearTime, the weapons are hidden once on trigger and this act never shows them
 * again. Otherwise Update hides them from DisappearTime until AppearTime. mbHide records whether
 * this act has hidden them, so OnDestroy knows whether to restore visibility.
 */
using System.Reflection;
using UnityEngine;
using System.Collections.Generic;
namespace MUEngine.Implement
{
    [ActTypeName(ActType.ActorWeaponVisible)]
    [DisplayName("模型武器隐藏")]
    [Obfuscation(Exclude = true)]
    class MUActActorWeaponVisible : MUActComponent 
    {
        public MUActActorWeaponVisible()
            : base()
        {
            
        }

        //构造函数
        protected MUActActorWeaponVisible(MUActActorWeaponVisible src)
            : base(src)
        {
            // Copies the settings only; cached transforms and mbHide start fresh in the copy.
            HideLeftWeapon = src.HideLeftWeapon ;
            HideRightWeapon = src.HideRightWeapon;
            DisappearTime = src.DisappearTime;
            AppearTime = src.AppearTime;
        }

        //创建拷贝
        public override MUActComponent CreateCopy()
        {
            return new MUActActorWeaponVisible (this);
        }

        /// <summary>
        /// Bind point names passed to Entity.GetBindPoint the first time each hand is toggled.
        /// </summary>
        private string mLeftWeaponBindPoint  = "t_jianqiao";
        private string mRightWeaponBindPoint  = "t_wuqi";



        [DisplayName("是否隐藏左手武器")]
        public bool HideLeftWeapon
        {
            get
            {
                return mbHideLeftWeapon;
            }
            set
            {
                mbHideLeftWeapon = value;
            }
        }


        [DisplayName("是否隐藏右手武器")]
        public bool HideRightWeapon
        {
            get
            {
                return mbHideRightWeapon;
            }
            set
            {
                mbHideRightWeapon = value;
            }
        }

        [DisplayName("消失时间")]
        public float DisappearTime
        {
            get
            {
                return mDisappearTime;
            }
            set
            {
                mDisappearTime = value;
            }
        }

        [DisplayName("出现时间")]
        public float AppearTime
        {
            get
            {
                return mAppearTime;
            }
            set
            {
                mAppearTime = value;
            }
        }

        private bool mbHideLeftWeapon  ;
        private bool mbHideRightWeapon;
        private float mDisappearTime;
        private float mAppearTime;
        private Transform mLeftWeapon;
        private Transform mRightWeapon;
        private bool mbHide;
        //开始触发
        public override void Start()
        {

            base.Start();

            // Cleared on start, so a restarted act evaluates its window from scratch.
            mbHide = false;
            
        }

        //触发
        internal override void OnTrigger()
        {
            base.OnTrigger();

            // For example, DisappearTime 2 with AppearTime 1 hides the weapons right at trigger,
            // whatever the time.
            if(mAppearTime <=mDisappearTime)
                SetWeaponVisible(false);
        }

        //更新数据
        public override void Update()
        {
            base.Update();

            // In the hide-on-trigger case OnTrigger has already done the work, so Update does
            // nothing.
            if (mAppearTime <= mDisappearTime)
                return;

            // For example, DisappearTime 1 with AppearTime 3 hides the weapons while local time is
            // in [1, 3) and shows them once it reaches 3; mbHide stops each frame from repeating
            // the call. A frame that jumps past the whole window never hides them.
            if (!mbHide && LocalTime >= mDisappearTime && LocalTime < mAppearTime)
            {
                SetWeaponVisible(false);
            }

            if (mbHide && LocalTime >= mAppearTime)
            {
                SetWeaponVisible(true);
            }
        }

        private void SetWeaponVisible(bool bVisible)
        {
            // mbHide is set even when neither flag is set or a bind point is missing.
            mbHide = !bVisible;

            if (mbHideLeftWeapon)
            {
                // The transform is cached after a successful lookup; a missing bind point is
                // looked up again on later calls.
                if (null == mLeftWeapon)
                {
                    mLeftWeapon = Entity.GetBindPoint(mLeftWeaponBindPoint);

                }

                if (null != mLeftWeapon)
                {
                    mLeftWeapon.gameObject.SetActive(bVisible);
                }

            }

            if (mbHideRightWeapon)
            {
                if (null == mRightWeapon)
                {
                    mRightWeapon = Entity.GetBindPoint(mRightWeaponBindPoint);
                }

                if (null != mRightWeapon)
                {
                    mRightWeapon.gameObject.SetActive(bVisible);
                }
            }      
        }
      
        //暂停
        internal override void Pause()
        {
            base.Pause();
        }

        //重新开始
        internal override void Restart()
        {
            base.Restart();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
          
            // Visibility is restored only in window mode; in hide-on-trigger mode the weapons stay
            // hidden after destroy.
            if (mbHide && mAppearTime > mDisappearTime)
            {
                SetWeaponVisible(true);
            }
        }
        //预加载
        internal override void PreLoad()
        {
        }

        //获取资源列表
        internal override void GetResAsset(System.Collections.Generic.HashSet<string> setRes)
        {
        }

    }
}
