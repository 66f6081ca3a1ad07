/*
 * Loads animation clips one at a time through MURoot.ResMgr, installs each in the animator's
 * override controller under a "_Dummy_" key, and keeps up to mCacheSize clips in a
 * most-recently-used list. A request for a name already queued joins that entry's callbacks; a new
 * name is appended to mLoadingList, and mIsLoading keeps only the head entry in flight. When an
 * asset arrives, the per-layer states are saved, every layer is sent to "default", the clip is
 * added and overflow evicted, then the saved states are replayed. Release sets mReleased, so
 * assets that arrive later go straight back to ResMgr.
 */
using System;
using System.Collections.Generic;
using x3used;
using System.Text;
using UnityEngine;
using MUEngine; // MURoot

namespace MUEngine.Implement
{
    class AnimationClipCache
    {
        Animator mAni;
        AnimatorOverrideController mOverrideController = null;
        /// <summary>
        /// Per-layer state snapshot taken by BeforeApply and replayed by AfterApply; reused across
        /// loads.
        /// </summary>
        AnimatorStateInfo[] mPlayingStates = null;
        /// <summary>
        /// Most-recently-used first: new and promoted clips go to index 0, and entries from index
        /// mCacheSize onward are evicted.
        /// </summary>
        List<AniLoadedData> mLoadedAniList = new List<AniLoadedData>();
        /// <summary>
        /// True while the head of mLoadingList has a GetAsset request outstanding; it keeps
        /// LoadNextRes from starting a second one.
        /// </summary>
        bool mIsLoading = false;
        bool mReleased = false;

        /// <summary>
        /// FIFO of pending names; while mIsLoading is set, index 0 is the entry being fetched.
        /// </summary>
        List<AniLoadingData> mLoadingList = new List<AniLoadingData>();
        /// <summary>
        /// Capacity of mLoadedAniList; ReleaseLoadedAnis sets it to 0 so ClearGarbage evicts every
        /// entry.
        /// </summary>
        int mCacheSize = 10;
        MUActorEntity mActor = null;

        public AnimationClipCache()
        {
        }

        public void Init(MUActorEntity actor, Animator ani, AnimatorOverrideController override_control)
        {
            mAni = ani;
            mActor = actor;
            mOverrideController = override_control;
        }
          
        public void Release()
        {
            mReleased = true;
            ReleaseLoadedAnis();
            mOverrideController = null;
        }

        void ReleaseLoadedAnis()
        {
            // Every layer is moved to "default" and updated by zero first, so no playing state
            // still uses a clip being released. Passing true to ClearGarbage skips clearing the
            // override slots.
            if (mAni == null) {
                return;
            }
            for (int i = 0; i < mAni.layerCount; ++i) {
                mAni.Play("default", i, 0);
            }
            mAni.Update(0);
            mCacheSize = 0;
            ClearGarbage(true);
        }
        
        public void LoadAni(string ani_name, Action<AnimationClip> callback)
        {
            // A name already queued only gains another callback, so its asset is fetched once.
            // Cache membership is not checked here; the loader checks it before calling.
            AniLoadingData loading_dat = FindAniInLoadingList(ani_name);
            if (loading_dat != null) {
                loading_dat.AddCallback(callback);
            }
            else {
                LoadNewAni(ani_name, callback);
            }
        }

        void LoadNewAni(string ani_name, Action<AnimationClip> callback)
        {
            AniLoadingData loading_dat = new AniLoadingData(ani_name);
            loading_dat.AddCallback(callback);
            mLoadingList.Add(loading_dat);
            // Fetching starts at once only if nothing else is loading; otherwise the entry waits
            // until OnLoadDone calls LoadNextRes.
            LoadNextRes();
        }

        void LoadNextRes()
        {
            if (mIsLoading || mLoadingList.Count == 0)
                return;
            mIsLoading = true;
            AniLoadingData top_dat = mLoadingList[0];
            // Hero actors load at VeryHigh priority and all others at VeryLow.
            LoadPriority load_pri = LoadPriority.VeryLow;
            if (mActor != null && mActor.IsHero) {
                load_pri = LoadPriority.VeryHigh;
            }
            MURoot.ResMgr.GetAsset(top_dat.AniName, OnGetAssetImpl, load_pri);
        }

        void OnGetAssetImpl(string name, UnityEngine.Object obj)
        {
            // A null obj gives a null clip, which takes the failure branch below.
            AnimationClip clip = (AnimationClip)obj;
            // After Release the asset is returned under the clip's name plus ".anim", and no
            // callbacks run. mIsLoading stays set, so the rest of the queue is not fetched.
            if (mReleased) {
                if (clip != null) {
                    MURoot.ResMgr.ReleaseAsset(GetAniFileName(clip), clip);
                }
                return;
            }

            if (clip != null) {
                OnAniResLoaded(name, clip, OnAniResLoadedCallback);
            }
            else {
                // A failed load still completes its queue entry: waiting callbacks get null and
                // the next name can start.
                OnAniResLoadedCallback(null);
            }
        }

        void OnAniResLoadedCallback(AnimationClip clip)
        {
            // The finished request is taken as the queue head; this holds because only one fetch
            // is in flight at a time.
            AniLoadingData loading_dat = mLoadingList[0];
            mLoadingList.RemoveAt(0);
            // Cleared before the callbacks run, so a callback that requests a new clip starts its
            // fetch at once. The LoadNextRes in OnLoadDone then returns because mIsLoading is set
            // again.
            mIsLoading = false;
            OnLoadDone(clip, loading_dat);
        }

        void OnLoadDone(AnimationClip clip, AniLoadingData loading_dat)
        {
            // Callbacks run in the order they were added, each with the same clip, or null on
            // failure.
            List<Action<AnimationClip>> callback_list = loading_dat.Callbacks;
            for (int i = 0; i < callback_list.Count; ++i) {
                Action<AnimationClip> do_callback = callback_list[i];
                do_callback(clip);
            }
            LoadNextRes();
        }

        public   bool IsInCache(string ani_name)
        {
            AnimationClip clip = FindAniInCache(ani_name);
            return clip != null;
        }

        public   AnimationClip FindAniInCache(string ani_name)
        {
            // Matches on the hash of the requested name, not on the clip's own name; names with
            // equal hashes would match the same entry.
            int ani_name_hash = Animator.StringToHash(ani_name);
            for (int i = 0; i < mLoadedAniList.Count; ++i) {
                AniLoadedData cache_dat = mLoadedAniList[i];
                if (cache_dat.AniNameHash == ani_name_hash) {
                    return cache_dat.Ani;
                }
            }
            return null;
        }

        string GetAniFileName(AnimationClip ani)
        {
            return ani.name + ".anim";
        }

        /// <summary>
        /// Moves a cached entry to the front so it is evicted last. For example, with mCacheSize 10
        /// a clip at index 9 moves to 0 and survives the next overflow. Returns null if the name is
        /// not cached.
        /// </summary>
        public AnimationClip PriorityUp(string ani_name)
        {
            int ani_name_hash = Animator.StringToHash(ani_name);
            for (int i = 0; i < mLoadedAniList.Count; ++i) {
                AniLoadedData cache_dat = mLoadedAniList[i];
                if (cache_dat.AniNameHash == ani_name_hash) {
                    mLoadedAniList.RemoveAt(i);
                    mLoadedAniList.Insert(0, cache_dat);
                    return cache_dat.Ani;
                }
            }
            return null;
        }

        bool IsInLoadingList(string ani_name)
        {
            return FindAniInLoadingList(ani_name) != null;
        }

        AniLoadingData FindAniInLoadingList(string ani_name)
        {
            for (int i = 0; i < mLoadingList.Count; ++i) {
                AniLoadingData dat = mLoadingList[i];
                // Exact string match, unlike the hash comparison used for loaded clips.
                if (dat.AniName == ani_name) {
                    return dat;
                }
            }
            return null;
        }

        void OnAniResLoaded(string ani_filename, AnimationClip ani_clip, Action<AnimationClip> callback)
        {
            // Order matters: layers leave their states before the override change and the
            // eviction, so no clip still in use is swapped or released, and AfterApply then
            // restores them.
            BeforeApply();
            AddLoadedAniClip(ani_filename, ani_clip);
            ClearGarbage(false);
            AfterApply();
            if (callback != null) {
                callback(ani_clip);
            }
        }


        void BeforeApply()
        {
            // The array is reallocated only when the layer count differs from the last snapshot.
            if (mPlayingStates == null || mPlayingStates.Length != mAni.layerCount) {
                mPlayingStates = new AnimatorStateInfo[mAni.layerCount];
            }
            for (int i = 0; i < mPlayingStates.Length; ++i) {
                mPlayingStates[i] = mAni.GetCurrentAnimatorStateInfo(i);
            }
            for (int i = 0; i < mAni.layerCount; ++i) {
                mAni.Play("default", i, 0);
            }
            mAni.Update(0);
        }

        void AddLoadedAniClip(string ani_filename, AnimationClip ani_clip)
        {
            // Reads the controller from the animator; GOEActorAnimationLoader assigns its clone
            // there in Init.
            AnimatorOverrideController controller = mAni.runtimeAnimatorController as AnimatorOverrideController;
            var builder = GOEActorAnimModuleCache.Instance.GetStrBuilder();
            // The key is "_Dummy_" plus the clip name, for example slot "_Dummy_run" for a clip
            // named run; ClearGarbage rebuilds the same key to empty the slot.
            builder.Append("_Dummy_");
            builder.Append(ani_clip.name);
            string dummy_name = builder.ToString();
            controller[dummy_name] = ani_clip;
            // The entry stores the requested name, which ClearGarbage later passes as the release
            // key.
            AniLoadedData dat = new AniLoadedData(ani_filename, ani_clip);
            mLoadedAniList.Insert(0, dat);
        }

        string BuildPlayingStateStr(string title, AnimatorStateInfo[] playing_states)
        {
            // Writes a title line, then one line per layer with its index, short name hash and
            // normalized time.
            StringBuilder builder = new StringBuilder();
            builder.Append(title);
            builder.Append("\n");
            for (int i = 0; i < playing_states.Length; ++i) {
                AnimatorStateInfo state = playing_states[i];
                builder.Append(i);
                builder.Append("  ");
                builder.Append(state.shortNameHash);
                builder.Append("  ");
                builder.Append(state.normalizedTime);
                builder.Append("\n");
            }
            return builder.ToString();
        }

        string BuildAnimatorClipInfoStr(string title, AnimatorClipInfo[][] clip_infos)
        {
            // Writes a title, then for each layer a "Layer i" heading followed by that layer's
            // clips, tab-indented with their names and weights.
            StringBuilder builder = new StringBuilder();
            builder.Append(title);
            builder.Append("\n");
            for (int i = 0; i < clip_infos.Length; ++i) {
                AnimatorClipInfo[] infos = clip_infos[i];
                builder.Append("Layer ");
                builder.Append(i);
                builder.Append("\n");
                foreach (var clip_info in infos) {
                    builder.Append("\t");
                    builder.Append("name:" + clip_info.clip.name + " weight:" + clip_info.weight);
                    builder.Append("\n");
                }
            }
            return builder.ToString();
        }


        // keep the animation state the same,
        void AfterApply()
        {
            // The first zero update applies the new overrides while layers sit in "default". Each
            // layer then replays its saved state by full path hash at its saved normalized time.
            mAni.Update(0);
            for (int i = 0; i < mPlayingStates.Length; ++i) {
                mAni.Play(mPlayingStates[i].fullPathHash, i, mPlayingStates[i].normalizedTime);
            }
            // fire animation event right now
            mAni.Update(0);
        }

        void ClearGarbage(bool for_release)
        {
            // Evicts every entry at index mCacheSize or beyond. For example, 12 entries with size
            // 10 release indexes 10 and 11, and then those two are removed.
            if (mLoadedAniList.Count <= mCacheSize) {
                return;
            }

            for (int i = mCacheSize; i < mLoadedAniList.Count; ++i) {
                AniLoadedData dat = mLoadedAniList[i];
                AnimationClip clip = dat.Ani;
                if (!for_release) {
                    // 这里关键：react到：
                    // can not release the animations because this animator has a playing state using the clips.
                    // 所以如果以后需要这样做的话，先Play一个Default。
                    var builder = GOEActorAnimModuleCache.Instance.GetStrBuilder();
                    builder.Append("_Dummy_");
                    builder.Append(clip.name);
                    string dummy_name = builder.ToString();

                    // The clip's "_Dummy_" slot is emptied before release; this runs only on
                    // normal loads, when BeforeApply has already moved layers to "default".
                    mOverrideController[dummy_name] = null;
                }
                // Released under the requested name stored in the entry.
                MURoot.ResMgr.ReleaseAsset(dat.AniName, clip);
            }
            mLoadedAniList.RemoveRange(mCacheSize, mLoadedAniList.Count - mCacheSize);
        }

    }
}
