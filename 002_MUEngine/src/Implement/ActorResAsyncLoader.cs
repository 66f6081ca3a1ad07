/*
 * Wraps ActorResCache loads so that only the newest request made through this loader reports back.
 * Each Load takes a fresh task id, and a completion is dropped when its id is no longer the latest
 * or its object is null. Release advances the id, so every pending load is ignored.
 */
using UnityEngine;

namespace MUEngine.Implement
{
    class ActorResAsyncLoader
    {
        ActorResCache mCache;
        int mTaskID;
        public ActorResAsyncLoader(ActorResCache res_cache)
        {
            mCache = res_cache;
        }

        public void Load(string res_name, System.Action<string, Object> callback)
        {
            int uid = NextID();
            mCache.LoadRes(res_name, (string name , Object obj ) => 
            {
                // E.g. Load A takes id 0 and Load B takes id 1; when A finishes, the current id is
                // 1, so A's callback is dropped.
                if ( uid != GetNowID() )
                {
                    return;
                }
                if ( obj == null )
                {
                    return;
                }
                if ( callback != null )
                {
                    callback(name, obj);
                }
            });
        }

        public void Release()
        {
            NextID();
        }

        int NextID()
        {
            return mTaskID++;
        }

        int GetNowID()
        {
            return mTaskID - 1;
        }

    }
}
