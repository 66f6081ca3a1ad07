/*
 * Leaves afterimages of an entity for the span of the act by starting an MUEntityGhost component
 * with the interval and fade-out settings. If the entity already has such a component, it is
 * reused.
 */
using System.Collections.Generic;
using System;
using System.Reflection;

namespace MUEngine.Implement
{
    [ActTypeName(ActType.ActorGhost)]
    [DisplayName("角色残影")]
    [Obfuscation(Exclude = true)]
    class MUActGhost : MUActComponent
    {
        public MUActGhost() { }

        protected MUActGhost(MUActGhost src) : base(src)
        {
            this.IntervalTime = src.IntervalTime;
            this.FadeoutTime = src.FadeoutTime;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActGhost(this);
        }

        [DisplayName("间隔时间")]
        public float IntervalTime
        {
            get { return intervalTime; }
            set
            {
                // Negative values are stored as 0 for both timings.
                intervalTime = Math.Max(value, 0);
            }
        }

        [DisplayName("淡出时间")]
        public float FadeoutTime
        {
            get { return fadeoutTime; }
            set
            {
                fadeoutTime = Math.Max(value, 0);
            }
        }


        float intervalTime = 0;
        float fadeoutTime = 0;

        MUEntityGhost mGhost = null;

        internal override void OnTrigger()
        {
            base.OnTrigger();

            mGhost = Entity.GetComponent<MUEntityGhost>();
            if (mGhost == null)
            {
                mGhost = Entity.AddComponent<MUEntityGhost>();
            }

            // The ghost runs for the act's span: TriggerTime 1 and EndTime 2.5 give 1.5 seconds.
            mGhost.Begin(EndTime - TriggerTime, this.IntervalTime, this.fadeoutTime, null);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (mGhost != null)
            {
                // Only the ghost's OnDestroy is called. The component stays on the entity, where
                // the next trigger finds it again through GetComponent.
                mGhost.OnDestroy();
            }
            mGhost = null;
        }

        internal override void GetResAsset(HashSet<string> setRes) { }
        internal override void PreLoad() { }
    }
}
