/*
 * Stores one deferred animator command, made of a state name, one or two float arguments and a
 * PlayType, and issues it on layer 0 when Play is called. Instances are pooled: Release hands the
 * object to GOEActorAnimModuleCache once, and Reset clears the flag that prevents a second
 * hand-off.
 */
using System.Collections.Generic;
using x3used;
using UnityEngine;
using MUEngine;

namespace MUEngine.Implement
{
    class GOEActorStateAniDat : IGOEActorAni
    {
        public enum PlayType
        {
            Play,
            PlayInFixedTime,
            CrossFadeInFixedTime
        }
        PlayType mPlayType;

        string mStateName = "";
        /// <summary>
        /// Holds the normalized time, the fixed time or the transition duration, depending on
        /// mPlayType; mFloatVal2 is read only by the crossfade.
        /// </summary>
        float mFloatVal;
        float mFloatVal2;
        bool mReleased = false;
        MUActorEntity mActor;

        public GOEActorStateAniDat()
        {
            mActor = null;
        }

        public void SetActor( MUActorEntity actor)
        {
            mActor = actor;
        }
        public void Reset()
        {
            mReleased = false;
        }

        public void Release()
        {
            mActor = null;
            // mReleased keeps a repeated Release from putting the same instance into the pool
            // twice.
            if (!mReleased) {
                GOEActorAnimModuleCache.Instance.RecycleStateAniDat(this);
            }
            mReleased = true;
        }

        public void InitPlay(string state_name, float normalized_time)
        {
            mPlayType = PlayType.Play;
            mStateName = state_name;
            mFloatVal = normalized_time;
        }

        public void InitPlayInFixedTime(string state_name, float fixed_time)
        {
            mPlayType = PlayType.PlayInFixedTime;
            mStateName = state_name;
            mFloatVal = fixed_time;
        }

        public void InitCrossFadeInFixedTime(string state_name, float transition_duration, float fixed_time)
        {
            mPlayType = PlayType.CrossFadeInFixedTime;
            mStateName = state_name;
            mFloatVal = transition_duration;
            mFloatVal2 = fixed_time;
        }

        public string[] GetNeedLoadAnimations(IActorAnimatorTriggerDataRuntime trigger_dat)
        {
            // At most one name is returned; an empty string from the trigger data means nothing to
            // load and gives an empty array.
            string res = trigger_dat.GetStoryNeedLoadRes(mStateName);
            if (res != "") {
                return new string[] { res };
            }
            return new string[0];
        }

        public static string CalcNeedLoadAnimation(IActorAnimatorTriggerDataRuntime trigger_dat, string state_name)
        {
            return trigger_dat.GetStoryNeedLoadRes(state_name);
        }

        public void Play(Animator ani, List<GOEActorComponentAnimPlayer> component_plrs)
        {
            switch (mPlayType) {
            case PlayType.Play:
                ani.Play(mStateName, 0, mFloatVal);
                break;
            case PlayType.PlayInFixedTime:
                ani.PlayInFixedTime(mStateName, 0, mFloatVal);
                break;
            case PlayType.CrossFadeInFixedTime:
                // The arguments are the state, the transition duration mFloatVal, layer 0 and the
                // fixed time offset mFloatVal2.
                ani.CrossFadeInFixedTime(mStateName, mFloatVal, 0, mFloatVal2);
                break;
            }
        }

    }
}
