/*
 * Process-wide store of scratch lists and the simple shadow prefab, created on first access to
 * Instance; the constructor stores itself as the instance. Every caller reuses the same lists, so
 * a caller must be done with one before another call hands it out again.
 */
using UnityEngine;
using System.Collections.Generic;
using MUEngine;

namespace MUEngine.Implement
{
    class GOEActorElementRenderCache
    {
        static GOEActorElementRenderCache sInstance;
        public static GOEActorElementRenderCache Instance
        {
            get
            {
                if (sInstance == null)
                {
                    new GOEActorElementRenderCache();
                }

                return sInstance;
            }
        }

        List<Renderer> mTmpRenders = new List<Renderer>(20);
        List<int> mIntCache = new List<int>(20);

        public GOEActorElementRenderCache()
        {
            sInstance = this;
        }

        GameObject mShadowRes;
        public void SetSimpleShadowRes(GameObject shadow_res)
        {
            mShadowRes = shadow_res;
        }

        public GameObject GetSimpleShadowRes()
        {
            return mShadowRes;
        }

        public List<Renderer> GetTmpRenders()
        {
            // Emptied on each call.
            mTmpRenders.Clear();
            return mTmpRenders;
        }
        public List<int> GetIntCache()
        {
            // Not emptied here, so callers must clear it before use.
            return mIntCache;
        }
    }
}
