/*
 * Holds an actor's shadow level and applies it. At High, the renderers handed to Init cast shadows
 * and receive them according to the entity's setting. At any other level they do neither, and the
 * level is always passed on to the element loader. Init must run first, because the update uses
 * the loader and renderer array that Init stores.
 */
using UnityEngine;
using MUEngine;

namespace MUEngine.Implement
{
    class GOEActorShadowController
    {
        public static string FakeShadow = "FakeShadow";

        ShadowLevel mShadowLevel;
        GOEActorElementLoader mElementLoader;
        MUEngine.MUActorEntity mEntity;

        public GOEActorShadowController()
        {}

        public void Init( MUEngine.MUActorEntity entity, GOEActorElementLoader element_loader , Renderer[] selfhold_renders)
        {
            mEntity = entity;
            mElementLoader = element_loader;
            // Because the level starts at None, a first SetShadowLevel(None) returns without
            // touching any renderer.
            mShadowLevel = MUEngine.ShadowLevel.None;
            mSelfHoldRenders = selfhold_renders;
        }

        public void Release()
        {
            mElementLoader = null;
        }

        public void SetLayer(int layer)
        {
            // Does nothing once Release has cleared the loader.
            if (mElementLoader == null)
            {
                return;
            }
            if (mEntity != null)
            {
                mEntity.SetShadowLayer(layer);
            }
        }

        public void SetShadowLevel(MUEngine.ShadowLevel level)
        {
            // Repeating the current level skips the update; call UpdateShadow directly to apply it
            // again.
            if (level == mShadowLevel)
            {
                return;
            }

            mShadowLevel = level;
            UpdateShadow();
        }

        public void SetShadowVisible(bool visible)
        {
            mEntity.SetShadowVisible(visible);
        }

        public void UpdateShadow()
        {
            ShowHighLevel(mShadowLevel == MUEngine.ShadowLevel.High);
            mElementLoader.SetShadowLevel(mShadowLevel);
        }

        Renderer[] mSelfHoldRenders;
        void ShowHighLevel(bool show)
        {
            // Only the renderers given to Init are changed here.
            foreach (Renderer render_com in mSelfHoldRenders)
            {
                if (show)
                {
                    render_com.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                    if (mEntity != null)
                    {
                        // Receiving follows the entity's own setting; without an entity it
                        // defaults to true.
                        render_com.receiveShadows = mEntity.IsReceiveShadow;
                    }
                    else
                    {
                        render_com.receiveShadows = true;
                    }
                }
                else
                {
                    render_com.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                    render_com.receiveShadows = false;
                }
            }
        }
    }
}
