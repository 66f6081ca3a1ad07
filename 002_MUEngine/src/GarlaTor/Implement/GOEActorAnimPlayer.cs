/*
 * Plays an actor's Animator-driven actions one at a time, loading the animation clips each action
 * needs before it starts. OnEntityLoadDone binds the Animator and hooks animation events, then
 * starts an async load of trigger data; when that data arrives, the caller's callback runs.
 * Trigger plays and story state plays become pooled IGOEActorAni items in a FIFO queue.
 * LoadAndPlayNextAnim takes one item at a time, loads its clips through GOEActorAnimationLoader if
 * they are not cached, and plays it on the Animator and on any attached component players. It then
 * releases the item back to the pool and moves on to the next. Animator.enabled is derived from a
 * word of enable reasons, and OnDestroy sets mReleased so that late load callbacks return without
 * effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GarlaTor;
using MUEngine;
using MUEngine.Implement;

namespace GarlaTor.Implement
{
    /// @note Animtiontor 动画播放组件
    internal class GOEActorAnimPlayer : IGOEActorAnimPlayer
    {
        /// 动作回调函数
        private Action<string> mOnAniEventFunc;
        /// <summary>
        /// The setter only stores the delegate, and OnAniEvent reads it each time an event fires,
        /// so assigning null silences events without unhooking the export component.
        /// </summary>
        public Action<string> OnAniEventFunc
        {
            get { return mOnAniEventFunc; }
            set { mOnAniEventFunc = value; }
        }

        /// <summary>
        /// Loads clips by name and keeps them in its cache. OnDestroy releases it and sets it to
        /// null, and the loading entry points check mReleased before they use it.
        /// </summary>
        private GOEActorAnimationLoader mLoader = new GOEActorAnimationLoader();

        /// <summary>
        /// Cached copy of the Animator's parameter list, used to map a name hash back to a name.
        /// HasTrigger and GetTriggerNameByHash fetch it again from the Animator while it is null or
        /// empty.
        /// </summary>
        private AnimatorControllerParameter[] mAnimatorParams = null;
        private MUActorEntity mActor;

        /// 动画播放器
        private Animator mAnimator = null;
        /// 动画播放器是否可用
        private int mAnimatorEnableFlag = 0;

        /// <summary>
        /// Shared empty result handed to preload callbacks when nothing needs loading, so that case
        /// allocates no array.
        /// </summary>
        private AnimationClip[] mDummy = new AnimationClip[0];

        /// 要播放的动画队列
        private List<IGOEActorAni> mToPlayAnis = new List<IGOEActorAni>();
        /// 当前正要播放的动画
        private IGOEActorAni mToPlayAni = null;
        /// 是否在加载动作中
        private bool mIsLoading = false;
        /// 触发器数据
        private IActorAnimatorTriggerDataRuntime mAniNeedLoadData = null;

        /// 额外组件，播放独立动作，如头部表情
        private List<GOEActorComponentAnimPlayer> mComponentAniPlayers = new List<GOEActorComponentAnimPlayer>();
        /// <summary>
        /// Set at the start of OnDestroy. The trigger-data and clip-load callbacks check it, so
        /// results that arrive after destruction are dropped.
        /// </summary>
        private bool mReleased = false;

        public GOEActorAnimPlayer()
        {
        }

        /// <summary>
        /// Binds the Animator and actor, then starts the async trigger-data load. The callback runs
        /// only after that data is stored, and never if OnDestroy runs first. Until the data
        /// arrives mAniNeedLoadData is null, so trigger clip lists computed from it come back as
        /// the cache's DummyStrs.
        /// </summary>
        public void OnEntityLoadDone(Animator ani, MUActorEntity actor, System.Action callback)
        {
            mActor = actor;
            mAnimator = ani;
            // The Animator is forced on, then OnUpdateAnimatorEnableState reconciles it with the
            // current flag word.
            mAnimator.enabled = true;
            OnUpdateAnimatorEnableState();
            mAnimatorParams = ani.parameters;
            mLoader.Init(mActor, ani);
            GOEActorAnimatorTriggerDataMgr mgr = GOEActorAnimatorTriggerDataMgr.Instance;

            // The export component is reused if the model already has one and added otherwise, so
            // the event hook below always has a target.
            GOEActorEntityExportInfo export_info = ani.gameObject.GetComponent<GOEActorEntityExportInfo>();
            if (export_info == null)
            {
                export_info = ani.gameObject.AddComponent<GOEActorEntityExportInfo>();
            }
            // Animation events raised on the model's export component reach OnAniEventFunc through
            // OnAniEvent.
            export_info.OnEventCallback = OnAniEvent;
            // The flag word is zeroed after the enable state was applied above, so this line does
            // not change Animator.enabled. The next SetAnimatorEnabled or OnSetAnimatorEnable call
            // starts from zero.
            mAnimatorEnableFlag = 0;

            // The trigger-data asset is named by the export info entry "TriggerDataObj".
            string data_file = export_info.GetExternInfo("TriggerDataObj");

            mgr.LoadTriggerData(data_file, (trigger_dat) =>
            {
                OnLoadTriggerData(trigger_dat, callback);
            });
        }

        private void OnLoadTriggerData(IActorAnimatorTriggerDataRuntime trigger_data, System.Action callback)
        {
            // A destroyed player keeps mAniNeedLoadData null and never calls back. The delegate
            // relies on this to discard a load that a newer model load has superseded.
            if (mReleased)
            {
                return;
            }

            mAniNeedLoadData = trigger_data;

            if (callback != null)
            {
                callback();
            }
        }

        public void OnDestroy()
        {
            // The flag is set first so that loader callbacks still in flight see it and return.
            mReleased = true;

            if (mLoader != null)
            {
                mLoader.Release();
                mLoader = null;
            }
            // Queued items and the current item go back to the module cache pool through Release.
            // mAnimator itself is left as it is.
            foreach (var toplay in mToPlayAnis)
            {
                toplay.Release();
            }
            mToPlayAnis.Clear();
            if (mToPlayAni != null)
            {
                mToPlayAni.Release();
                mToPlayAni = null;
            }
            mComponentAniPlayers.Clear();
            mAnimatorEnableFlag = 0;
        }

        /// <summary>
        /// 添加独立播放动画组件
        /// </summary>
        /// <param name="go"></param>
        public void AddComponentAniPlayer(GameObject go)
        {
            // There is no duplicate check: adding the same object twice creates two players, and
            // both receive every play and cancel.
            GOEActorComponentAnimPlayer comp_ani = new GOEActorComponentAnimPlayer(go);
            mComponentAniPlayers.Add(comp_ani);
        }

        public void RemoveComponentAniPlayer(GameObject go)
        {
            // Only the first player bound to go is removed; a second entry for the same object
            // stays.
            for (int i = 0; i < mComponentAniPlayers.Count; ++i)
            {
                GOEActorComponentAnimPlayer player = mComponentAniPlayers[i];
                if (player.CompGo == go)
                {
                    mComponentAniPlayers.RemoveAt(i);
                    break;
                }
            }
        }

        //动作消息处理
        private void OnAniEvent(string event_name)
        {
            if (mOnAniEventFunc != null)
            {
                mOnAniEventFunc(event_name);
            }
        }

        /// 开始载入动作与动作内的子动作
        public void PreloadAnim(int trigger_hash, Action<bool, AnimationClip[]> callback)
        {
            // The request is dropped without a callback when the player is released, when no
            // Animator is bound yet, or when no Animator parameter has this hash. Otherwise the
            // trigger data decides which clips to load.
            if (mReleased)
            {
                return;
            }
            string trigger_name;
            if (mAnimator == null || !HasTrigger(trigger_hash, out trigger_name))
            {
                return;
            }
            string[] needload_anis = GOEActorTriggerAniDat.CalcNeedLoadAnimations(mAniNeedLoadData, trigger_name);
            PreloadAnims(needload_anis, callback);
        }

        private void PreloadAnim(IGOEActorAni ani, Action<bool, AnimationClip[]> callback)
        {
            if (mReleased)
            {
                return;
            }
            // Queue path: the item itself reports which clips it needs from the loaded trigger
            // data.
            string[] needload_anis = ani.GetNeedLoadAnimations(mAniNeedLoadData);
            PreloadAnims(needload_anis, callback);
        }

        public void SetAnimatorEnabled(bool enable, ActorAnimatorEnableFlag flag)
        {
            if (mReleased)
            {
                return;
            }
            // Ignored without a controller. Otherwise only this reason is set or cleared, and
            // Animator.enabled is recomputed from all reasons together.
            if (mAnimator == null || mAnimator.runtimeAnimatorController == null)
            {
                return;
            }
            SetAnimatorEnableFlag(enable, flag);
            OnUpdateAnimatorEnableState();
        }

        public bool IsAnimatorEnabled()
        {
            if (mReleased)
            {
                return false;
            }
            // Returns false without a controller, which also makes PlayAnimByAnimator and
            // ReadyPlayAnim skip their work.
            if (mAnimator == null || mAnimator.runtimeAnimatorController == null)
            {
                return false;
            }
            return mAnimator.enabled;
        }
        /// 开始载入animator状态中的动作
        public void PreloadStoryAnim(string state_name, Action<AnimationClip> callback)
        {
            if (mReleased)
            {
                return;
            }
            string ani_name = GOEActorStateAniDat.CalcNeedLoadAnimation(mAniNeedLoadData, state_name);

            // An empty name means the state needs no clip, so the caller gets null immediately and
            // synchronously.
            if (ani_name == "")
            {
                if (callback != null)
                {
                    callback(null);
                }
                return;
            }
            string[] needload_anis = new string[] { ani_name };
            // On success the clip is looked up by name in the loader cache rather than taken from
            // the list the load returned.
            PreloadAnims(needload_anis, (succ, ani_lst) =>
            {
                if (!succ)
                {
                    if (callback != null)
                    {
                        callback(null);
                    }
                    return;
                }
                if (callback != null)
                {
                    AnimationClip clip = mLoader.FindAniInCache(ani_name);
                    callback(clip);
                }
            });
        }


        private void PreloadAnims(string[] needload_anis, Action<bool, AnimationClip[]> callback)
        {
            // An empty list completes synchronously with mDummy. Otherwise the loader reports the
            // clips later, and this method always passes success as true.
            if (needload_anis.Length == 0)
            {
                if (callback != null)
                {
                    callback(true, mDummy);
                }
                return;
            }
            mLoader.LoadAniList(needload_anis, (clips) =>
            {
                if (callback != null)
                {
                    callback(true, clips);
                }
            });
        }

        private bool IsInCache(IGOEActorAni ani_dat)
        {
            string[] needload_anis = ani_dat.GetNeedLoadAnimations(mAniNeedLoadData);
            // An item with nothing to load counts as cached, so LoadAndPlayNextAnim plays it
            // without waiting.
            if (needload_anis.Length == 0)
            {
                return true;
            }
            return mLoader.IsInCache(needload_anis);
        }

        /// <summary>
        /// 设置AnimBool的bool值
        /// </summary>
        public void SetAnimatorBool(int name_hash, bool val)
        {
            if (mReleased)
            {
                return;
            }
            if (mAnimator == null)
            {
                return;
            }
            mAnimator.SetBool(name_hash, val);
        }

        /// <summary>
        /// 设置AnimFloat的float值
        /// </summary>
        public void SetAnimatorFloat(int name_hash, float val)
        {
            if (mReleased)
            {
                return;
            }
            if (mAnimator != null)
            {
                mAnimator.SetFloat(name_hash, val);
            }
        }

        /// <summary>
        /// 设置AnimInt的int值
        /// </summary>
        public void SetAnimatorInt(int name_hash, int val)
        {
            if (mAnimator == null)
            {
                return;
            }
            mAnimator.SetInteger(name_hash, val);
        }

        /// <summary>
        /// 设置Animator层权重
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="weight"></param>
        public void SetLayerWeight(int layer, float weight)
        {
            if (mReleased)
            {
                return;
            }
            // Layer indexes at or past layerCount are ignored. With 3 layers, indexes 0 to 2 are
            // applied and 3 does nothing.
            if (layer >= mAnimator.layerCount)
            {
                return;
            }
            mAnimator.SetLayerWeight(layer, weight);
        }

        /// <summary>
        /// 动画片段
        /// </summary>
        /// <param name="state_name"></param>
        /// <param name="normalized_time">在片段中的位置</param>
        public void StoryPlay(string state_name, float normalized_time)
        {
            if (mReleased)
            {
                return;
            }
            // Takes a pooled state item for this actor, queues it behind earlier requests, and
            // kicks the queue. The Animator call happens only when the item reaches the front and
            // its clip is loaded.
            GOEActorStateAniDat content = GOEActorAnimModuleCache.Instance.RequireStateAniDat(mActor);
            content.InitPlay(state_name, normalized_time);
            mToPlayAnis.Add(content);
            LoadAndPlayNextAnim();
        }

        public void StoryPlayInFixedTime(string state_name, float fixed_time)
        {
            if (mReleased)
            {
                return;
            }
            // Same queuing as StoryPlay, but the start point is a fixed time rather than a
            // normalized position.
            GOEActorStateAniDat content = GOEActorAnimModuleCache.Instance.RequireStateAniDat(mActor);
            content.InitPlayInFixedTime(state_name, fixed_time);
            mToPlayAnis.Add(content);
            LoadAndPlayNextAnim();
        }

        public void StoryCrossFadeInFixedTime(string state_name, float transition_duration, float fixed_time)
        {
            if (mReleased)
            {
                return;
            }
            // Same queuing; the item keeps both the cross-fade duration and the start time.
            GOEActorStateAniDat content = GOEActorAnimModuleCache.Instance.RequireStateAniDat(mActor);
            content.InitCrossFadeInFixedTime(state_name, transition_duration, fixed_time);
            mToPlayAnis.Add(content);
            LoadAndPlayNextAnim();
        }

        /// <summary>
        /// 播放一个动作
        /// </summary>
        /// <param name="name_hash"></param>
        public void PlayAnimByAnimator(int name_hash)
        {
            if (mReleased)
            {
                return;
            }
            string trigger_name;
            // A hash that matches no Animator parameter is dropped.
            if (!HasTrigger(name_hash, out trigger_name))
            {
                return;
            }
            // While the Animator is disabled, the play is discarded rather than queued, so it does
            // not happen after the Animator is re-enabled.
            bool need_skip = !IsAnimatorEnabled();
            if (need_skip)
            {
                return;
            }

            // The pooled trigger item returns to the pool through Release once it has played, or
            // when it is cancelled.
            GOEActorTriggerAniDat toplay = GOEActorAnimModuleCache.Instance.RequireTriggerAniDat();
            toplay.Init(mActor, trigger_name, name_hash);
            mToPlayAnis.Add(toplay);
            LoadAndPlayNextAnim();
        }

        //载入动作并播放
        private void LoadAndPlayNextAnim()
        {
            if (mReleased)
            {
                return;
            }
            // Only one item is in flight at a time. While its clips load, new requests stay queued
            // and this call returns; OnPreloadAnimCallback clears the flag and resumes the queue.
            if (mIsLoading)
            {
                return;
            }
            if (mToPlayAnis.Count == 0)
            {
                return;
            }
            // The queue is FIFO. Example: StoryPlay A and then PlayAnimByAnimator B give [A, B]; A
            // plays once its clip is loaded, then B.
            mToPlayAni = mToPlayAnis[0];
            mToPlayAnis.RemoveAt(0);
            mIsLoading = true;
            // A cached item plays synchronously, and ReadyPlayAnim calls back into this method for
            // the next item, so a run of cached items drains within one call.
            if (IsInCache(mToPlayAni))
            {
                mIsLoading = false;
                ReadyPlayAnim(true, mToPlayAni);
            }
            else
            {
                PreloadAnim(mToPlayAni, OnPreloadAnimCallback);
            }
        }

        private void OnPreloadAnimCallback(bool succ, AnimationClip[] ani_lst)
        {
            if (mReleased)
            {
                return;
            }
            // The flag is cleared before playing, so the LoadAndPlayNextAnim call at the end of
            // ReadyPlayAnim can start the next item.
            mIsLoading = false;
            ReadyPlayAnim(succ, mToPlayAni);
        }

        private void ReadyPlayAnim(bool succ, IGOEActorAni toplay_ani)
        {
            bool need_skip = !IsAnimatorEnabled();
            if (need_skip)
            {
                return;
            }

            // mToPlayAni is null if CancelAction ran during the load. In that case the late result
            // plays nothing and the queue simply continues.
            if (succ && mToPlayAni == toplay_ani && mToPlayAni != null)
            {
                toplay_ani.Play(mAnimator, mComponentAniPlayers);
            }

            // The item goes back to the pool whether or not it played, and then the next item is
            // started.
            if (mToPlayAni != null)
            {
                mToPlayAni.Release();
                mToPlayAni = null;
            }
            LoadAndPlayNextAnim();
        }

        /// 中止正在播放动作
        public void CancelAction(float duration)
        {
            if (mReleased)
            {
                return;
            }

            // Every queued request and the current one are dropped. mIsLoading is left unchanged,
            // so if a load was pending, new requests wait for its callback before they play.
            foreach (var toplay in mToPlayAnis)
            {
                toplay.Release();
            }
            mToPlayAnis.Clear();
            if (mToPlayAni != null)
            {
                mToPlayAni.Release();
                mToPlayAni = null;
            }

            // Layer 0 is left alone, and every higher layer cross-fades to its "default" state.
            // With layerCount 3, layers 1 and 2 fade over duration.
            for (int layer = 1; layer < mAnimator.layerCount; ++layer)
            {
                mAnimator.CrossFade("default", duration, layer);
            }
            // Attached component players are cancelled with the same duration.
            foreach (var comp_ani in mComponentAniPlayers)
            {
                comp_ani.CancelAction(duration);
            }
        }

        public string GetTriggerNameByHash(int trigger_hash)
        {
            // Returns the name of the first parameter whose hash matches, or "" when none does.
            // The parameter list is fetched again from the Animator while it is empty.
            if (mAnimatorParams == null || mAnimatorParams.Length == 0)
            {
                mAnimatorParams = mAnimator.parameters;
            }
            for (int i = 0; i < mAnimatorParams.Length; ++i)
            {
                AnimatorControllerParameter param = mAnimatorParams[i];
                if (param.nameHash == trigger_hash)
                {
                    return param.name;
                }
            }
            return "";
        }

        /// <summary>
        /// A parameter of any type matches, not only triggers. The first match's name is returned
        /// through name, which stays null when the method returns false.
        /// </summary>
        private bool HasTrigger(int actname_hash, out string name)
        {
            name = null;
            if (mAnimatorParams == null || mAnimatorParams.Length == 0)
            {
                mAnimatorParams = mAnimator.parameters;
            }
            if (mAnimatorParams == null)
            {
                return false;
            }
            foreach (AnimatorControllerParameter param in mAnimatorParams)
            {
                if (param.nameHash == actname_hash)
                {
                    name = param.name;
                    return true;
                }
            }
            return false;
        }

        /// CG相机活动时等屏蔽renderer渲染　
        public void OnSetAnimatorEnable(bool show)
        {
            if (mReleased)
            {
                return;
            }
            if (mAnimator != null)
            {
                // Render visibility is one more enable reason, RenderVisibleEnable, combined with
                // the others. Unlike SetAnimatorEnabled, this path does not require a controller.
                SetAnimatorEnableFlag(show, ActorAnimatorEnableFlag.RenderVisibleEnable);
                OnUpdateAnimatorEnableState();
            }
        }

        private void SetAnimatorEnableFlag(bool enable, ActorAnimatorEnableFlag flag)
        {
            // Only the entry for this reason is updated; the other reasons keep their state.
            mAnimatorEnableFlag = BitBool.SetBool(mAnimatorEnableFlag, (int)flag, enable);
        }

        private void OnUpdateAnimatorEnableState()
        {
            // Animator.enabled is written only when it differs from the value the flag word gives.
            bool need_enabled = BitBool.IsTrue(mAnimatorEnableFlag);
            if (mAnimator.enabled != need_enabled)
            {
                mAnimator.enabled = need_enabled;
            }
        }
    }
}
