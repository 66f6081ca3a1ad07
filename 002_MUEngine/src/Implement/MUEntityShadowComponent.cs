/*
 * Tracks an entity's shadow level and, for the Low level, a fake-shadow object made from a cached
 * prefab and parented under the entity. mValid turns true when the GameObject loads and false in
 * OnDestroyObject. The level and visibility setters always store their values but touch objects
 * only while it is true. UpdateShadowLevel creates or releases the low shadow, tells the entity
 * the level, then applies visibility again.
 */
using UnityEngine;

namespace MUEngine.Implement
{
    /*影子*/
    class MUEntityShadowComponent : MUEntityComponent
    {
        //低级影子
        GameObject mShadowObj = null;
        bool mShadowVisible = true;
        ShadowLevel mShadowLevel = ShadowLevel.None;
        bool mValid = false;

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public void OnDestroyObject()
        {
            mValid = false;
            ReleaseLowShadow();
            mShadowLevel = ShadowLevel.None;
            mShadowVisible = true;
        }

        override internal void OnLoadGameObject()
        {
            // Loading only marks the component valid; the shadow is built later, by OnLoadRes or
            // SetShadowLevel.
            mValid = true;
        }

        public void OnLoadRes()
        {
            UpdateShadowLevel();
        }

        public void SetShadowVisible(bool visible)
        {
            mShadowVisible = visible;
            if (mValid == false)
            {
                return;
            }
            UpdateShadowVisible();
        }

        void UpdateShadowVisible()
        {
            if (mValid == false)
            {
                return;
            }
            if (mShadowObj != null)
            {
                Renderer r = mShadowObj.GetComponent<Renderer>();
                if (r != null && r.enabled != mShadowVisible)
                {
                    r.enabled = mShadowVisible;
                }
            }
        }

        public void SetShadowLayer(int layer)
        {
            if (mShadowObj != null)
            {
                mShadowObj.layer = layer;
            }
        }

        public int GetShadowLevel()
        {
            return (int)mShadowLevel;
        }

        public void SetShadowLevel(int level)
        {
            mShadowLevel = (ShadowLevel)level;
            if (!mValid)
            {
                return;
            }
            UpdateShadowLevel();
        }

        public void RefreshShadowLevel()
        {
            // Passing None first destroys any low shadow, so a fresh instance is made. The entity
            // is told None, then the real level.
            OnSetShadowLevel(ShadowLevel.None);
            UpdateShadowLevel();
        }

        void UpdateShadowLevel()
        {
            if (mValid == false)
            {
                return;
            }
            int shadow_lvl = (int)mShadowLevel;
            OnSetShadowLevel((ShadowLevel)shadow_lvl);
            UpdateShadowVisible();
        }

        void OnSetShadowLevel(ShadowLevel shadow_lvl)
        {
            if (shadow_lvl != ShadowLevel.Low)
            {
                ReleaseLowShadow();
            }
            else
            {
                CreateLowShadow();
            }
            Entity.OnSetShadowLevel(shadow_lvl);
        }

        void CreateLowShadow()
        {
            if (mShadowObj != null)
            {
                return;
            }

            // With no GameObject, mShadowObj stays null, and later visibility updates have nothing
            // to change.
            if (Entity == null || Entity.GameObject == null)
            {
                return;
            }
            mShadowObj = CreateLowShadow(Entity.GameObject.transform);
        }

        void ReleaseLowShadow()
        {
            if (mShadowObj != null)
            {
                // Unparenting takes the object out of the entity's hierarchy at once, because
                // Destroy only finishes at the end of the frame.
                mShadowObj.transform.SetParent(null);
                UnityEngine.GameObject.Destroy(mShadowObj);
            }
            mShadowObj = null;
        }

        GameObject CreateLowShadow(Transform parent_trans)
        {
            GameObject lowshadow = null;
            GameObject go = LoadLowShadowRes();
            if (go != null)
            {
                lowshadow = GameObject.Instantiate(go);
                if (lowshadow != null)
                {
                    lowshadow.layer = RenderLayerDef.RL_FAKE_SHADOW;
                    lowshadow.transform.SetParent(parent_trans, false);
                    // The shadow sits just above the entity's origin.
                    lowshadow.transform.localPosition = new Vector3(0, 0.01f, 0);
                }
            }

            return lowshadow;
        }

        GameObject LoadLowShadowRes()
        {
            // The prefab is shared through the cache. On a miss it is loaded from Resources and
            // stored, and if that load returns null it is tried again next time.
            GOEActorElementRenderCache cache = GOEActorElementRenderCache.Instance;
            GameObject shadowRes = cache.GetSimpleShadowRes();
            if(shadowRes == null)
            {
                shadowRes = Resources.Load("FakeShadow/FakeShadow", typeof(GameObject)) as GameObject;
                cache.SetSimpleShadowRes(shadowRes);
            }          
            return shadowRes;
        }

    }
}
