/*
 * Holds one loaded animation clip with the name it was requested under. It computes that name's
 * Animator hash once, so cache lookups compare integers instead of strings.
 */
using x3used;
using UnityEngine;
using MUEngine;

namespace MUEngine.Implement
{
    class AniLoadedData
    {
        string mAniName;
        AnimationClip mClip;
        int mAniNameHash;

        public AniLoadedData(string ani_name, AnimationClip clip)
        {
            mAniNameHash = Animator.StringToHash(ani_name);
            mAniName = ani_name;
            mClip = clip;
        }

        public string AniName
        {
            get { return mAniName; }
        }

        public AnimationClip Ani
        {
            get { return mClip; }
        }

        public int AniNameHash {
            get { return mAniNameHash; }
        }

    }
}
