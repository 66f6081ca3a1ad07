/*
 * Shows an effect entity on the act's entity when the track triggers, and removes it when the
 * track ends, either at once or after a delay handed to MUActAFAutoDestroyMgr. Each trigger adds
 * one effect to mEffect, so Pause and Restart reach all of them. PreLoad only loads the effect
 * resource ahead of time, and GetResAsset reports its name when resources are gathered.
 */
using System.Collections.Generic;
using System.Reflection;

namespace MUEngine.Implement
{
    /// <summary>
    /// Shows an effect on the actor from the trigger on. When the track ends the effect is removed
    /// after DelayDestroyTime seconds (through MUActAFAutoDestroyMgr), or at once with no delay.
    /// </summary>
    [ActTypeName(ActType.ActorEffect)]
    [DisplayName("角色特效")]
    [Obfuscation(Exclude = true)]
    public class MUActActorEffect : MUActComponent
    {
        protected string mEffectName = "";
        /// <summary>
        /// One entry per trigger on this copy; emptied by DoDestroy.
        /// </summary>
        protected List<Entity> mEffect = new List<Entity>();
        /// <summary>
        /// Shows the effect even while the actor is not render-visible.
        /// </summary>
        protected bool mShow_IgnoreCondition = false;

        private string mBindPoint = "";
        private float mScale = -1.0f;
        private float mDelayDestroyTime = 0.0f;
        /// <summary>
        /// The entity the effects were added to, kept so DoDestroy removes them from that same
        /// entity.
        /// </summary>
        private Entity mOwner;

        public MUActActorEffect()
        {
        }

        /// <summary>
        /// Copies only the configured values; each copy starts with no effects and no owner.
        /// </summary>
        protected MUActActorEffect(MUActActorEffect src) : base(src)
        {
            mEffectName = src.mEffectName;
            mBindPoint = src.mBindPoint;
            mScale = src.mScale;
            mDelayDestroyTime = src.mDelayDestroyTime;
            mShow_IgnoreCondition = src.mShow_IgnoreCondition;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActActorEffect(this);
        }

        [DisplayName("特效名")]
        public string EffectName
        {
            get { return mEffectName; }
            set { mEffectName = value; }
        }

        [DisplayName("绑点")]
        public string BindPoint
        {
            get { return mBindPoint; }
            set { mBindPoint = value; }
        }

        [DisplayName("缩放")]
        public float Scale
        {
            get { return mScale; }
            set { mScale = value; }
        }

        [DisplayName("延迟销毁时间")]
        public float DelayDestroyTime
        {
            get { return mDelayDestroyTime; }
            set { mDelayDestroyTime = value; }
        }

        internal override void OnTrigger()
        {
            base.OnTrigger();

            // With no effect name or no entity, nothing is shown.
            if (mEffectName == "" || Entity == null)
            {
                return;
            }
            // Unless mShow_IgnoreCondition is set, an actor that is not render-visible gets no
            // effect for this trigger.
            if (!mShow_IgnoreCondition && !Entity.ResultRenderVisible)
            {
                return;
            }

            mOwner = Entity;
            Entity effect = mOwner.AddEffect(mEffectName, mBindPoint, mScale);
            effect.Load();
            mEffect.Add(effect);
        }

        internal override void Pause()
        {
            base.Pause();
            foreach (Entity effect in mEffect)
            {
                effect.Pause();
            }
        }

        internal override void Restart()
        {
            base.Restart();
            foreach (Entity effect in mEffect)
            {
                effect.Restart();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Nothing was shown, so there is nothing to remove or delay.
            if (mEffect.Count == 0)
            {
                return;
            }
            if (mDelayDestroyTime > 0.0f)
            {
                // The effects stay in mEffect until the manager later calls DoDestroy.
                MUActAFAutoDestroyMgr.Instance().AddActActorEffect(this, mDelayDestroyTime);
            }
            else
            {
                DoDestroy();
            }
        }

        /// <summary>
        /// Removes the effects this track showed.
        /// </summary>
        internal void DoDestroy()
        {
            foreach (Entity effect in mEffect)
            {
                mOwner.RemoveAttach(effect, false);
            }
            // Cleared so a later DoDestroy has nothing left to remove again.
            mEffect.Clear();
        }

        internal override void PreLoad()
        {
            if (mEffectName == "")
            {
                return;
            }
            // Reset so the act's preload counting waits for the callback below.
            Loaded = false;
            MURoot.ResMgr.GetAsset(mEffectName, (string res_name, UnityEngine.Object obj) =>
            {
                if (obj != null)
                {
                    // Only the load itself is wanted here, so the asset is handed back at once.
                    MURoot.ResMgr.ReleaseAsset(res_name, obj);
                }
                Loaded = true;
                // Reports to the act's preload counting, which checks Loaded before counting this
                // track.
                if (LoadedCallback != null)
                {
                    LoadedCallback();
                }
            });
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
            if (mEffectName != "")
            {
                setRes.Add(mEffectName);
            }
        }
    }
}
