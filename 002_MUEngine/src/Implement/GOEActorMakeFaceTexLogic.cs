/*
 * Recolours the renderer's face texture from a loaded template. BeginMakeFaceTex loads the
 * template through a loader from the shared cache and reads its FaceTexData component. It
 * remembers the material's original main texture once, then lets the helper build a texture or
 * reuse one from the pool. When the result arrives, it replaces the texture this class currently
 * holds from the pool, whose reference is returned first. Release returns the held texture and
 * puts the original back on the material, and mReleased stops late results from being applied.
 */
using FaceMaker;
using MUEngine;
using System;
using UnityEngine;

namespace MUEngine.Implement
{
    internal class GOEActorMakeFaceTexLogic
    {
        private GOEActorMakeFaceTexHelper mHelper = new GOEActorMakeFaceTexHelper();

        private ActorResAsyncLoader mMakeFaceTexTplLoader = null;

        /// <summary>
        /// The original texture, captured once so Release can restore it. mRuntimeTexture is the
        /// pooled texture currently shown and holds one pool reference.
        /// </summary>
        private Texture2D mResTexture = null;
        private Texture2D mRuntimeTexture = null;

        private ActorResCache mActorResCache = null;
        private SkinnedMeshRenderer mRender = null;

        private bool mReleased = false;

        public void Init(ActorResCache res_cache,SkinnedMeshRenderer render)
        {
            mActorResCache = res_cache;
            mRender = render;
        }

        public void Release()
        {
            if(null != mMakeFaceTexTplLoader)
            {
                mMakeFaceTexTplLoader.Release();
                mMakeFaceTexTplLoader = null;
            }

            if (null != mRuntimeTexture)
            {
                GOEActorMakeFaceDataPool.Instance.ReturnTex(mRuntimeTexture);
                mRuntimeTexture = null;

                // sharedMaterial is the material asset itself, so this restore reaches every
                // renderer that uses it.
                if (null != mRender && null != mRender.sharedMaterial)
                {
                    mRender.sharedMaterial.mainTexture = mResTexture;
                }
            }

            mReleased = true;
        }

        public void BeginMakeFaceTex(
            string tpl_name,
            FaceTexDataKey[] keys,
            Color[] clrs
            )
        {
            // An empty name leaves the texture as it is, and no template is loaded.
            if("" == tpl_name)
            {
                return;
            }

            LoadMakeFaceTexTemplate(
                tpl_name,
                (string res_name, UnityEngine.Object obj)=>
                {
                    GameObject facetex_obj = obj as GameObject;
                    ProcMakeFaceTex(
                        facetex_obj,
                        keys,
                        clrs
                        );
                }
                );
        }

        private void ProcMakeFaceTex(
            GameObject facetex_obj,
            FaceTexDataKey[] keys,
            Color[] clrs
            )
        {
            FaceTexData tex_dat = facetex_obj.GetComponent<FaceTexData>();

            // Captured before the first build result is assigned, so it is the material's own
            // texture rather than a generated one.
            if (null == mResTexture)
            {
                if (null != mRender.sharedMaterial)
                {
                    mResTexture = mRender.sharedMaterial.mainTexture as Texture2D;
                }
            }

            mHelper.ChangeFace(tex_dat, keys, clrs, tex_dat.source, OnChangeFaceTexBuildDone);
        }

        private void OnChangeFaceTexBuildDone(Texture2D tex)
        {
            if(mReleased)
            {
                if (null != tex)
                {
                    MonoBehaviour.Destroy(tex);
                }
                return;
            }

            // If the new result is the same pooled texture, RequireTex has already added a
            // reference, so returning the old one cannot drop its count to zero.
            if (null != mRuntimeTexture)
            {
                GOEActorMakeFaceDataPool.Instance.ReturnTex(mRuntimeTexture);
                mRuntimeTexture = null;
            }

            mRuntimeTexture = tex;
            mRender.sharedMaterial.mainTexture = mRuntimeTexture;
        }

        private void LoadMakeFaceTexTemplate(string tpl_name, Action<string, UnityEngine.Object> callback)
        {
            // One loader per instance, created on first use and released in Release.
            if (null == mMakeFaceTexTplLoader)
            {
                mMakeFaceTexTplLoader = mActorResCache.CreateLoader();
            }

            mMakeFaceTexTplLoader.Load(tpl_name, (string resname, UnityEngine.Object res) =>
            {
                GameObject tpl_obj = res as GameObject;
                FaceTexData tex_dat = tpl_obj.GetComponent<FaceTexData>();

                if (null != callback)
                {
                    callback(resname, res);
                }
            }
            );
        }

    }
}
