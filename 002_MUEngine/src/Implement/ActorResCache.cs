/*
 * Loads actor resources once per name and shares them. While a name is loading, its entry in the
 * loading list collects every caller's callback. When the resource manager answers, the entry
 * moves to the loaded list and the queued callbacks run, and later requests for that name are
 * answered at once. Release hands loaded assets back to the resource manager, and any asset that
 * arrives after Release is released immediately.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MUEngine.Implement
{
    class ActorResCacheDat
    {
        public string ResName;
        public Object Res;
        public List<System.Action<string, Object>> CallbackList = new List<System.Action<string, Object>>();
    }

    class ActorResCache
    {
        /// <summary>
        /// Once set, assets delivered by the resource manager are handed back instead of stored.
        /// </summary>
        bool mReleased = false ;
        /// <summary>
        /// Entries waiting for the resource manager; each name appears at most once, because
        /// LoadRes checks this list before adding.
        /// </summary>
        List<ActorResCacheDat> mLoadingList = new List<ActorResCacheDat>();
        /// <summary>
        /// Entries whose load has finished, including ones whose result was null.
        /// </summary>
        List<ActorResCacheDat> mLoadedList = new List<ActorResCacheDat>();

        public ActorResCache()
        {
        }
        public void Init()
        {
        }

        public void Release()
        {
            mReleased = true;
            foreach (ActorResCacheDat dat in mLoadedList)
            {
                if (dat.Res != null)
                {
                    MUEngine.MURoot.ResMgr.ReleaseAsset(dat.ResName , dat.Res);
                }
            }
            mLoadedList.Clear();
        }

        public ActorResAsyncLoader CreateLoader()
        {
            ActorResAsyncLoader loader = new ActorResAsyncLoader(this);
            return loader;
        }

        public void LoadRes(string res_name , System.Action<string, Object> callback )
        {
            // A second request while the name is in flight only queues its callback, so only one
            // GetAsset is issued per name.
            ActorResCacheDat dat = FindInList(mLoadingList, res_name);
            if ( dat != null )
            {
                dat.CallbackList.Add(callback);
                return;
            }
            // A name that loaded to null stays in this list, so later requests get a null object
            // at once and are never retried.
            dat = FindInList(mLoadedList, res_name);
            if ( dat != null )
            {
                if (callback != null)
                {
                    callback(dat.ResName, dat.Res );
                }
                return;
            }

            dat = new ActorResCacheDat();
            dat.ResName = res_name;
            dat.Res = null;
            dat.CallbackList.Add(callback);   // 给加入的对象添加初始回调信息

            mLoadingList.Add(dat);
            {
                // Requested at URGENT priority with the Tmp cache type; OnGetAssetImpl receives
                // the result.
                MUEngine.MURoot.ResMgr.GetAsset(res_name, OnGetAssetImpl, MUEngine.LoadPriority.URGENT, MUEngine.ECacheType.Tmp);
            }
        }
        void OnGetAssetImpl(string name, Object obj)
        {
            if ( mReleased )
            {
                MUEngine.MURoot.ResMgr.ReleaseAsset(name, obj);
                return;
            }
            // An asset whose name isn't in flight is ignored.
            ActorResCacheDat dat = FindInList(mLoadingList, name);
            if (dat == null)
            {
                return;
            }

            if (obj != null)
            {
                // DontDestroyOnLoad keeps the asset alive across scene loads while it sits in the
                // cache.
                UnityEngine.Object.DontDestroyOnLoad(obj);
            }

            dat.Res = obj;
            mLoadingList.Remove(dat);
            mLoadedList.Add(dat);
            {
                // The callbacks run from a copy after the list is emptied, so changes made to the
                // list during a callback don't disturb the loop.
                var callbacks = dat.CallbackList.ToArray();
                dat.CallbackList.Clear();
                foreach (var callback in callbacks)
                {
                    if (callback != null)
                    {
                        callback(name, obj);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by exact name; the first match is returned.
        /// </summary>
        ActorResCacheDat FindInList(List<ActorResCacheDat> dat_lst, string res_name)
        {
            for (int i = 0; i < dat_lst.Count; ++i)
            {
                ActorResCacheDat dat = dat_lst[i];
                if (dat.ResName == res_name)
                {
                    return dat;
                }
            }
            return null;
        }
    }
}
