/*
 * Plays one animator state on an actor entity when the act triggers, optionally cancelling the
 * action already running with a blend time. Preloading goes through the entity and reports
 * completion via onLoaded, which sets Loaded and fires LoadedCallback. While the act is scrubbed,
 * SetLocalTime freezes the animator and poses it by elapsed time. Pause and Restart toggle
 * animator speed between 0 and 1, and OnTrigger sets speed back to 1 so a frozen animator plays
 * again.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using UnityEngine;

namespace MUEngine.Implement
{
    [DisplayName("角色动画")]
    [ActTypeName(ActType.AnimationQueue)]
    [Obfuscation(Exclude = true)]
    class MUActAnimation : MUActComponent
    {
        float crossfadeTime = 0.3f;
        float actionActionTime = 0.1f;
        bool mCancelAction = true;

        public MUActAnimation()
        {
            // Starts unloaded; only onLoaded, called back from PreloadAnim, marks it loaded.
            mLoaded = false;
        }

        protected MUActAnimation(MUActAnimation src) : base(src)
        {
            this.CancelAction = src.CancelAction;
            this.CancelActionTime = src.CancelActionTime;
            this.Animation1 = src.Animation1;
            this.StateLayer = src.StateLayer;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActAnimation(this);
        }

        [DisplayName("打断其他动作")]
        public bool CancelAction
        {
            get { return mCancelAction; }
            set { mCancelAction = value; }
        }

        [DisplayName("打断其他动作融合时间")]
        public float CancelActionTime
        {
            get { return actionActionTime; }
            set
            {
                // Negative blend times are stored as 0.
                actionActionTime = Math.Max(value, 0f);
            }
        }

        [DisplayName("动画1")]
        [JsonField(JsonFieldTypes.ClassAction)]
        public string Animation1 { get; set; }


        [DisplayName("状态层")]
        public string StateLayer { get; set; }

        internal override void OnTrigger()
        {
            base.OnTrigger();

            // Entities that are not actors are skipped, since animator control here goes through
            // MUActorEntity.
            MUActorEntity entity = this.Entity as MUActorEntity;
            if (entity == null)
            {
                return;
            }

            if (mCancelAction)
            {
                entity.CancelAction(actionActionTime);
            }

            int pStateTag = entity.GetTriggerHash(Animation1);
            entity.PlayAnimByAnimator(pStateTag);
            MUActorEntity mue = this.Entity as MUActorEntity;
            if (mue != null && mue.Animator != null) mue.Animator.speed = 1;

        }

        internal override void SetLocalTime(float time)
        {
            base.SetLocalTime(time);

            if (hasTriggered)
            {
                MUActorEntity entity = this.Entity as MUActorEntity;
                if (entity == null) return;
                // Poses Animation1 on layer 0 at elapsed time over clip length, capped at the end.
                // A 2-second clip at 0.5 seconds after TriggerTime plays at 0.25. A zero length
                // with positive elapsed time gives infinity, which the cap turns into 1.
                float length = entity.GetAnimationClipLength(Animation1);
                float localTime = time - TriggerTime;

                if (entity.Animator != null)
                {
                    entity.Animator.speed = 0;
                    float prop = localTime / length;
                    prop = Mathf.Min(prop, 1f);
                    entity.Animator.Play(Animation1, 0, prop);
                }
            }
        }

        internal override void Pause()
        {
            base.Pause();

            MUActorEntity mue = this.Entity as MUActorEntity;
            if (mue != null && mue.Animator != null) mue.Animator.speed = 0;
        }

        internal override void Restart()
        {
            base.Restart();

            MUActorEntity mue = this.Entity as MUActorEntity;
            if (mue != null && mue.Animator != null) mue.Animator.speed = 1;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            if (Entity == null) return;


            MUActorEntity entity = this.Entity as MUActorEntity;

            // When the act is not trigger-only, destroying it cancels the actor's current action
            // with a fixed 0.1 blend.
            if (!mOnlyTrigger && entity != null)
            {
                entity.CancelAction(0.1f);
            }
        }
        internal override void GetResAsset(HashSet<string> setRes) { }
        internal override void PreLoad()
        {
            MUActorEntity entity = this.Entity as MUActorEntity;
            // Resolves the state hash the same way OnTrigger does, so preload and playback target
            // the same state.
            int pStateTag = entity.GetTriggerHash(Animation1);
            entity.PreloadAnim(pStateTag, onLoaded);
        }
        void onLoaded(bool loaded, AnimationClip[] ani_names)
        {
            this.Loaded = loaded;
            if (LoadedCallback != null)
            {
                LoadedCallback();
            }
        }
    }
}
