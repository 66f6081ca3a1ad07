/*
 * Debug helper that reads the (original clip, override clip) pairs of an
 * AnimatorOverrideController and logs them. The pair list is rebuilt at most once per frame, keyed
 * on Time.frameCount, so CheckOverrides and DumpOverrides can both run in one frame without
 * fetching twice. Init must be given a controller before either is called, because building the
 * list reads from it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace MUEngine.Implement
{
    class AnimatorOverrideDebug
    {
        AnimatorOverrideController mOverrideController;
        /// <summary>
        /// -1 never matches a real frame count, so the first BuildOverrides after Init or Reset
        /// always refetches.
        /// </summary>
        int mLastFrameCnt = -1;
        List<KeyValuePair<AnimationClip, AnimationClip>> mOverrideList = new List<KeyValuePair<AnimationClip, AnimationClip>>();
        StringBuilder mStrBuilder = new StringBuilder();

        public AnimatorOverrideDebug()
        {}

        public void Init(AnimatorOverrideController ctrl)
        {
            Reset();
            mOverrideController = ctrl;
        }

        public void Release()
        {
            Reset();
        }

        void Reset()
        {
            mOverrideController = null;
            mLastFrameCnt = -1;
            mOverrideList.Clear();
        }

        /// <summary>
        /// Logs the full override list only when no original clip is named dummy_name.
        /// </summary>
        public void CheckOverrides(string dummy_name)
        {
            BuildOverrides();
            bool exist = IsOverrideExist(dummy_name);
            if (!exist)
            {
                DumpOverrides();
            }
        }

        bool IsOverrideExist(string dummy_name)
        {
            for (int i = 0; i < mOverrideList.Count; ++i)
            {
                KeyValuePair<AnimationClip, AnimationClip> pair = mOverrideList[i];
                // Compares against the original clip, which is the pair's key, not the override.
                if (pair.Key != null && pair.Key.name == dummy_name)
                {
                    return true;
                }
            }
            return false;
        }

        public void DumpOverrides()
        {
            // In the same frame as a CheckOverrides call, this returns without refetching.
            BuildOverrides();
            // Setting Length to 0 empties the reused builder without reallocating.
            mStrBuilder.Length = 0;
            mStrBuilder.Append("Begin dump overrides:\n");
            for (int i = 0; i < mOverrideList.Count; ++i)
            {
                KeyValuePair<AnimationClip, AnimationClip> pair = mOverrideList[i];
                // Each line reads "original : override", and a side is left empty when its clip is
                // null.
                if (pair.Key != null)
                {
                    mStrBuilder.Append(pair.Key.name);
                }
                mStrBuilder.Append(" : ");
                if (pair.Value != null)
                {
                    mStrBuilder.Append(pair.Value.name);
                }
                mStrBuilder.Append("\n");
            }
            mStrBuilder.Append("End dump overrides");
            Debug.Log(mStrBuilder.ToString());
        }

        void BuildOverrides()
        {
            // Skips the refetch when the list was already built this frame.
            if (Time.frameCount == mLastFrameCnt)
            {
                return;
            }
            mOverrideList.Clear();
            mOverrideController.GetOverrides(mOverrideList);
            mLastFrameCnt = Time.frameCount;
        }
    }
}
