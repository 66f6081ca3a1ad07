/*
 * Builds animator trigger data once per prefab, caches it by prefab name and hands each caller a
 * small delegate through which the animation system asks which resources a trigger or story state
 * needs. LoadTriggerData answers from the cache at once when it can. For an empty name it serves
 * an empty default runtime. Otherwise it loads the prefab through ResMgr, builds the runtime from
 * its GOEActorAnimatorTriggerData component, caches it and releases the prefab before calling
 * back. The Get methods only read the cache and return empty results for prefabs not loaded yet.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MUEngine.Implement
{
    /// <summary>
    /// 供动画系统使用的triggerdata。为的是解耦合
    /// </summary>
    class ActorAnimatorTriggerDataRuntimeDelegate : IActorAnimatorTriggerDataRuntime
    {
        /// <summary>
        /// Null until SetTarget runs; until then both getters return empty results instead of
        /// touching a runtime.
        /// </summary>
        GOEActorAnimatorTriggerDataRuntime mDatRuntime = null;

        /// <summary>
        /// Shared empty array, so callers always get a non-null array even with no target.
        /// </summary>
        string[] mDummy = new string[0];

        public ActorAnimatorTriggerDataRuntimeDelegate()
        {

        }

        public void SetTarget(GOEActorAnimatorTriggerDataRuntime dat)
        {
            mDatRuntime = dat;
        }

        public string[] GetNeedLoadRes(string trigger_name) 
        {
            // Forwards to the bound runtime, or returns the shared empty array when nothing is
            // bound.
            return (mDatRuntime != null) ? mDatRuntime.GetNeedLoadRes(trigger_name) : mDummy;
        }

        public string GetStoryNeedLoadRes(string state_name)
        {
            // Returns an empty string instead of null when no runtime is bound.
            return (mDatRuntime != null) ? mDatRuntime.GetStoryNeedLoadRes(state_name) : "";
        }
    }

    /// <summary>
    /// Trigger数据管理器
    /// </summary>
    class GOEActorAnimatorTriggerDataMgr
    {
        static GOEActorAnimatorTriggerDataMgr sInstance;
        /// <summary>
        /// Created lazily on first access.
        /// </summary>
        public static GOEActorAnimatorTriggerDataMgr Instance
        {
            get 
            {
                if (sInstance == null)
                {
                    sInstance = new GOEActorAnimatorTriggerDataMgr();
                }
                return sInstance;
            }
        }


        /// <summary>
        /// Runtime data keyed by the resource name ResMgr reports; nothing in this class removes
        /// entries.
        /// </summary>
        Dictionary<string, GOEActorAnimatorTriggerDataRuntime> mDataLookUp = new Dictionary<string, GOEActorAnimatorTriggerDataRuntime>();

        string[] mDummy = new string[0];

        /// <summary>
        /// Default-constructed runtime handed out for an empty prefab name, so that case never
        /// reaches ResMgr.
        /// </summary>
        GOEActorAnimatorTriggerDataRuntime mDummyData = new GOEActorAnimatorTriggerDataRuntime();
        private GOEActorAnimatorTriggerDataMgr()
        {
        }

        public void LoadTriggerData(string prefab_name, System.Action<IActorAnimatorTriggerDataRuntime> callback)
        {
            ActorAnimatorTriggerDataRuntimeDelegate dele = new ActorAnimatorTriggerDataRuntimeDelegate();

            // Cache hit: the callback runs synchronously, before LoadTriggerData returns.
            if (mDataLookUp.ContainsKey(prefab_name))
            {
                dele.SetTarget(mDataLookUp[prefab_name]);
                callback(dele);
                return;
            }

            if (prefab_name == "")
            {
                dele.SetTarget(mDummyData);
                callback(dele);
                return;
            }

            // Asynchronous path: the callback runs only when ResMgr delivers the asset, with high
            // priority and Level0 caching.
            MURoot.ResMgr.GetAsset(prefab_name, delegate(string res_name, UnityEngine.Object obj)
            {
                GameObject go_prefab = obj as GameObject;
                GOEActorAnimatorTriggerData datbuild = go_prefab.GetComponent<GOEActorAnimatorTriggerData>();
                // Keyed by res_name from the load result, and overwrites any entry already stored
                // under that name.
                mDataLookUp[res_name] = datbuild.CreateDatRuntime();

                // Only the runtime built from the component is kept, so the prefab asset is handed
                // back right away.
                MURoot.ResMgr.ReleaseAsset(res_name, obj);

                dele.SetTarget(mDataLookUp[res_name]);
                callback(dele);

                return;
            }, LoadPriority.High, ECacheType.Level0);
        }

        /// <summary>
        /// Never starts a load; before LoadTriggerData has cached this prefab it returns the empty
        /// array.
        /// </summary>
        public string[] GetTriggerNeedLoadRes(string prefab_name, string trigger_name)
        {
            if (mDataLookUp.ContainsKey(prefab_name))
            {
                GOEActorAnimatorTriggerDataRuntime dat_rt = mDataLookUp[prefab_name];
                return dat_rt.GetNeedLoadRes(trigger_name);
            }
            return mDummy;
        }

        public string GetStoryNeedLoadRes(string prefab_name, string state_name)
        {
            if (mDataLookUp.ContainsKey(prefab_name))
            {
                GOEActorAnimatorTriggerDataRuntime dat_rt = mDataLookUp[prefab_name];
                return dat_rt.GetStoryNeedLoadRes(state_name);
            }
            return "";
        }

    }

}
