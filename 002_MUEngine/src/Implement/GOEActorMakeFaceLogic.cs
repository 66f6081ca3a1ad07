/*
 * Front end for reshaping and recolouring one actor's face on a single SkinnedMeshRenderer. Init
 * stores the renderer and creates the ActorResCache that both workers load templates through. A
 * MakeFace or MakeFaceTex call made before Init returns without effect. The mesh worker and the
 * texture worker are each created on their first request and reused afterwards, and Release tears
 * down both before the cache they use.
 */
using FaceMaker;
using MUEngine;
using UnityEngine;

namespace MUEngine.Implement
{
    internal class GOEActorMakeFaceLogic
    {
        private ActorResCache mActorResCache = null;
        private SkinnedMeshRenderer mRender = null;

        private GOEActorMakeFaceTexLogic mMakeFaceTexLogic = null;
        private GOEActorMakeFaceVertLogic mMakeFaceVertLogic = null;

        /// <summary>
        /// Set only by Init; the entry points check it so they never build a worker without a
        /// renderer and a cache.
        /// </summary>
        private bool mReady = false;

        public void Init(SkinnedMeshRenderer render)
        {
            mRender = render;
            mReady = true;

            mActorResCache = new ActorResCache();
            mActorResCache.Init();
        }

        public void Release()
        {
            if (null != mMakeFaceVertLogic)
            {
                mMakeFaceVertLogic.Release();
                mMakeFaceVertLogic = null;
            }

            if (null != mMakeFaceTexLogic)
            {
                mMakeFaceTexLogic.Release();
                mMakeFaceTexLogic = null;
            }


            mRender = null;

            // Released after the workers, whose loaders were created from this cache.
            mActorResCache.Release();
            mActorResCache = null;
        }

        public void MakeFace(
            string tpl_name,
            FaceMaker.FaceType[] face_types,
            float[] strs,
            FaceMaker.FaceType CurType
            )
        {
            if(false == mReady)
            {
                return;
            }

            // Created on first use, so an actor that never reshapes its mesh holds no mesh worker.
            if (null == mMakeFaceVertLogic)
            {
                mMakeFaceVertLogic = new GOEActorMakeFaceVertLogic();
                mMakeFaceVertLogic.Init(
                    mActorResCache,
                    mRender
                    );
            }

            mMakeFaceVertLogic.BeginMakeFace(
                tpl_name,
                face_types,
                strs,
                CurType
                );
        }

        public void MakeFaceTex(
            string tpl_name,
            FaceMaker.FaceTexDataKey[] keys,
            Color[] clrs
            )
        {
            if(false == mReady)
            {
                return;
            }

            if (null == mMakeFaceTexLogic)
            {
                mMakeFaceTexLogic = new GOEActorMakeFaceTexLogic();
                mMakeFaceTexLogic.Init(
                    mActorResCache,
                    mRender
                    );
            }

            // Loading and building are asynchronous; the renderer's texture changes when the build
            // finishes, not when this returns.
            mMakeFaceTexLogic.BeginMakeFaceTex(tpl_name, keys, clrs);
        }
    }
}
