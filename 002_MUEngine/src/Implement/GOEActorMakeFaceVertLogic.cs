/*
 * Reshapes the face mesh of a SkinnedMeshRenderer from a loaded template and face-type strengths.
 * BeginMakeFace loads the template; ProcMakeFace then remembers the renderer's original mesh once.
 * It takes a matching deformed mesh from the shared pool, or clones and deforms the original and
 * registers it, and assigns the result. For the Eye type, a freshly built mesh also gets a
 * wireframe overlay as a second material, whose texture is loaded by a name derived from the
 * template; other types remove that overlay. Release puts the original mesh back and returns the
 * pooled one.
 */
using FaceMaker;
using MUEngine;
using System;
using UnityEngine;

namespace MUEngine.Implement
{
    internal class GOEActorMakeFaceVertLogic
    {
        private ActorResAsyncLoader mMakeFaceTplLoader = null;

        /// <summary>
        /// mRuntimeMesh holds one pool reference while it is shown; mResMesh is the renderer's
        /// original mesh, kept to clone from and to restore.
        /// </summary>
        private Mesh mRuntimeMesh = null;
        private Mesh mResMesh = null;
        private Material WireFrameMat = null;
        /// <summary>
        /// True while a wireframe texture request is in flight, so overlapping Eye calls start no
        /// second load.
        /// </summary>
        private bool LoadingTex = false;

        private ActorResCache mActorResCache = null;
        private SkinnedMeshRenderer mRender = null;

        public void Init(ActorResCache res_cache, SkinnedMeshRenderer render)
        {
            mActorResCache = res_cache;
            mRender = render;
        }

        public void Release()
        {
            if (null != mMakeFaceTplLoader)
            {
                mMakeFaceTplLoader.Release();
                mMakeFaceTplLoader = null;
            }

            // The original mesh goes back on the renderer before the runtime mesh is returned,
            // since the return may destroy it.
            if (null != mResMesh)
            {
                mRender.sharedMesh = mResMesh;
            }

            if (null != mRuntimeMesh)
            {
                GOEActorMakeFaceDataPool.Instance.ReturnMesh(mRuntimeMesh);
                mRuntimeMesh = null;
            }
        }

        #region public

        public void BeginMakeFace(
            string tpl_name,
            FaceType[] face_types,
            float[] strs,
            FaceMaker.FaceType CurType
            )
        {
            // An empty name leaves the mesh unchanged.
            if("" == tpl_name)
            {
                return;
            }

            LoadMakeFaceTemplate(
                tpl_name,
                (string res_name, UnityEngine.Object obj)=>
                {
                    ProcMakeFace(
                        res_name,
                        obj as GameObject,
                        face_types,
                        strs,
                        CurType
                        );
                }
                );
        }

        #endregion


        private void LoadMakeFaceTemplate(string tpl_name, Action<string, UnityEngine.Object> callback)
        {
            if (null == mMakeFaceTplLoader)
            {
                mMakeFaceTplLoader = mActorResCache.CreateLoader();
            }

            mMakeFaceTplLoader.Load(tpl_name, callback);
        }

        private void ProcMakeFace(
            string tpl_name,
            GameObject makeface_obj,
            FaceMaker.FaceType[] face_types,
            float[] strs,
            FaceMaker.FaceType CurType
            )
        {
            // Any non-Eye call removes the overlay: the material list shrinks to the first
            // material and the countdown component is destroyed.
            if (CurType != FaceMaker.FaceType.Eye)//之前是眼睛刺青后为了不增加加载下进行了修改
            {
                WireFrameMat = null;

                mRender.sharedMaterials = new Material[] { mRender.sharedMaterial };

                WireFrameCountDown wfcd = mRender.gameObject.GetComponent<WireFrameCountDown>();

                if (null != wfcd)
                {
                    MonoBehaviour.DestroyImmediate(wfcd);
                }
            }

            // Captured on the first call, before any runtime mesh is assigned, so it is the source
            // mesh.
            if (null == mResMesh)
            {
                mResMesh = mRender.sharedMesh;
            }

            if (null == mResMesh)
            {
                return;
            }

            // The lookup comes before the current mesh is returned. When both are the same entry,
            // its count goes up before it goes down and never reaches zero.
            Mesh buf_mesh = GOEActorMakeFaceDataPool.Instance.RequireMesh(
                tpl_name,
                face_types,
                strs
                );

            if (null != mRuntimeMesh)
            {
                GOEActorMakeFaceDataPool.Instance.ReturnMesh(mRuntimeMesh);
                mRuntimeMesh = null;
            }

            if (null != buf_mesh)
            {
                mRuntimeMesh = buf_mesh;
            }
            else
            {
                FaceMaker.FaceData face_dat = makeface_obj.GetComponent<FaceMaker.FaceData>();
                // The original is cloned so the deformation never touches the source asset; the
                // original's vertices serve as the base positions.
                mRuntimeMesh = MonoBehaviour.Instantiate(mResMesh);
                face_dat.ChangeFace(ref mRuntimeMesh, mResMesh.vertices, face_types, strs,CurType);

                // AddMesh returns the mesh it was given, now held with one reference.
                mRuntimeMesh = GOEActorMakeFaceDataPool.Instance.AddMesh(
                    tpl_name,
                    face_types,
                    strs,
                    mRuntimeMesh
                    );

              
                // Reached only on a pool miss, so an Eye mesh taken from the pool leaves the
                // overlay as it is.
                if (CurType == FaceMaker.FaceType.Eye)//之前是眼睛刺青后为了不增加加载下进行了修改
                {
                    if (WireFrameMat == null)
                    {
                        // Loaded again after any non-Eye call, which clears this field. SetFloat
                        // and SetTexture below change this loaded material asset itself.
                        WireFrameMat = Resources.Load("shader/_Material/FaceWireFrame", typeof(Material)) as Material;
                    }

                    Texture texBuf = WireFrameMat.GetTexture("_MainTex");

                    // Name of the texture currently on the overlay, in the same form as the wanted
                    // name, or empty when none is set.
                    string texName = (texBuf == null ? "" : texBuf.name + ".tga");

                    // Example: template "Hero_FaceMaker" gives "Hero_WireFrame.tga". The name must
                    // contain _FaceMaker, since IndexOf returns -1 otherwise and Substring throws.
                    string texata_name = tpl_name.Substring(0, tpl_name.IndexOf("_FaceMaker"));
                    texata_name = texata_name + "_WireFrame.tga";

                    // The wireframe texture is reloaded when the template has changed or the overlay
                    // is missing, and never while a load is already pending.
                    if ((texName != texata_name || texBuf == null || mRender.sharedMaterials.Length != 2) && LoadingTex == false)
                    {
                        WireFrameMat.SetFloat("_IsLight", 1.0f);

                        WireFrameCountDown wfcdOld = mRender.gameObject.GetComponent<WireFrameCountDown>();

                        if (null != wfcdOld)
                        {
                            MonoBehaviour.DestroyImmediate(wfcdOld);
                        }

                        WireFrameCountDown wfcdNew = mRender.gameObject.AddComponent<WireFrameCountDown>() as WireFrameCountDown;
                        wfcdNew.mat = WireFrameMat;

                        LoadingTex = true;

                        // The old overlay is dropped first, so it is not shown while the new
                        // texture loads.
                        if (mRender.sharedMaterials.Length == 2)//先清除
                        {
                            mRender.sharedMaterials = new Material[] { mRender.sharedMaterial };
                        }

                        // Releases the previously loaded texture under the name built above before
                        // requesting the new one.
                        MURoot.ResMgr.ReleaseAsset(texName, texBuf);
              
                        MURoot.ResMgr.GetAsset(texata_name, delegate (string res_name, UnityEngine.Object obj) {
                            WireFrameMat.SetTexture("_MainTex", obj as Texture);

                            // The depth offset sign depends on the platform: negative on Android,
                            // positive elsewhere.
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                WireFrameMat.SetFloat("_ZFix", -0.01f);
                            }
                            else
                            {
                                WireFrameMat.SetFloat("_ZFix", 0.01f);
                            }

                            LoadingTex = false;

                            // The overlay is attached only once its texture has been set.
                            mRender.sharedMaterials = new Material[] { mRender.sharedMaterial, WireFrameMat };
                            });
                    }
                }
            }

            // Assigned whether the mesh came from the pool or was just built.
            mRender.sharedMesh = mRuntimeMesh;

        }
    }
}
