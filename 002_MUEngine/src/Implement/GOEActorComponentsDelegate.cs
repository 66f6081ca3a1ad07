/*
 * Sits in front of an actor's component manager and holds back operations until the manager may be
 * used. OnEntityLoadDoneBegin creates a manager in mCompMgrTmp and starts its load.
 * CheckForLoadDone, called from OnEntityLoadDoneEnd and from every Update, promotes that manager
 * to mCompMgr only once the entity is render-visible, then applies the stored priority and replays
 * the queued operations in order. Until promotion, each mutating method wraps its call in a
 * closure in mOpList, and the getters return null. OnDestroy tears down both managers and drops
 * any pending operations.
 */
using EngineScript;
using MUEngine;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace MUEngine.Implement
{
    class GOEActorComponentsDelegate
    {
        /// <summary>
        /// Calls recorded while mCompMgr is null. FlushActions replays them in insertion order and
        /// then clears the list. Each closure reads mCompMgr when it runs, so it must run only
        /// after promotion.
        /// </summary>
        private System.Collections.Generic.List<System.Action> mOpList = new List<Action>();

        private LoadPriority mPriority;
        private GOEActorComponentsMgr mCompMgr;
        /// <summary>
        /// Manager created by OnEntityLoadDoneBegin and held here until CheckForLoadDone promotes
        /// it.
        /// </summary>
        private GOEActorComponentsMgr mCompMgrTmp;
        private MUActorEntity mEntity;

        public LoadPriority Priority
        {
            get { return mPriority; }
            // The value is stored even before promotion, and CheckForLoadDone copies it onto the
            // manager then, so an early setting is kept.
            set
            {
                mPriority = value;
                if (mCompMgr != null)
                {
                    mCompMgr.Priority = value;
                }
            }
        }

        public GOEActorComponentsDelegate()
        {
        }

        /// <summary>
        /// Creates the pending manager and hands it the entity and completion callback. Promotion
        /// still waits for OnEntityLoadDoneEnd or a later Update.
        /// </summary>
        public void OnEntityLoadDoneBegin(MUActorEntity entity, Action comploaded_func)
        {
            mCompMgrTmp = new GOEActorComponentsMgr();
            mCompMgrTmp.OnEntityLoadDone(entity, comploaded_func);

            mEntity = entity;
        }

        public void OnEntityLoadDoneEnd()
        {
            CheckForLoadDone();
        }

        public void OnDestroy()
        {
            if (mCompMgrTmp != null)
            {
                mCompMgrTmp.OnDestroy();
                mCompMgrTmp = null;
            }
            if (mCompMgr != null)
            {
                mCompMgr.OnDestroy();
                mCompMgr = null;
            }
            mOpList.Clear();
            mEntity = null;
        }

        /// <summary>
        /// Promotes only when no manager is active yet, an entity is set, and that entity is
        /// render-visible. Example: while the entity stays hidden, queued calls wait across Updates
        /// until it becomes visible.
        /// </summary>
        private void CheckForLoadDone()
        {
            if (mCompMgr != null)
            {
                return;
            }
            if (mEntity == null)
            {
                return;
            }
            if (!mEntity.ResultRenderVisible)
            {
                return;
            }
            mCompMgr = mCompMgrTmp;
            mCompMgrTmp = null;

            // Priority is set before the flush so replayed operations run under it.
            mCompMgr.Priority = mPriority;

            FlushActions();
        }

        public void Update()
        {
            // Checks for promotion every frame, so a later visibility change promotes the manager,
            // then forwards Update to it.
            CheckForLoadDone();
            if (mCompMgr != null)
            {
                mCompMgr.Update();
            }
        }

        private void FlushActions()
        {
            // The closures call mCompMgr directly rather than these wrapper methods, which would
            // append to mOpList while it is being iterated.
            foreach (Action action in mOpList)
            {
                if (action != null)
                {
                    action.Invoke();
                }
            }
            mOpList.Clear();
        }

        /// <summary>
        /// Common pattern: before promotion, the arguments are captured in a closure; afterwards,
        /// the call goes straight through. Array arguments are captured by reference, so changes
        /// the caller makes before the flush are seen at replay.
        /// </summary>
        public void AddPlayerComponent(EPlayerElement part, string res_name)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.AddPlayerComponent(part, res_name);
                });
                mOpList.Add(action);
                return;
            }

            // 否则正常调用
            mCompMgr.AddPlayerComponent(part, res_name);
        }

        public void MakeFace(int[] face_types, float[] strs, int CurType)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.MakeFace(face_types, strs, CurType);
                });
                mOpList.Add(action);
                return;
            }

            // 否则正常调用
            mCompMgr.MakeFace(face_types, strs, CurType );
        }

        public void MakeFaceTex(int[] tex_types, int[] ids, Color[] clrs)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.MakeFaceTex(tex_types, ids, clrs);
                });
                mOpList.Add(action);
                return;
            }

            // 否则正常调用
            mCompMgr.MakeFaceTex(tex_types, ids, clrs);
        }

        public void AddComponentEffect(EPlayerElement type, string res_name, string bd_pt = "")
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.AddComponentEffect(type, res_name, bd_pt);
                });
                mOpList.Add(action);
                return;
            }

            // 否则正常调用
            mCompMgr.AddComponentEffect(type, res_name, bd_pt);
        }

        public void DelComponentEffect(EPlayerElement type, string res_name)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.DelComponentEffect(type, res_name);
                });
                mOpList.Add(action);
                return;
            }

            // 否则正常调用
            mCompMgr.DelComponentEffect(type, res_name);
        }


        public void ClearComponentEffect(EPlayerElement type)
        {
            Action action;
            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.ClearComponentEffect(type);
                });
                mOpList.Add(action);
                return;
            }

            // 否则正常调用
            mCompMgr.ClearComponentEffect(type);
        }

        /// <summary>
        /// Queued like the other operations. It does not affect promotion, which reads
        /// mEntity.ResultRenderVisible.
        /// </summary>
        public void OnSetRenderVisible(bool show)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.SetRenderVisible(show);
                });
                mOpList.Add(action);
                return;
            }

            // 否则正常调用
            mCompMgr.SetRenderVisible(show);
        }


        /// <summary>
        /// Returns null until promotion; it cannot be queued because the caller needs a result now.
        /// </summary>
        public IMUActorElement GetPlayerComponent(EPlayerElement type)
        {
            if (mCompMgr != null)
            {
                return mCompMgr.GetPlayerComponent(type);
            }
            return null;
        }

        public void SetComponentVisible(EPlayerElement ele_type, bool vis)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.SetComponentVisible(ele_type, vis);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.SetComponentVisible(ele_type, vis);
        }
        /// <summary>
        /// Likewise null before promotion.
        /// </summary>
        public Renderer[] GetRenderCanReplaceShader()
        {
            if (mCompMgr != null)
            {
                return mCompMgr.GetRenderCanReplaceShader();
            }
            return null;
        }

        public void RemovePlayerComponent(EPlayerElement type)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.RemovePlayerComponent(type);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.RemovePlayerComponent(type);
        }

        public void ChangeComponentColor(EPlayerElement type, UnityEngine.Color color, int index)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.ChangeComponentColor(type, color, index);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.ChangeComponentColor(type, color, index);
        }

        public void ChangeComponentColors(EPlayerElement type, Color[] clrs, int[] indices)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.ChangeComponentColors(type, clrs, indices);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.ChangeComponentColors(type, clrs, indices);
        }

        public void ChangeHairColor(Color[] clrs)
        {
            // Builds the indices 0..n-1; for example, 3 colors give {0,1,2}. The call then goes
            // through ChangeComponentColors, so it is queued the same way.
            int[] indices = new int[clrs.Length];
            for (int i = 0; i < indices.Length; ++i)
            {
                indices[i] = i;
            }
            ChangeComponentColors(EPlayerElement.HairElement, clrs, indices);
        }
        public void ChangeSelfHoldMeshColor(Color[] clrs)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.ChangeSelfHoldMeshColors(clrs);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.ChangeSelfHoldMeshColors(clrs);
        }

        public void ChangeComponentEnableChangeColor(EPlayerElement type, bool enable1, bool enable2)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.ChangeComponentEnableChangeColor(type, enable1, enable2);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.ChangeComponentEnableChangeColor(type, enable1, enable2);
        }

        /// <summary>
        /// The index reaches the manager unchanged, immediately or at replay.
        /// </summary>
        public void SetMaterialByIdx(int idx)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.SetMaterialByIdx(idx);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.SetMaterialByIdx(idx);
        }

        /// <summary>
        /// Queued before promotion; the level is applied as passed once the manager is active.
        /// </summary>
        public void SetShadowLevel(MUEngine.ShadowLevel level)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.SetShadowLevel(level);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.SetShadowLevel(level);
        }

        public void SetLayer(int layer)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.SetLayer(layer);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.SetLayer(layer);

        }

        public void SetEffectOrderInLayer(int order)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.SetEffectOrderInLayer(order);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.SetEffectOrderInLayer(order);
        }

        /// <summary>
        /// Queued before promotion like the other setters, so the requested LOD is applied once the
        /// manager becomes active.
        /// </summary>
        public void ForceLOD(int lod)
        {
            Action action;

            // 如果组件管理器未就绪
            if (mCompMgr == null)
            {
                action = (() =>
                {
                    mCompMgr.ForceLOD(lod);
                });
                mOpList.Add(action);
                return;
            }
            // 否则正常调用
            mCompMgr.ForceLOD(lod);
        }
        
    }
}
