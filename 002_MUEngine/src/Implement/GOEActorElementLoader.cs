/*
 * Tracks the visual parts of one actor in two fixed arrays indexed by EPlayerElement: one holds
 * parts still loading, the other holds the parts in use. AddPlayerComponent creates a new element,
 * or renames and reloads the one in the loading slot. Each Update moves ready elements into the
 * active slot, deletes the part they replace, sets the dirty flag and fires a one-shot callback.
 * The material index, shadow level, layer and effect order are stored here and applied again to
 * new parts and to both arrays when changed. OnEntityLoadDone must come before any loading,
 * because CreateElement reads the entity and the timer group only exists after it; the timers
 * measure how long each slot has been loading.
 */
using UnityEngine;
using System.Collections.Generic;
namespace MUEngine.Implement
{
    class GOEActorElementLoader
    {
        public LoadPriority Priority
        {
            get;
            set;
        }
        /// <summary>
        /// Set when a ready element replaces the active one, or when a request for an unchanged
        /// part clears its effects; it stays set until the caller calls ClearDirty.
        /// </summary>
        public bool IsDirty { get { return mDirty; } }
        /// <summary>
        /// True while the loading array's count is above zero, that is, while some part has not yet
        /// been moved into the active array.
        /// </summary>
        public bool IsLoading { get { return mLoadingElements.DataCnt > 0; } }


        /// <summary>
        /// Active parts; slot index is (int)EPlayerElement, with 10 slots to match the 10 timers
        /// built in GOEPlrCompLoadingTimerGroup.Init.
        /// </summary>
        GOEClsFixedArray<MUActorElement> mPlayerComponentList = new GOEClsFixedArray<MUActorElement>(10);
        /// <summary>
        /// Parts created or reloaded but not yet BReady, using the same slot indices as the active
        /// array.
        /// </summary>
        GOEClsFixedArray<MUActorElement> mLoadingElements = new GOEClsFixedArray<MUActorElement>(10);
        GOEPlrCompLoadingTimerGroup mLoadingTimer = new GOEPlrCompLoadingTimerGroup();
        /// <summary>
        /// Scratch list of promoted slots, so they are removed from the loading array after the
        /// scan instead of during it.
        /// </summary>
        List<EPlayerElement> mToDelFromLoadingList = new List<EPlayerElement>();
        int mMaterialIdx = 0;
        ShadowLevel mShadowLevel = ShadowLevel.Low;
        /// <summary>
        /// -1 means unset; ApplySetLayer does nothing while both this and mEffectOrderInLayer are
        /// below zero.
        /// </summary>
        int mLayer = -1;
        int mEffectOrderInLayer = -1;
        MUActorEntity mEntity;
        /// <summary>
        /// One-shot: cleared right after it runs, so it must be set again to fire again.
        /// </summary>
        System.Action mOnComponentsLoadedFunc = null;
        bool mDirty;



        /// <summary>
        /// Until this runs, mTimers is null, so Reset and Update on the timer group do nothing.
        /// CreateElement also needs mEntity set here.
        /// </summary>
        public void OnEntityLoadDone(MUActorEntity entity)
        {
            mEntity = entity;

            mLoadingTimer.Init(mLoadingElements);
        }
        /// <summary>
        /// Timers are dropped first, then every element in both arrays is deleted from the scene
        /// and its slot emptied.
        /// </summary>
        public void OnDestroy()
        {
            mLoadingTimer.Release();

            for (int i = 0; i < mLoadingElements.Data.Length; ++i)
            {
                MUActorElement cmp_ref = mLoadingElements.Data[i];
                if (null != cmp_ref)
                {
                    MURoot.Scene.DelEntity(cmp_ref);
                    mLoadingElements.Data[i] = null;
                }
            }

            for (int i = 0; i < mPlayerComponentList.Data.Length; ++i)
            {
                MUActorElement cmp_ref = mPlayerComponentList.Data[i];
                if (null != cmp_ref)
                {
                    MURoot.Scene.DelEntity(cmp_ref);
                    mPlayerComponentList.Data[i] = null;
                }
            }
        }
        public void ClearDirty()
        {
            mDirty = false;
        }
        public void SetOnComponentsLoadedFunc(System.Action func)
        {
            mOnComponentsLoadedFunc = func;
        }
        /// <summary>
        /// Example: slot i holds a loading element that is now BReady and an older active one. The
        /// old one is deleted from the scene, the new one takes its place, and i is queued for
        /// removal from the loading list. Elements that are not ready stay in the loading array
        /// until a later frame.
        /// </summary>
        public void Update()
        {
            if (0 == mLoadingElements.DataCnt)
                return;

            mToDelFromLoadingList.Clear();
            for (int i = 0; i < mLoadingElements.Data.Length; i++)
            {
                MUActorElement cmp_ref = mLoadingElements.Data[i];
                if (null != cmp_ref)
                {
                    EPlayerElement PlayerComponetIndex = (EPlayerElement)i;
                    if (cmp_ref.BReady)
                    {
                        if (null != mPlayerComponentList.Data[(int)PlayerComponetIndex])//如果下一个值直接赋值过来，把以前的组件删掉
                        {
                            MUActorElement cmp_ref_tmp = mPlayerComponentList.Data[(int)PlayerComponetIndex];
                            MURoot.Scene.DelEntity(cmp_ref_tmp);
                            mPlayerComponentList.RemoveAt((int)PlayerComponetIndex);
                        }
                        mPlayerComponentList.Data[(int)PlayerComponetIndex] = cmp_ref;

                        mToDelFromLoadingList.Add(PlayerComponetIndex);

                        mDirty = true;

                        // Runs on the first promotion in this call, then is cleared, so later
                        // promotions in the same loop do not call it again.
                        if (null != mOnComponentsLoadedFunc)
                        {
                            mOnComponentsLoadedFunc();
                            mOnComponentsLoadedFunc = null;
                        }
                    }
                }
            }
            // Resetting the timer after the slot is emptied binds it to null, which stops its time
            // count.
            for (int i = 0; i < mToDelFromLoadingList.Count; ++i)
            {
                EPlayerElement type_ref = mToDelFromLoadingList[i];
                mLoadingElements.RemoveAt((int)type_ref);
                mLoadingTimer.Reset((int)type_ref);
            }
            mToDelFromLoadingList.Clear();

            UpdateForLoadingTimer();
        }
        /// <summary>
        /// Collects renderers only from active parts; elements still loading are not included.
        /// </summary>
        public void GetEleRenderers(List<Renderer> out_renders, GOEActorElemLodLevel lod_lvl)
        {
            for (int i = 0, cnt = mPlayerComponentList.Data.Length; i < cnt; ++i)
            {
                MUActorElement ele = mPlayerComponentList.Data[i];
                if (null == ele)
                    continue;

                ele.GetRenders(out_renders, lod_lvl);
            }
        }

        #region -------------------------- 加载过程 ------------------------

        void UpdateForLoadingTimer()
        {
            mLoadingTimer.Update();
        }

        #endregion
        /// <summary>
        /// GetValidComponent prefers the loading element, so visibility is set on the part being
        /// loaded when there is one.
        /// </summary>
        public void SetComponentRenderVisible(EPlayerElement type, EntityVisibleFlag flag, bool vis)
        {
            MUActorElement ele = GetValidComponent(type);
            if (null != ele)
                ele.SetEleRenderVisible(flag, vis);
        }
        public bool IsComponentEffect(EPlayerElement type, Entity attach)
        {
            MUActorElement ele = GetValidComponent(type);
            if (null == ele)
                return false;

            return ele.IsComponentEffect(attach);
        }

        /// <summary>
        /// The Apply calls target the loading element if one exists, else the active one, so a new
        /// or reloaded part gets the current material, shadow level and layer.
        /// </summary>
        public void AddPlayerComponent(EPlayerElement type, string resName)
        {
            AddPlayerComponentImpl(type, resName);
            ApplyMaterialToPart(type);
            ApplyShadowLevel(type);
            ApplySetLayer(type);
        }

        /// <summary>
        /// Returns false when the loading slot already has this name, or when the loading slot is
        /// empty and the active part has this name. Example: active "A", loading "B", request "A":
        /// the loading name differs, so the result is true and "B" is renamed to "A" and reloaded.
        /// </summary>
        bool CheckNeedLoadRes(EPlayerElement type, string resName)
        {
            {
                MUActorElement ele_ref = mLoadingElements.Data[(int)type];
                if (null != ele_ref)
                {
                    if (ele_ref.Name == resName)
                        return false;
                }
                else
                {
                    bool bLoaded = CheckLoadedResMatch(type, resName);
                    if (bLoaded)
                        return false;
                }
            }

            return true;
        }
        bool CheckLoadedResMatch(EPlayerElement type, string resName)
        {
            MUActorElement ele = mPlayerComponentList.Data[(int)type];
            if (null == ele)
                return false;

            return (ele.Name == resName);
        }
        void AddPlayerComponentImpl(EPlayerElement type, string resName)
        {
            // A null or empty name changes nothing.
            if (string.IsNullOrEmpty(resName))
                return;

            bool bLoad = CheckNeedLoadRes(type, resName);
            if (!bLoad)
            {//如果名字一样直接跳出,清掉附加的组件
                // Only the active part is reset, even when the match was in the loading slot; a
                // render-visible flag of 0 is applied to it.
                MUActorElement cmp = mPlayerComponentList.Data[(int)type];
                if (null != cmp)
                {
                    cmp.ClearComponentEffect();
                    cmp.SetRenderVisibleWithWholeFlag(0);
                    mDirty = true;
                }
                return;
            }
            MUActorElement ins = null;
            // An empty loading slot gets a new element and its timer starts at zero.
            if (null == mLoadingElements.Data[(int)type])//如果加载队列是空的，开始加载动画，方便切换
            {
                MUActorElement instance = CreateElement(resName, type);//先添加到加载队列里
                mLoadingElements.Data[(int)type] = instance;
                mLoadingTimer.Reset((int)type);

                ins = instance;
            }
            else//如果加载队列有赋予新的名字,重加载,待加载完成之后销毁
            {
                // The loading element is reused under the new name, and its timer starts over from
                // zero.
                if (mLoadingElements.Data[(int)type].Name != resName)
                {
                    ins = mLoadingElements.Data[(int)type];
                    ins.Name = resName;
                    ins.Reload();

                    mLoadingTimer.Reset((int)type);
                }
            }
        }


        /// <summary>
        /// The element is parented under the actor's GameObject and takes the current Priority. It
        /// is given its part type, parent and Init before Load starts.
        /// </summary>
        MUActorElement CreateElement(string resName, EPlayerElement part_type)
        {
            IMUActorElement entity = MURoot.Scene.AddEntityElement(resName);
            entity.PartType = part_type;
            entity.ParentObj = mEntity.GameObject;
            var ent_ins = (MUActorElement)entity;
            ent_ins.Priority = Priority;
            ent_ins.Init(mEntity);
            entity.Load();
            return ent_ins;
        }
        /// <summary>
        /// Clears the slot in both arrays, so a pending load for this part is dropped too.
        /// </summary>
        public void RemovePlayerComponent(EPlayerElement type)
        {
            if (null != mPlayerComponentList.Data[(int)type])
            {
                MUActorElement temp_instance = mPlayerComponentList.Data[(int)type];
                MURoot.Scene.DelEntity(temp_instance);
                mPlayerComponentList.RemoveAt((int)type);
            }

            if (null != mLoadingElements.Data[(int)type])
            {
                MUActorElement temp_instance = mLoadingElements.Data[(int)type];
                MURoot.Scene.DelEntity(temp_instance);
                mLoadingElements.RemoveAt((int)type);
                mLoadingTimer.Reset((int)type);
            }
        }

        public void ChangeComponentColor(EPlayerElement type, Color color, int index)
        {
            MUActorElement ele = GetValidComponent(type);
            if (null != ele)
                ele.ChangeColor(color, index);
        }
        public void ChangeComponentColors(EPlayerElement type, Color[] clrs, int[] indices)
        {
            MUActorElement ele = GetValidComponent(type);
            if (null != ele)
                ele.ChangeColors(clrs, indices);
        }
        /// <summary>
        /// Returns the loading element first, then the active one, else null.
        /// </summary>
        MUActorElement GetValidComponent(EPlayerElement type)
        {
            MUActorElement ele = mLoadingElements.Data[(int)type];
            if (null != ele)
                return ele;

            ele = mPlayerComponentList.Data[(int)type];
            if (null != ele)
                return ele;

            return null;
        }
        public void EnableChangeComponentColor(EPlayerElement type, bool enable1, bool enable2)
        {
            EnableChangeComponentColorImpl(type, enable1, enable2);
        }
        /// <summary>
        /// Same lookup order as GetValidComponent: a loading element takes the setting instead of
        /// the active one.
        /// </summary>
        void EnableChangeComponentColorImpl(EPlayerElement type, bool enable1, bool enable2)
        {
            MUActorElement ele = mLoadingElements.Data[(int)type];
            if (null != ele)
            {
                ele.SetEnableChangeColor(enable1, enable2);
                return;
            }

            ele = mPlayerComponentList.Data[(int)type];
            if (null != ele)
                ele.SetEnableChangeColor(enable1, enable2);
        }

        /// <summary>
        /// Uses the shared temporary list from GOEActorElementRenderCache and clears it before
        /// returning, so callers get their own array. With an active body part, its High and Low
        /// LOD renderers are returned. Without one, for example while the body is still loading,
        /// all child renderers are used, including inactive ones.
        /// </summary>
        public  Renderer[] GetRenderCanReplaceShader()
        {
            var renders = GOEActorElementRenderCache.Instance.GetTmpRenders();
            //如果是需要重置shader的，应放在样式和内容资源中，在此处，只需要找到样式和类容的render就可以，不用把全部render全部返回
            IMUActorElement body_ele = GetPlayerComponent(EPlayerElement.BodyElement);
            if (null != body_ele)
            {
                body_ele.GetRenders(renders, GOEActorElemLodLevel.High);
                body_ele.GetRenders(renders, GOEActorElemLodLevel.Low);
            }
            else
            {
                Renderer[] all_renders = mEntity.GameObject.GetComponentsInChildren<Renderer>(true);
                renders.AddRange(all_renders);

                // Walks backwards so RemoveAt does not skip the next entry.
                for (int e= renders.Count - 1; e >= 0; --e)
                {
                    var rend = renders[e];
                    //只留下meshRender和skinMeshRender
                    if (!(rend is MeshRenderer) && !(rend is SkinnedMeshRenderer))
                    {
                        renders.RemoveAt(e);
                        continue;
                    }

                    //假影
                    if (rend.name.Contains(GOEActorShadowController.FakeShadow))
                    {
                        renders.RemoveAt(e);
                        continue;
                    }
                }
            }

            Renderer[] out_renders = renders.ToArray();
            renders.Clear();

            return out_renders;
        }

        public void MakeFace(int[] face_types, float[] strs, int CurType)
        {
            // Face changes go to the loading face element when one exists, else to the active one.
            MUActorElement face_ele = GetValidComponent(EPlayerElement.FaceElement);
            if (null != face_ele)
                face_ele.MakeFace(face_types, strs, CurType);
        }

        public void MakeFaceTex(int[] tex_ids, int[] ids, Color[] clrs)
        {
            MUActorElement face_ele = GetValidComponent(EPlayerElement.FaceElement);
            if (null != face_ele)
                face_ele.MakeFaceTex(tex_ids, ids, clrs);
        }

        /// <summary>
        /// Returns null when the slot has no element. The layer and order are applied even then, so
        /// a new effect gets the stored settings.
        /// </summary>
        public Entity AddComponentEffect(EPlayerElement type, string res_name, string bd_pt = "")
        {
            MUActorElement ele = GetValidComponent(type);
            Entity eff = null;
            if (null != ele)
                eff = ele.AddComponentEffect(res_name, bd_pt);
            ApplySetLayer(type);
            return eff;
        }

        public void DelComponentEffect(EPlayerElement type, string res_name)
        {
            MUActorElement ele = GetValidComponent(type);
            if (null != ele)
                ele.DelComponentEffect(res_name);
        }
        public void ClearComponentEffect(EPlayerElement type)
        {
            MUActorElement ele = GetValidComponent(type);
            if (null != ele)
                ele.ClearComponentEffect();
        }

        /// <summary>
        /// Only the active array is read; a part that is still loading returns null here.
        /// </summary>
        public IMUActorElement GetPlayerComponent(EPlayerElement type)
        {
            return mPlayerComponentList.Data[(int)type];
        }

        public void SetMaterialByIdx(int idx)
        {
            mMaterialIdx = idx;
            ApplyMaterialToAllParts();
        }

        //不同的系统，人物现实质量;
        public void SetShadowLevel(ShadowLevel level)
        {
            mShadowLevel = level;
            ApplyShadowLevel();
        }

        /// <summary>
        /// DefaultElement means every element in both arrays; any other value means that one slot.
        /// </summary>
        void ApplyShadowLevel(EPlayerElement type = EPlayerElement.DefaultElement)
        {
            if (type == EPlayerElement.DefaultElement)
            {
                WalkElements_WithLoading((ele) =>
                {
                    ele.SetShadowLevel(mShadowLevel);
                });
                return;
            }

            MUActorElement ele2 = GetValidComponent(type);
            if (null != ele2)
                ele2.SetShadowLevel(mShadowLevel);
        }
        void ApplyMaterialToAllParts()
        {
            WalkElements_WithLoading((ele) =>
            {
                ele.SetMaterialByIdx(mMaterialIdx);
            });
        }

        /// <summary>
        /// Loading elements come first; an active element is skipped whenever
        /// mLoadingElements.IsIdxValid(i) is true for its slot.
        /// </summary>
        void WalkElements_WithLoading(System.Action<MUActorElement> func)
        {
            int cnt = mLoadingElements.Data.Length;
            for (int i = 0; i < cnt; ++i)
            {
                MUActorElement ele = mLoadingElements.Data[i];
                if (null != ele && null != func)
                    func(ele);
            }

            cnt = mPlayerComponentList.Data.Length;
            for (int i = 0; i < cnt; ++i)
            {
                MUActorElement ele = mPlayerComponentList.Data[i];
                if (null == ele || mLoadingElements.IsIdxValid(i))
                    continue;

                if (null != func)
                    func(ele);
            }
        }
        void ApplyMaterialToPart(EPlayerElement part)
        {
            MUActorElement ele = mLoadingElements.Data[(int)part];
            if (null != ele)
            {
                ele.SetMaterialByIdx(mMaterialIdx);
                return;
            }

            ele = mPlayerComponentList.Data[(int)part];
            if (null != ele)
                ele.SetMaterialByIdx(mMaterialIdx);
        }

        public void SetLayer(int layer)
        {
            mLayer = layer;
            ApplySetLayer();
        }
        public void SetEffectOrderInLayer(int order)
        {
            mEffectOrderInLayer = order;
            ApplySetLayer();
        }

        /// <summary>
        /// Once either value is set, both are passed on, so the other one may still be -1.
        /// </summary>
        void ApplySetLayer(EPlayerElement type = EPlayerElement.DefaultElement)
        {
            if (mLayer < 0 && mEffectOrderInLayer < 0)
                return;

            if (type == EPlayerElement.DefaultElement)
            {
                WalkElements_WithLoading((ele) => 
                {
                    if (null != ele)
                        ele.SetLayerAndOrder(mLayer, mEffectOrderInLayer);
                });
                return;
            }

            MUActorElement ele2 = GetValidComponent(type);
            if (null != ele2)
                ele2.SetLayerAndOrder(mLayer, mEffectOrderInLayer);
        }
    }
    /// <summary>
    /// One timer per slot, all bound to the same loading array given to Init.
    /// </summary>
    class GOEPlrCompLoadingTimerGroup
    {
        GOEActorPlayerComponentLoadingTimer[] mTimers = null;
        GOEClsFixedArray<MUActorElement> mLoadingEles;
        public void Init(GOEClsFixedArray<MUActorElement> loading_eles)
        {
            mTimers = new GOEActorPlayerComponentLoadingTimer[10];
            for (int i = 0; i < mTimers.Length; ++i)
            {
                mTimers[i] = new GOEActorPlayerComponentLoadingTimer();
            }

            mLoadingEles = loading_eles;
        }
        public void Release()
        {
            mTimers = null;
        }
        /// <summary>
        /// Binds the slot's timer to whatever the loading slot holds now and sets its time to zero;
        /// an empty slot gives a null target and an idle timer.
        /// </summary>
        public void Reset(int idx)
        {
            if (null == mTimers)
                return;

            mTimers[idx].Init(mLoadingEles.Data[idx]);
        }
        public void Update()
        {
            if (null == mTimers)
                return;

            foreach (var timer in mTimers)
            {
                timer.Update();
            }
        }
    }
    /// <summary>
    /// Counts time while its target is set; on the Windows editor or player it logs one error once
    /// the wait passes 10 seconds.
    /// </summary>
    class GOEActorPlayerComponentLoadingTimer
    {
        float mLoadingTime;
        bool mErrorOuputDone;
        MUActorElement mTarget;
        public void Init(MUActorElement target)
        {
            mTarget = target;
            mLoadingTime = 0.0f;
        }
        public void Update()
        {
            if (null == mTarget)
                return;

            // Time.deltaTime adds the frame time, so the count is in seconds.
            mLoadingTime += Time.deltaTime;

            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                // mErrorOuputDone is not reset by Init, so each timer logs this error at most
                // once.
                if (mLoadingTime > 10.0f && !mErrorOuputDone)
                {
                    Debug.LogError("角色模块：资源加载等待时间过长，可能已经失败：" + mTarget.ResName);
                    mErrorOuputDone = true;
                }
            }
        }
    }
}
