/*
 * Records one pending clip request by name and collects every callback that asked for that name
 * while it loads, so one asset fetch can answer all of them.
 */
using System;
using System.Collections.Generic;
using x3used;
using UnityEngine;
using MUEngine;

namespace MUEngine.Implement
{
    class AniLoadingData
    {
        string mAniName;
        List<Action<AnimationClip>> mCallbackList = new List<Action<AnimationClip>>();
      

        public AniLoadingData(string aniname)
        {
            mAniName = aniname;
        }

        public string AniName
        {
            get { return mAniName; }
        }

        public List<Action<AnimationClip>> Callbacks
        {
            get { return mCallbackList; }
        }

        public void AddCallback(Action<AnimationClip> callback)
        {
            // Null callbacks are dropped here, so the completion loop can call each stored entry
            // without checking.
            if (callback != null) {
                mCallbackList.Add(callback);
            }
        }


    }
}
