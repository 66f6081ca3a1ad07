/*
 * Process-wide holder of object pools for actor animation data, plus a shared StringBuilder and a
 * shared empty string array. The instance is created on first access to Instance. The constructor
 * itself stores the new object, so any later construction replaces it. Require methods take an
 * object from a pool and reset it, and Recycle methods give it back.
 */
using UnityEngine;
using System.Text ;
using GarlaTor.Implement;

namespace MUEngine.Implement
{
    class GOEActorAnimModuleCache
    {
        static GOEActorAnimModuleCache sInstance;
        public static GOEActorAnimModuleCache Instance
        {
            get
            {
                if ( sInstance == null )
                {
                   // The result isn't needed here because the constructor assigns sInstance.
                   new GOEActorAnimModuleCache();
                }

                return sInstance;
            }
        }
        ObjectCache<GOEActorAnimOpCacheData> mAnimCache = new ObjectCache<GOEActorAnimOpCacheData>(200);
        ObjectCache<GOEActorTriggerAniDat> mTriggerAniCache = new ObjectCache<GOEActorTriggerAniDat>(0);
        ObjectCache<GOEActorStateAniDat> mStateAniCache = new ObjectCache<GOEActorStateAniDat>(0);

        StringBuilder mStrBuilder = new StringBuilder();
        public GOEActorAnimModuleCache()
        {
            sInstance = this;
        }

        public GOEActorAnimOpCacheData RequireAnimCacheData()
        {
            GOEActorAnimOpCacheData dat = mAnimCache.NewObj() ;
            // Reset runs on every object handed out, so recycled objects come back in a fresh
            // state.
            dat.Reset();
            return dat;
        }

        public void RecycleAnimCacheData(GOEActorAnimOpCacheData dat)
        {
            // Unlike the trigger and state recycle methods, this one also resets the object before
            // pooling it.
            dat.Reset();
            mAnimCache.Recycle(dat);
        }

        /// <summary>
        /// One shared empty array, so callers that need no strings don't allocate.
        /// </summary>
        string []mDummyStrs = new string[0];
        public string []DummyStrs
        {
            get
            {
                return mDummyStrs;
            }
        }

        public GOEActorTriggerAniDat RequireTriggerAniDat()
        {
            GOEActorTriggerAniDat dat = mTriggerAniCache.NewObj();
            dat.Reset();
            return dat;
        }

        public void RecycleTriggerAniDat(GOEActorTriggerAniDat dat)
        {
            mTriggerAniCache.Recycle(dat);
        }

        public GOEActorStateAniDat RequireStateAniDat(MUEngine.MUActorEntity actor)
        {
            GOEActorStateAniDat dat = mStateAniCache.NewObj();
            // The actor is assigned before Reset runs.
            dat.SetActor(actor);
            dat.Reset();
            return dat;
        }

        public void RecycleStateAniDat(GOEActorStateAniDat dat)
        {
            mStateAniCache.Recycle(dat);
        }

        public StringBuilder GetStrBuilder()
        {
            // Every caller gets the same builder, emptied on each call, so a caller must finish
            // with its text before anyone else asks for the builder.
            mStrBuilder.Length = 0;
            return mStrBuilder;
        }
    }
}
