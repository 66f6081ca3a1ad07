/*
 * Changes an actor's Animator playback speed while the act runs. On trigger it remembers the
 * Animator's current speed and applies the configured one. On destroy it puts the remembered speed
 * back, but only if the entity is still an actor-type entity with an Animator. It needs no assets
 * and does no preloading.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using UnityEngine;
namespace MUEngine.Implement
{
    [ActTypeName(ActType.AnimationSpeed), Obfuscation(Exclude = true), DisplayName("角色动画速度")]
    class MUActAnimationSpeed : MUActComponent
    {
        float speed = 1f;
        float defaultSpeed = 1f;
        public MUActAnimationSpeed() : base()
        {
        }

        /// <summary>
        /// Only Speed is copied, because defaultSpeed is captured again at trigger time.
        /// </summary>
        protected MUActAnimationSpeed(MUActAnimationSpeed src) : base(src)
        {
            Speed = src.Speed;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActAnimationSpeed(this);
        }

        [DisplayName("速度")]
        public float Speed
        {
            set
            {
                // Together these two steps only raise negative values to zero. For example, -0.5
                // becomes 0, then max(0, -0.5) keeps 0, while 2 becomes 1, then max(1, 2) restores
                // 2.
                speed = Mathf.Clamp01(value);
                speed = Mathf.Max(speed, value);
            }
            get { return speed; }
        }

        internal override void OnTrigger()
        {
            base.OnTrigger();

            MUActorEntity actorEntity = Entity as MUActorEntity;
            if (actorEntity != null)
            {
                if (actorEntity.Animator != null)
                {
                    // The speed is saved on each trigger so OnDestroy can restore it. If no
                    // trigger saved a value, defaultSpeed stays at 1.
                    defaultSpeed = actorEntity.Animator.speed;
                    actorEntity.Animator.speed = speed;
                }
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            if (Entity != null)
            {
                MUActorEntity actorEntity = Entity as MUActorEntity;
                if (actorEntity != null)
                {
                    if (actorEntity.EntityType == EntityType.ActorEntity && actorEntity.Animator != null)
                    {
                        actorEntity.Animator.speed = defaultSpeed;
                    }
                }
            }
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
        }

        internal override void PreLoad()
        {
        }
    }
}
