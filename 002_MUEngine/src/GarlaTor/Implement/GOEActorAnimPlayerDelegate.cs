/*
 * Fronts GOEActorAnimPlayer so that callers can issue animation commands before a player is ready.
 * OnEntityLoadDone builds a new player in mAnimPlayerBackup. When that player's trigger data
 * arrives, OnAnimPlayerLoadDone promotes it to mAnimPlayer and replays, in order, the commands
 * recorded while mAnimPlayer was null. Each recorded command is a pooled GOEActorAnimOpCacheData
 * from GOEActorAnimModuleCache that holds one call's kind and arguments; flushing executes each
 * one and then recycles it. Once mAnimPlayer exists, commands go straight to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GarlaTor;
using MUEngine;
using MUEngine.Implement;

namespace GarlaTor.Implement
{
    /// @note 目前GOEActorAnimPlayerDelegate 代理 GOEActorAnimPlayer 的代码分支
    internal class GOEActorAnimPlayerDelegate
    {
        /// 动作回调函数
        private Action<string> mOnAniEventFunc;
        /// <summary>
        /// The player that receives commands; it stays null until the first player finishes loading
        /// its trigger data.
        /// </summary>
        private GOEActorAnimPlayer mAnimPlayer = null;
        /// <summary>
        /// The player whose trigger data is still loading; OnAnimPlayerLoadDone promotes it to
        /// mAnimPlayer.
        /// </summary>
        private GOEActorAnimPlayer mAnimPlayerBackup = null;
        /// <summary>
        /// The setter only stores the delegate. It reaches a player only when OnEntityLoadDone
        /// copies it into a newly created one, so it must be set before that call.
        /// </summary>
        public Action<string> OnAniEventFunc
        {
            get { return mOnAniEventFunc; }
            set { mOnAniEventFunc = value; }
        }

        private List<GOEActorComponentAnimPlayer> mComponentAniPlayers = new List<GOEActorComponentAnimPlayer>();
        /// <summary>
        /// Commands recorded in call order while mAnimPlayer is null, later replayed by
        /// FlushActions.
        /// </summary>
        private List<GOEActorAnimOpCacheData> mOpCacheDataList = new List<GOEActorAnimOpCacheData>();
        public GOEActorAnimPlayerDelegate()
        {
        }

        public void OnEntityLoadDone(Animator ani, MUActorEntity actor)
        {
            if (mAnimPlayer != null)
            {
                Debug.LogError("OnEntityLoadDoneAnimPlayer is not null! ");
            }
            // If mAnimPlayer already exists it keeps serving commands until OnAnimPlayerLoadDone
            // replaces it; the old player is not destroyed here.
            // A player still loading is destroyed, so its load callback is skipped.
            if (mAnimPlayerBackup != null)
            {
                mAnimPlayerBackup.OnDestroy();
            }
            mAnimPlayerBackup = new GOEActorAnimPlayer();
            // The event handler is copied at this point, so later changes to OnAniEventFunc do not
            // reach this player.
            mAnimPlayerBackup.OnAniEventFunc = mOnAniEventFunc;
            mAnimPlayerBackup.OnEntityLoadDone(ani, actor, OnAnimPlayerLoadDone);
        }

        private void OnAnimPlayerLoadDone()
        {
            // Promotion happens before the flush, so the replayed commands execute against the
            // player that has just finished loading.
            mAnimPlayer = mAnimPlayerBackup;
            mAnimPlayerBackup = null;
            if (NeedFlushActions())
            {
                FlushActions();
            }
        }

        public void OnDestroy()
        {
            if (mAnimPlayerBackup != null)
            {
                mAnimPlayerBackup.OnDestroy();
                mAnimPlayerBackup = null;
            }
            if (mAnimPlayer != null)
            {
                mAnimPlayer.OnDestroy();
                mAnimPlayer = null;
            }
            GOEActorAnimModuleCache cache = GOEActorAnimModuleCache.Instance;
            // Recorded commands are recycled without being executed, so any callbacks stored in
            // them are never called.
            foreach (GOEActorAnimOpCacheData cache_dat in mOpCacheDataList)
            {
                cache.RecycleAnimCacheData(cache_dat);
            }
            mOpCacheDataList.Clear();
        }

        /// <summary>
        ///  添加独立播放动画组件
        /// </summary>
        /// <param name="go"></param>
        public void AddComponentAniPlayer(GameObject go)
        {
            // Without a player, the component is neither attached nor recorded; the call is simply
            // ignored.
            if (mAnimPlayer != null)
            {
                mAnimPlayer.AddComponentAniPlayer(go);
            }
        }

        public void RemoveComponentAniPlayer(GameObject go)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.RemoveComponentAniPlayer(go);
            }
        }
        /// 设置AnimInt的int值
        public void SetAnimatorInt(int name_hash, int val)
        {
            // The pattern shared by every command method below except GetTriggerNameByHash:
            // forward the call when a player exists, otherwise record it in a pooled cache entry
            // so it replays in the same order.
            if (mAnimPlayer != null)
            {
                mAnimPlayer.SetAnimatorInt(name_hash, val);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.SetAnimatorInt(name_hash, val);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        /// 设置AnimFloat的float值
        public void SetAnimatorFloat(int name_hash, float val)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.SetAnimatorFloat(name_hash, val);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.SetAnimatorFloat(name_hash, val);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        /// 设置AnimBool的bool值
        public void SetAnimatorBool(int name_hash, bool val)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.SetAnimatorBool(name_hash, val);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.SetAnimatorBool(name_hash, val);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        /// <summary>
        /// 设置Animator层权重
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="weight"></param>
        public void SetLayerWeight(int layer, float weight)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.SetLayerWeight(layer, weight);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.SetLayerWeight(layer, weight);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        /// 载入一套所需的动作并回调
        public void PreloadAnim(int trigger_hash, Action<bool, AnimationClip[]> callback)
        {
            // When the call is recorded, the cache entry holds the callback, and it can run only
            // after the flush reaches that entry.
            if (mAnimPlayer != null)
            {
                mAnimPlayer.PreloadAnim(trigger_hash, callback);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.PreloadAnim(trigger_hash, callback);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        /// 预加载Story状态动作
        public void PreloadStory(string state_name, Action<AnimationClip> callback)
        {
            if (mAnimPlayer != null)
            {
                // Forwards to the player's PreloadStoryAnim; a recorded call is stored with the
                // PreloadStoryAnim kind.
                mAnimPlayer.PreloadStoryAnim(state_name, callback);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.PreloadStory(state_name, callback);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        /// story片段动作
        public void StoryPlay(string state_name, float normalized_time)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.StoryPlay(state_name, normalized_time);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.StoryPlay(state_name, normalized_time);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        public void StoryPlayInFixedTime(string state_name, float fixed_time)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.StoryPlayInFixedTime(state_name, fixed_time);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.StoryPlayInFixedTime(state_name, fixed_time);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        public void StoryCrossFadeInFixedTime(string state_name, float transition_duration, float fixed_time)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.StoryCrossFadeInFixedTime(state_name, transition_duration, fixed_time);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.StoryCrossFadeInFixedTime(state_name, transition_duration, fixed_time);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        public string GetTriggerNameByHash(int name_hash)
        {
            if (mAnimPlayer != null)
            {
                return mAnimPlayer.GetTriggerNameByHash(name_hash);
            }
            // Returns "" until a player exists; this query is not recorded.
            return "";
        }

        //播放一个动作
        public void PlayAnimByAnimator(int name_hash)
        {
            if (mAnimPlayer != null)
            {
                // A recorded play replays through the player's own checks, so it is still dropped
                // at flush time if the hash is unknown or the Animator is disabled then.
                mAnimPlayer.PlayAnimByAnimator(name_hash);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.PlayAnimByAnimator(name_hash);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        public void SetAnimatorEnable(bool enable, ActorAnimatorEnableFlag reason)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.SetAnimatorEnabled(enable, reason);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                // The reason enum is stored as an int and cast back in Exec.
                cache_dat.SetAnimatorEnabled(enable, (int)reason);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        /// 中止正在播放的动作
        public void CancelAction(float duration)
        {
            if (mAnimPlayer != null)
            {
                // Replay keeps the order, so a recorded cancel runs after the earlier recorded
                // plays have reached the player and drops those still waiting in its queue.
                mAnimPlayer.CancelAction(duration);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                cache_dat.CancelAction(duration);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        ///设置动画机enable
        public void OnSetAnimatorEnable(bool show)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.OnSetAnimatorEnable(show);
            }
            else
            {
                var cache_dat = GOEActorAnimModuleCache.Instance.RequireAnimCacheData();
                // Stored with the SetRenderVisible kind, which replays through the player's
                // OnSetAnimatorEnable.
                cache_dat.SetRenderVisible(show);
                mOpCacheDataList.Add(cache_dat);
            }
        }

        private void FlushActions()
        {
            // Entries execute in recording order, and each one is returned to the pool immediately
            // after it runs; the list is cleared once the loop ends.
            for (int i = 0; i < mOpCacheDataList.Count; ++i)
            {
                GOEActorAnimOpCacheData cache_dat = mOpCacheDataList[i];
                cache_dat.Exec(mAnimPlayer);
                GOEActorAnimModuleCache.Instance.RecycleAnimCacheData(cache_dat);
            }
            mOpCacheDataList.Clear();
        }

        private bool NeedFlushActions()
        {
            return mOpCacheDataList.Count > 0;
        }
    }

    /// <summary>
    /// One recorded call. Each setter stores a kind in mActType and its arguments in shared slots,
    /// and Exec dispatches on that kind. The slots carry different meanings per kind: mIntVal holds
    /// a hash, a layer or a reason, and mFloatVal holds a value, a time, a weight or a duration.
    /// </summary>
    internal class GOEActorAnimOpCacheData
    {
        public enum ActType
        {
            None,
            SetLayerWeight,
            SetAnimatorFloat,
            SetAnimatorBool,
            SetAnimatorInt,
            PlayAnim,
            Cancel,
            PreloadAnim,
            StoryPlay,
            StoryPlayInFixedTime,
            StoryCrossFadeInFixedTime,
            PreloadStoryAnim,
            SetRenderVisible,
            SetAnimatorEnabled,
        }

        private ActType mActType;
        private int mIntVal;
        /// <summary>
        /// Second int slot; it holds only the SetAnimatorInt value.
        /// </summary>
        private int mIntVal2;
        private string mStringVal = "";
        private Action<bool, AnimationClip[]> mCallback;
        private Action<AnimationClip> mAniClipCallback;
        private float mFloatVal;
        /// <summary>
        /// Second float slot; it holds only the fixed start time of a cross-fade.
        /// </summary>
        private float mFloatVal2;
        private bool mBoolVal = false;

        public GOEActorAnimOpCacheData()
        {
        }

        /// <summary>
        /// Clears every slot, including both callbacks, so a pooled entry keeps no references or
        /// stale values from its previous use.
        /// </summary>
        public void Reset()
        {
            mActType = ActType.None;
            mIntVal = 0;
            mIntVal2 = 0;
            mCallback = null;
            mAniClipCallback = null;
            mFloatVal = 0f;
            mFloatVal2 = 0f;
            mStringVal = "";
            mBoolVal = false;
        }

        /// <summary>
        /// 动画片段
        /// </summary>
        /// <param name="state_name"></param>
        /// <param name="normalized_time">在片段中的位置</param>
        public void StoryPlay(string state_name, float normalized_time)
        {
            mActType = ActType.StoryPlay;
            mStringVal = state_name;
            mFloatVal = normalized_time;
        }

        public void StoryPlayInFixedTime(string state_name, float fixed_time)
        {
            mActType = ActType.StoryPlayInFixedTime;
            mStringVal = state_name;
            mFloatVal = fixed_time;
        }

        public void StoryCrossFadeInFixedTime(string state_name, float transition_duration, float fixed_time)
        {
            mActType = ActType.StoryCrossFadeInFixedTime;
            mStringVal = state_name;
            // The duration goes in the first float slot and the start time in the second, and Exec
            // passes them back in that order.
            mFloatVal = transition_duration;
            mFloatVal2 = fixed_time;
        }
        /// <summary>
        /// 设置Animator层权重
        /// </summary>
        public void SetLayerWeight(int layer, float weight)
        {
            mActType = ActType.SetLayerWeight;
            mIntVal = layer;
            mFloatVal = weight;
        }

        /// <summary>
        /// 设置AnimFloat的float值
        /// </summary>
        public void SetAnimatorFloat(int name_hash, float val)
        {
            mActType = ActType.SetAnimatorFloat;
            mIntVal = name_hash;
            mFloatVal = val;
        }

        /// <summary>
        /// 设置setAnimBool的bool值
        /// </summary>
        public void SetAnimatorBool(int name_hash, bool val)
        {
            mActType = ActType.SetAnimatorBool;
            mIntVal = name_hash;
            mBoolVal = val;
        }

        /// <summary>
        /// 设置AnimInt的int值
        /// </summary>
        public void SetAnimatorInt(int name_hash, int val)
        {
            mActType = ActType.SetAnimatorInt;
            mIntVal = name_hash;
            mIntVal2 = val;
        }

        /// <summary>
        /// 播放一个动作
        /// </summary>
        /// <param name="name_hash"></param>
        public void PlayAnimByAnimator(int name_hash)
        {
            mActType = ActType.PlayAnim;
            mIntVal = name_hash;
        }

        public void CancelAction(float duration)
        {
            mActType = ActType.Cancel;
            mFloatVal = duration;
        }

        public void PreloadAnim(int name_hash, Action<bool, AnimationClip[]> callback)
        {
            mActType = ActType.PreloadAnim;
            mIntVal = name_hash;
            mCallback = callback;
        }

        public void PreloadStory(string state_name, Action<AnimationClip> callback)
        {
            mActType = ActType.PreloadStoryAnim;
            mStringVal = state_name;
            mAniClipCallback = callback;
        }

        public void SetRenderVisible(bool show)
        {
            mActType = ActType.SetRenderVisible;
            mBoolVal = show;
        }

        public void SetAnimatorEnabled(bool enable, int reason)
        {
            mActType = ActType.SetAnimatorEnabled;
            mBoolVal = enable;
            // The reason arrives already cast to int by the delegate.
            mIntVal = reason;
        }

        public void Exec(IGOEActorAnimPlayer anim_player)
        {
            // An entry whose kind is None matches no case and does nothing.
            switch (mActType)
            {
                case ActType.SetAnimatorInt:
                    {
                        anim_player.SetAnimatorInt(mIntVal, mIntVal2);
                        break;
                    }
                case ActType.SetAnimatorFloat:
                    {
                        anim_player.SetAnimatorFloat(mIntVal, mFloatVal);
                        break;
                    }
                case ActType.SetAnimatorBool:
                    {
                        anim_player.SetAnimatorBool(mIntVal, mBoolVal);
                        break;
                    }
                case ActType.PlayAnim:
                    {
                        anim_player.PlayAnimByAnimator(mIntVal);
                        break;
                    }
                case ActType.PreloadAnim:
                    {
                        anim_player.PreloadAnim(mIntVal, mCallback);
                        break;
                    }
                case ActType.Cancel:
                    {
                        anim_player.CancelAction(mFloatVal);
                        break;
                    }
                case ActType.StoryPlay:
                    {
                        anim_player.StoryPlay(mStringVal, mFloatVal);
                        break;
                    }
                case ActType.StoryPlayInFixedTime:
                    {
                        anim_player.StoryPlayInFixedTime(mStringVal, mFloatVal); 
                        break;
                    }
                case ActType.StoryCrossFadeInFixedTime:
                    {
                        anim_player.StoryCrossFadeInFixedTime(mStringVal, mFloatVal, mFloatVal2); 
                        break;
                    }
                case ActType.PreloadStoryAnim:
                    {
                        anim_player.PreloadStoryAnim(mStringVal, mAniClipCallback);
                        break;
                    }
                case ActType.SetRenderVisible:
                    {
                        // Visibility replays through OnSetAnimatorEnable, which sets the
                        // RenderVisibleEnable reason.
                        anim_player.OnSetAnimatorEnable(mBoolVal);
                        break;
                    }
                case ActType.SetAnimatorEnabled:
                    {
                        anim_player.SetAnimatorEnabled(mBoolVal, (ActorAnimatorEnableFlag)mIntVal);
                        break;
                    }
            }
        }
    }
}
