/*
 * Queue item that plays one Animator trigger. The player asks it which clips the trigger data says
 * must be loaded. Once those clips are loaded, Play fires the trigger on the Animator and forwards
 * it to each attached component player. Instances come from GOEActorAnimModuleCache and return to
 * it through Release.
 */
using System.Collections.Generic;
using UnityEngine;
using GarlaTor;
using MUEngine;
using MUEngine.Implement;

namespace GarlaTor.Implement
{
    internal class GOEActorTriggerAniDat : IGOEActorAni
    {
        private int mTriggerHash;
        private string mTriggerName = "";
        private MUActorEntity mActor;
        private bool mReleased = false;

        public GOEActorTriggerAniDat()
        {

        }
        public void Init(MUActorEntity actor, string trigger_name, int trigger_hash)
        {
            mActor = actor;
            mTriggerName = trigger_name;
            mTriggerHash = trigger_hash;
        }

        public void Reset()
        {
            mReleased = false;
        }

        public void Release()
        {
            // The guard stops repeated Release calls from putting this instance into the pool
            // twice; Reset clears it for the next use.
            if (!mReleased)
            {
                GOEActorAnimModuleCache.Instance.RecycleTriggerAniDat(this);
                mReleased = true;
            }
        }

        public string[] GetNeedLoadAnimations(IActorAnimatorTriggerDataRuntime trigger_dat)
        {
            return CalcNeedLoadAnimations(trigger_dat, mTriggerName);
        }

        public static string[] CalcNeedLoadAnimations(IActorAnimatorTriggerDataRuntime trigger_dat, string trigger_name)
        {
            if (trigger_dat == null)
            {
                return GOEActorAnimModuleCache.Instance.DummyStrs;
            }
            string[] res = trigger_dat.GetNeedLoadRes(trigger_name);
            // A list holding a single empty name is treated like missing data and mapped to the
            // cache's DummyStrs.
            if (res.Length == 1 && res[0] == "")
            {
                return GOEActorAnimModuleCache.Instance.DummyStrs;
            }
            return res;
        }

        public void Play(Animator ani, List<GOEActorComponentAnimPlayer> component_plrs)
        {
            // The same hash is forwarded to every component player, so attached parts fire the
            // same trigger.
            ani.SetTrigger(mTriggerHash);
            foreach (var comp_plr in component_plrs)
            {
                comp_plr.PlayAnimByAnimator(mTriggerHash);
            }
        }
    }
}
