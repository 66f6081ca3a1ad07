/*
 * Manages how an actor entity is drawn. It handles two sets of renderers: the ones already on the
 * entity's GameObject (self-held) and the equipment elements loaded through GOEActorElementLoader.
 * OnEntityLoadDone must run first. It collects the self-held renderers and material data, turns
 * their shadows off, gives the entity to the loader, and builds the shadow controller and LOD
 * logic. Update, SetShadowLevel, SetEffectOrderInLayer and OnDestroy depend on that state. Each
 * Update polls the loader, and when it reports changes the class reapplies LOD and visibility. The
 * first time loading is finished, the class marks the actor create-visible, evaluates the Animator
 * and fires the completion callback. Visibility comes from two bits in mVisibleFlag, which are
 * pushed to self-held renderers, every element type and the shadow controller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Fm.Common;

namespace MUEngine.Implement
{
    class GOEActorComponentsMgr
    {
        #region private variables

        /// <summary>
        /// Created in InitLOD and nulled in ReleaseLOD; ForceLOD and updateLOD check for null.
        /// </summary>
        GOEActorMeshLodLogic                      mLodLogic         = null;

        MUActorEntity                                mEntity           = null;

        /// <summary>
        /// Fired from updateElement when the create-visible bit first turns on; nothing clears that
        /// bit again, so it fires at most once per instance.
        /// </summary>
        System.Action                                 mOnComponentsLoadedFunc = null;

        GOEActorElementLoader                     mActorElementLoader = new GOEActorElementLoader();

        /// <summary>
        /// Material data found under the entity, each bound to the renderer on its own GameObject.
        /// </summary>
        List<ActorMeshMaterialData>               mSelfHoldMaterials = new List<ActorMeshMaterialData>();
        /// <summary>
        /// MeshRenderer and SkinnedMeshRenderer instances under the entity; these get shadows, LOD
        /// and body colours.
        /// </summary>
        List<Renderer>                            mSelfHoldRenderers = new List<Renderer>();
        /// <summary>
        /// Every other Renderer type under the entity; these get only visibility, layer and sorting
        /// changes.
        /// </summary>
        List<Renderer>                            mSelfHoldOtherRenders = new List<Renderer>();

        /// <summary>
        /// Bit mask indexed by the VisibleFlag values.
        /// </summary>
        int mVisibleFlag;

        GOEActorShadowController mShadowController = null;

        enum VisibleFlag
        {
           RenderVisible    = 0,
           CreateVisible    = 1,
        }

        #endregion

        public GOEActorComponentsMgr()
        {
            // The actor starts not create-visible, so elements stay hidden until loading first
            // finishes, while render visibility defaults to on.
            mVisibleFlag = BitBool.SetBool(mVisibleFlag, (int)VisibleFlag.CreateVisible, false);
            mVisibleFlag = BitBool.SetBool(mVisibleFlag, (int)VisibleFlag.RenderVisible, true);
        }

        public LoadPriority Priority
        {
            set
            {
                mActorElementLoader.Priority = value;
            }
        }

        /// <summary>
        /// Entry point once the entity exists; must precede every call that uses mEntity,
        /// mShadowController or mLodLogic.
        /// </summary>
        public void OnEntityLoadDone(MUActorEntity entity, System.Action comploaded_func)
        {

            mEntity = entity;

            // Must run before DisableAllShadows and the shadow controller setup, because both read
            // mSelfHoldRenderers.
            SaveSelfHoldMeshes();
            DisableAllShadows(entity);

            mActorElementLoader.OnEntityLoadDone(entity);

            mOnComponentsLoadedFunc = comploaded_func;

            Renderer[] self_hold_renders = GetSelfHoldRenders();
            mShadowController = new GOEActorShadowController();
            mShadowController.Init(mEntity, mActorElementLoader, self_hold_renders);

            // LOD is applied before visibility so the visibility pass sees the LOD choices already
            // made.
            InitLOD();
            updateLOD();

            UpdateRenderVisible();
        }

        Renderer[] GetSelfHoldRenders()
        {
            return mSelfHoldRenderers.ToArray();
        }

        void DisableAllShadows(MUActorEntity entity)
        {
            foreach (Renderer r in mSelfHoldRenderers)
            {
                r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                r.receiveShadows = false;
            }
        }


        public void OnDestroy()
        {
            // ReleaseLOD inside this call dereferences mLodLogic, so OnDestroy needs a prior
            // OnEntityLoadDone.
            DestroyElement();

            foreach (var v in mSelfHoldMaterials)
            {
                v.Reset();
            }
            mSelfHoldMaterials.Clear();
            mSelfHoldRenderers.Clear();
            mSelfHoldOtherRenders.Clear();

            mShadowController.Release();
        }

        #region 自己持有的Mesh
        void SaveSelfHoldMeshes()
        {
            mSelfHoldMaterials.Clear();

            // Without a GameObject both renderer lists stay empty and every later pass over them
            // does nothing.
            if (mEntity.GameObject != null)
            {
                ActorMeshMaterialData[] arr_mat = mEntity.GameObject.GetComponentsInChildren<ActorMeshMaterialData>();
                foreach (ActorMeshMaterialData mat_dat in arr_mat)
                {
                    if (mat_dat != null && mat_dat.gameObject != null)
                    {
                        Renderer render = mat_dat.gameObject.GetComponent<Renderer>();
                        // The renderer may be null if that GameObject has none; TargetRender is
                        // later read by GetSelfHoldMeshMaterials.
                        mat_dat.SetTargetRender(render);
                        mSelfHoldMaterials.Add(mat_dat);
                    }
                }
            }

            mSelfHoldRenderers.Clear();
            mSelfHoldOtherRenders.Clear();
            if (mEntity.GameObject != null)
            {
                Renderer[] render_arr = mEntity.GameObject.GetComponentsInChildren<Renderer>();
                foreach (Renderer r in render_arr)
                {
                    // Split by type: only mesh and skinned-mesh renderers go into the list used
                    // for shadows and LOD.
                    if ((r is MeshRenderer) == false && (r is SkinnedMeshRenderer) == false)
                    {
                        mSelfHoldOtherRenders.Add(r);
                    }
                    else
                    {
                        mSelfHoldRenderers.Add(r);
                    }
                }
            }
        }

        #endregion

        #region 显示

        /// <summary>
        /// Only the render bit changes here; the create bit is owned by updateElement.
        /// </summary>
        public void SetRenderVisible(bool visible)
        {
            mVisibleFlag = BitBool.SetBool(mVisibleFlag, (int)VisibleFlag.RenderVisible, visible);
            UpdateRenderVisible();
        }

        public void SetComponentVisible(EPlayerElement ele_type, bool vis)
        {
            mActorElementLoader.SetComponentRenderVisible(ele_type, EntityVisibleFlag.PlrComp, vis);
        }

        #endregion

        #region 装备控制

        public void AddPlayerComponent(EPlayerElement type, string resName)
        {       
            mActorElementLoader.AddPlayerComponent(type, resName);

            // A newly added component copies the create bit: hidden while the first load is still
            // pending, shown once it has finished.
            bool vis = BitBool.IsTrue(mVisibleFlag, (int)VisibleFlag.CreateVisible);

            mActorElementLoader.SetComponentRenderVisible(type, EntityVisibleFlag.PlrCompCreateVisible, vis);
        }

        public void MakeFace(int[] face_types, float[] strs, int CurType)
        {
            mActorElementLoader.MakeFace(face_types, strs, CurType);
        }

        public void MakeFaceTex(int[] tex_types, int[] ids, Color[] clrs)
        {
            mActorElementLoader.MakeFaceTex(tex_types, ids, clrs);
        }

        public Entity AddComponentEffect(EPlayerElement type,  string res_name, string bd_pt = "")
        {
            return mActorElementLoader.AddComponentEffect(type, res_name, bd_pt);
        }

        public void DelComponentEffect(EPlayerElement type, string res_name)
        {
            mActorElementLoader.DelComponentEffect(type, res_name);
        }

        public void ClearComponentEffect(EPlayerElement type)
        {
            mActorElementLoader.ClearComponentEffect(type);
        }

        public IMUActorElement GetPlayerComponent(EPlayerElement type)
        {
            return mActorElementLoader.GetPlayerComponent(type);
        }

        public  Renderer[] GetRenderCanReplaceShader()
        {
            return mActorElementLoader.GetRenderCanReplaceShader();
        }
        public void RemovePlayerComponent(EPlayerElement type)
        {
            mActorElementLoader.RemovePlayerComponent(type);
        }

        public void ChangeComponentColor(EPlayerElement type, Color color, int index)
        {
            mActorElementLoader.ChangeComponentColor(type, color, index);
        }

        void GetSelfHoldMeshMaterials(List<Material> mat_list)
        {
            foreach (var v in mSelfHoldMaterials)
            {
                // sharedMaterials returns the shared assets, so colour changes reach every
                // renderer that uses those materials.
                mat_list.AddRange(v.TargetRender.sharedMaterials);
            }
        }

        public void ChangeComponentColors(EPlayerElement type, Color[] color, int[] indices)
        {
            mActorElementLoader.ChangeComponentColors(type, color, indices);
        }

        public void ChangeSelfHoldMeshColors(Color[] color)
        {
            List<Material> mats = new List<Material>();
            GetSelfHoldMeshMaterials(mats);
            // SetBodyColor reads four entries from color, so the array needs at least four
            // colours.
            GOEActorUtils.SetBodyColor(mats.ToArray(), color);
        }

        public void ChangeComponentEnableChangeColor(EPlayerElement type, bool enble1, bool enble2)
        {
            mActorElementLoader.EnableChangeComponentColor(type, enble1, enble2);
        }

        public void SetMaterialByIdx(int idx)
        {
            // The same index goes to the loader's elements and to every self-held material data.
            mActorElementLoader.SetMaterialByIdx(idx);

            foreach (var v in mSelfHoldMaterials)
            {
                v.ApplyToRender(idx);
            }
        }
        #endregion

        #region 阴影相关

        public void SetShadowLevel(ShadowLevel level)
        {
            mShadowController.SetShadowLevel(level);
        }

        #endregion

        #region 层级渲染相关
        /// <summary>
        /// Self-held objects are changed first, then the shadow controller and the loader's
        /// elements.
        /// </summary>
        public void SetLayer(int layer)
        {
            foreach (Renderer r in mSelfHoldRenderers)
            {
                if (r != null && r.gameObject != null)
                {
                    r.gameObject.layer = layer;
                }
            }

            foreach (Renderer r in mSelfHoldOtherRenders)
            {
                if (r != null && r.gameObject != null)
                {
                    r.gameObject.layer = layer;
                }
            }


            if (mShadowController != null)
            {
                mShadowController.SetLayer(layer);
            }

            if (mActorElementLoader != null)
            {
                mActorElementLoader.SetLayer(layer);
            }
        }

        /// <summary>
        /// 所有渲染中的特效，如名字特效，如Attach上的特效都需要？？？ unity的层级系统，没有render queue系统好用。。
        /// </summary>
        public void SetEffectOrderInLayer(int order)
        {
            foreach (Renderer r in mSelfHoldRenderers)
            {
                SetEffectSortingOrder_OnWalk(r, order);
            }

            foreach (Renderer r in mSelfHoldOtherRenders)
            {
                SetEffectSortingOrder_OnWalk(r, order);
            }

            mActorElementLoader.SetEffectOrderInLayer(order);

            // Attached entities get the same sorting order through WalkAttaches, which passes
            // order to each of them.
            mEntity.WalkAttaches<int>(SetEffectSortingOrder_OnWalkAttach, order);
        }

        void SetEffectSortingOrder_OnWalkAttach(Entity entity, int order)
        {
            entity.SetEffectOrderInLayer(order);
        }

        void SetEffectSortingOrder_OnWalk(Renderer render, int order)
        {
            if (render != null)
            {
                render.sortingOrder = order;
            }
        }


        #endregion

        #region 内部逻辑

        void DestroyElement()
        {
            mActorElementLoader.OnDestroy();
            ReleaseLOD();
        }

        public void Update()
        {
            updateElement();
        }

        void updateElement()
        {
            // The loader updates first so IsDirty reflects this frame's loading progress.
            mActorElementLoader.Update();


            bool dirty = mActorElementLoader.IsDirty;

            if (dirty)
            {
                updateLOD();
                UpdateRenderVisible();
                // Cleared only after LOD and visibility have been reapplied for the change.
                mActorElementLoader.ClearDirty();

                // Runs on each dirty frame that finds loading finished, so the entity can be told
                // more than once.
                if (mActorElementLoader.IsLoading == false)
                {
                    mEntity.DoLoadedAllElements();
                }
            }

            bool creat_vis = BitBool.IsTrue(mVisibleFlag, (int) VisibleFlag.CreateVisible);

            // True only on the first frame the loader is idle; after this the bit stays on.
            if (creat_vis == false && mActorElementLoader.IsLoading == false)
            {
                mVisibleFlag = BitBool.SetBool(mVisibleFlag, (int) VisibleFlag.CreateVisible, true);

                Animator amtr = mEntity.Animator;
                if (amtr != null)
                {
                    // A zero-delta update applies the current animator state without advancing
                    // time, before the renderers are turned on.
                    amtr.Update(0);
                }

                // Runs after the bit is set, so the components' create-visible flag is pushed as
                // true.
                UpdateRenderVisible();

                if (mOnComponentsLoadedFunc != null)
                {
                    mOnComponentsLoadedFunc();
                }
            }
        }

        #endregion

        #region LOD 逻辑

        void InitLOD()
        {
            mLodLogic = new GOEActorMeshLodLogic(mEntity);
            mLodLogic.InitLOD();
        }

        void ReleaseLOD()
        {
            mLodLogic.ReleaseLOD();
            mLodLogic = null;
        }

        public void ForceLOD(int lod)
        {
            if (mLodLogic != null)
            {
                mLodLogic.ForceLOD(lod);
            }
        }

        void updateLOD()
        {
            // Skips LOD work until the LOD logic exists and reports itself valid.
            if (mLodLogic == null || mLodLogic.IsLodValid == false)
            {
                return;
            }

            // Shared scratch list; it is cleared after each level so it is empty at the start of
            // every level.
            var tmpRendrs = GOEActorElementRenderCache.Instance.GetTmpRenders();

            // Levels 0, 1 and 2 are cast to GOEActorElemLodLevel, and each passes that level's
            // element renderers to the LOD logic.
            for (int i = 0; i < 3; ++i )
            {
                mActorElementLoader.GetEleRenderers(tmpRendrs, (GOEActorElemLodLevel)i);
                mLodLogic.UpdateLOD(tmpRendrs.ToArray(), (GOEActorElemLodLevel)i);
                tmpRendrs.Clear();
            }
            
            // Applied once, after all three levels have been gathered.
            mLodLogic.ApplyLOD();
        }

        void WalkSelfLodMesh(List<Renderer> renders)
        {
            if (mSelfHoldRenderers == null)
                return;

            foreach (Renderer sh_render in mSelfHoldRenderers)
            {
                // Picks self-held renderers whose object name contains "LOD2", for example
                // "Body_LOD2".
                if (sh_render.name.IndexOf("LOD2") >= 0)
                {
                    renders.Add(sh_render);
                }
            }
        }

        #endregion

        #region 渲染控制

        void UpdateRenderVisible()
        {
            // Combined visibility from the whole mask, applied to self-held renderers, components
            // and shadows alike.
            bool vis = BitBool.IsTrue(mVisibleFlag);

            foreach (Renderer r in mSelfHoldRenderers)
            {
                if (r != null && r.enabled != vis)
                {
                    r.enabled = vis;
                }
            }

            foreach (Renderer r in mSelfHoldOtherRenders)
            {
                if (r != null && r.enabled != vis)
                {
                    r.enabled = vis;
                }
            }

            // Element types 0 to 9, cast to EPlayerElement; each gets the parent visibility and
            // the create bit as separate flags.
            for (int i = 0; i < 10; ++i)
            {
                mActorElementLoader.SetComponentRenderVisible((EPlayerElement)i, EntityVisibleFlag.CompParentVisible, vis);

                bool comp_vis = BitBool.IsTrue(mVisibleFlag, (int)VisibleFlag.CreateVisible);

                mActorElementLoader.SetComponentRenderVisible((EPlayerElement)i, EntityVisibleFlag.PlrCompCreateVisible, comp_vis);
            }

            mShadowController.SetShadowVisible(vis);
        }

        bool IsComponentEffect(Entity attach)
        {
            // True as soon as any of element types 0 to 9 reports the attach as one of its
            // component effects.
            for (int i = 0; i < 10; ++i)
            {
                bool isEff = mActorElementLoader.IsComponentEffect((EPlayerElement)i, attach);
                if (isEff)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
