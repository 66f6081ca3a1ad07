/*
 * A timeline act that multiplies the entity's uniform scale by EndScale when triggered and returns
 * it to the pre-trigger scale on destroy. When ScaleTimeProcessTime is positive, both changes are
 * handed to an MUEntityActorScale component over that duration; otherwise SetScale applies them at
 * once. fStartScale carries the base scale from trigger to destroy.
 */
using System.Reflection;
using UnityEngine;
using x3used;
namespace MUEngine.Implement
{
    [ActTypeName(ActType.ActorScale)]
    [Obfuscation(Exclude = true)]
    [DisplayName("模型缩放")]
    class MUActActorScale : MUActComponent
    {
        public MUActActorScale()
            : base()
        { }

        //构造函数
        protected MUActActorScale(MUActActorScale src)
            : base(src)
        {
            // Only the two editable properties are copied; fStartScale is recomputed on each
            // trigger.
            EndScale = src.EndScale;
            ScaleTimeProcessTime = src.ScaleTimeProcessTime;
        }

        //创建拷贝
        public override MUActComponent CreateCopy()
        {
            return new MUActActorScale(this);
        }



        [DisplayName("模型缩放比例")]
        public float EndScale
        {
            get
            {
                return fEndScale;

            }
            set
            {
                this.fEndScale = value;
               
            }
        }

        [DisplayName("缩放时间")]
        public float ScaleTimeProcessTime
        {
            get
            {
                return fScaleTimeProcessTime;

            }
            set
            {
                this.fScaleTimeProcessTime = value;
               
            }
        }


        float fScaleTimeProcessTime = 0;
        /// <summary>
        /// Base scale that EndScale multiplies and that OnDestroy restores; it defaults to 1.
        /// </summary>
        float fStartScale = 1;
        float fEndScale = 1;
        //开始触发
        public override void Start()
        {
            base.Start();
        }

        //触发
        internal override void OnTrigger()
        {

            base.OnTrigger();

            if (ScaleTimeProcessTime > 0)
            {
                MUEntityActorScale comp = Entity.GetComponent<MUEntityActorScale>();
                if (comp == null)
                {
                    // With no scaler, the base is the entity's current x scale. With an existing
                    // scaler, its pending target is used, so stacked acts multiply targets rather
                    // than a mid-tween value. For example, a scaler heading to 2 with EndScale 1.5
                    // gives a target of 3.
                    this.fStartScale = this.Entity.Scale.x;
                    comp = Entity.AddComponent<MUEntityActorScale>();
 
                }
                else
                {
                    this.fStartScale = comp.ActorEndScale;
                }

                // The tween always starts from the current x scale, whatever base was chosen.
                comp.ActorStartScale = this.Entity.Scale.x;
                comp.ActorEndScale = this.EndScale * this.fStartScale;
                comp.ActorScaleTimeProcessTime = this.ScaleTimeProcessTime;
                comp.StartScale();

          
            }
            else
            {
                // Instant path: only x is read. For example, x = 0.8 with EndScale 2 sets all
                // three axes to 1.6.
                this.fStartScale = this.Entity.Scale.x;
                float fscale = this.EndScale * this.fStartScale;
                this.Entity.SetScale( fscale,  fscale,  fscale );

            }


        }

        //更新数据
        public override void Update()
        {
            base.Update();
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
            // Tweens from the current x scale back to fStartScale over the same duration, adding a
            // scaler if none is present.
            if (ScaleTimeProcessTime > 0)
            {
                MUEntityActorScale comp = Entity.GetComponent<MUEntityActorScale>();
                if (comp == null)
                {
                    comp = Entity.AddComponent<MUEntityActorScale>();
                }

                comp.ActorStartScale = this.Entity.Scale.x;
                comp.ActorEndScale = this.fStartScale;
                comp.ActorScaleTimeProcessTime = this.ScaleTimeProcessTime;

                comp.StartScale();
            }
            else
            {
                this.Entity.SetScale(fStartScale, fStartScale, fStartScale);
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
