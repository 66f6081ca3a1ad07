/*
 * Gives an actor its own animator override controller and routes clip requests through an
 * AnimationClipCache bound to that controller. Init clones the animator's override controller,
 * copies its overrides and assigns the clone, and enables loading only if such a controller
 * existed. Release restores the original and destroys the clone. A single request is answered at
 * once from the cache, which promotes the clip, or is queued for loading; a batch request is
 * gathered through GroupFuncCallbackArg1.
 */
using System;
using System.Collections.Generic;
using x3used;
using UnityEngine;
using MUEngine;

namespace MUEngine.Implement
{
    class GOEActorAnimationLoader
    {
        AnimationClipCache mCache = new AnimationClipCache();

        private Animator mAni;
        private AnimatorOverrideController mOverrideController = null;
        private AnimatorOverrideController mOrigOverrideCtrler = null;
        private bool mIsInit = false;

        public GOEActorAnimationLoader()
        {
        }

        public void Init(MUActorEntity actor, Animator ani)
        {
            mAni = ani;
            // Without an override controller mIsInit stays false, and every later load request
            // returns without calling its callback.
            AnimatorOverrideController controller = ani.runtimeAnimatorController as AnimatorOverrideController;
            mOrigOverrideCtrler = controller;
            if (controller != null) {
                // The clone means slot changes made by the cache affect only this animator's
                // controller.
                mOverrideController = GameObject.Instantiate<AnimatorOverrideController>(controller);
                mOverrideController.runtimeAnimatorController = controller.runtimeAnimatorController;
                List<KeyValuePair<AnimationClip, AnimationClip>> overrides = new List<KeyValuePair<AnimationClip, AnimationClip>>();
                controller.GetOverrides(overrides);
                mOverrideController.ApplyOverrides(overrides);
                ani.runtimeAnimatorController = mOverrideController;
                mCache.Init(actor, mAni, mOverrideController);
                mIsInit = true;
            }
        }

        public void Release()
        {
            // The cache is released first, so its reset to "default" runs while the clone is still
            // assigned.
            mCache.Release();
            if (mOverrideController != null) {
                GameObject.DestroyImmediate(mOverrideController);
                mOverrideController = null;
            }
            if (mOrigOverrideCtrler != null) {
                mAni.runtimeAnimatorController = mOrigOverrideCtrler;
            }
            mOrigOverrideCtrler = null;
        }

        public bool IsInCache(string[] ani_list)
        {
            // Returns true only if every name is cached; an empty array gives true.
            for (int i = 0; i < ani_list.Length; ++i) {
                string ani_name = ani_list[i];
                bool is_in = mCache.IsInCache(ani_name);
                if (!is_in) {
                    return false;
                }
            }
            return true;
        }

        public AnimationClip FindAniInCache(string ani_name)
        {
            AnimationClip clip = mCache.FindAniInCache(ani_name);
            return clip;
        }
        
        public void LoadAniList(string[] ani_list, Action<AnimationClip[]> callback)
        {
          
            if (!mIsInit) {
                return;
            }
            var cb = new GroupFuncCallbackArg1<AnimationClip>(callback);
            // An extra void function is registered before the per-clip callbacks and called only
            // after every LoadAni call has been issued.
            Action fn_start_loading = cb.AddVoidFunc();

            int ani_num = ani_list.Length;
            for (int i = 0; i < ani_num; ++i) {
                string ani_name = ani_list[i];
                LoadAni(ani_name, cb.AddFunc());
            }

            fn_start_loading();
        }

        public void LoadAni(string ani_name, Action<AnimationClip> callback)
        {
            if (!mIsInit) {
                return;
            }
            // A cached clip is promoted and returned synchronously; any other name goes through
            // the cache queue and calls back later, possibly with null.
            if (!mCache.IsInCache(ani_name)) {
                mCache.LoadAni(ani_name, callback);
            }
            else {
                AnimationClip clip = mCache.PriorityUp(ani_name);
                if (callback != null) {
                    callback(clip);
                }
            }
        }

    }
}
