/*
 * Binds a loaded prefab's renderers and material-data children to an actor element. It picks one
 * main renderer and one renderer whose name starts with "LOD_", turns their shadows off, parents
 * the element to the entity's bind point, and registers any controlled animator with the entity's
 * animation player. OnLoadRes runs this setup at once for hero entities and through a queued task
 * for all others, and a shared task-id counter lets later loads or OnDestroy cancel a task still
 * waiting. After setup, the walk methods hand renderers or material data to callers by LOD level.
 * OnDestroy undoes the animator registration and resets the material data.
 */
using System;
using UnityEngine;
using MUEngine;
using EngineScript;
using GarlaTor.Implement;

namespace MUEngine.Implement
{
    /// <summary>
    /// 带材质信息的子网格
    /// </summary>
    class GOEActorComponentStaticSubMesh :IGOEActorComponentSubMesh
    {
        /// <summary>
        /// Main renderer: the first child renderer whose name does not start with "LOD_".
        /// InitAttachRender sets it once and OnDestroy clears it.
        /// </summary>
        private Renderer mTargetRender;
        /// <summary>
        /// First "LOD_" renderer; when there is none, InitAttachRender sets it to mTargetRender, so
        /// both fields can hold the same object.
        /// </summary>
        private Renderer mTargetLodRender;
        /// <summary>
        /// NextTaskID bumps this counter. A queued load runs only if the id it captured still
        /// equals the counter, so any later bump cancels it.
        /// </summary>
        private int mLoadTaskIDSeed;
        private MUActorElement mParentComponent;
        private ActorMeshMaterialData mHighMaterialData;
        private ActorMeshMaterialData mLodMaterialData;
        /// <summary>
        /// Cached result of GetComponentsInChildren&lt;Renderer&gt;. OnLoadRes nulls it so each
        /// load rescans the hierarchy.
        /// </summary>
        private Renderer[] mRenders;
        private bool mResReady;
        /// <summary>
        /// LODGroup that WalkRenderers disables for hero entities; OnDestroy enables it again.
        /// </summary>
        private LODGroup mLodGroup;
        /// <summary>
        /// Stored here and pushed to the parent element only when InitAttachRender runs.
        /// </summary>
        private bool mIgnoreParentRot;

        public bool IsResReady
        {
            get { return mResReady; }
        }

        public MUActorElement ParentElement
        {
            get { return mParentComponent; }
        }

        public bool IgnoreParentRotation
        {
            get { return mIgnoreParentRot; }
            set { mIgnoreParentRot = value; }
        }

        public GOEActorComponentStaticSubMesh(MUActorElement parent_component)
        {
            mParentComponent = parent_component;
        }

        public void OnLoadRes(Action callback)
        {
            // Dropping the cache makes GetRenders pick up the renderers the newly loaded hierarchy
            // has.
            mRenders = null;

            CreateRenderInfo(callback);
        }

        /// <summary>
        /// Bumping the task id at the end makes a load task that CreateRenderInfo queued earlier
        /// return without touching this element.
        /// </summary>
        public void OnDestroy()
        {
            Animator comp_ani = mParentComponent.GameObject.GetComponent<Animator>();
            if (comp_ani != null)
            {
                MUActorEntity entity = mParentComponent.ParentEntity;
                GOEActorAnimPlayerDelegate anim_play = entity.AnimPlayer;
                anim_play.RemoveComponentAniPlayer(mParentComponent.GameObject);
            }
            mRenders = null;
            mTargetRender = null;
            mTargetLodRender = null;
            ActorMeshMaterialData[] mtls = mParentComponent.GameObject.GetComponentsInChildren<ActorMeshMaterialData>();
            foreach (ActorMeshMaterialData mtl in mtls)
            {
                mtl.Reset();
            }
            mResReady = false;

            if (mLodGroup != null)
            {
                mLodGroup.enabled = true;
            }
            mLodGroup = null;

            NextTaskID();
        }

        private void CreateRenderInfo(Action callback)
        {
            // Hero entities are set up synchronously and get their callback before this method
            // returns; other entities wait for the task manager.
            bool is_hero = mParentComponent.ParentEntity.IsHero;
            if (is_hero)
            {
                InitAttachRender();
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            // Example: with the seed at 3, this task captures 4. If OnDestroy runs first, the seed
            // becomes 5 and the task returns without calling the callback.
            int task_id = NextTaskID();
            MURoot.TaskMgr.AddTask(() =>
            {
                if (task_id != mLoadTaskIDSeed)
                {
                    // Cancel
                    return;
                }
                InitAttachRender();
                if (callback != null)
                {
                    callback();
                }
            });
        }

        private void InitAttachRender()
        {
            // The guard checks only mTargetRender, so a hierarchy without a non-"LOD_" renderer
            // repeats the setup on every call.
            if (mTargetRender != null)
            {
                return;
            }

            // Material data is looked up before the renderers so it can be bound to the chosen
            // targets below.
            InitMaterialData();

            Renderer[] renders = GetRenders();
            // Only the first match of each kind becomes a target. Later matches stay in mRenders,
            // and WalkRenderers visits them as extra renderers.
            foreach (Renderer render in renders)
            {
                if (render.name.StartsWith("LOD_"))
                {
                    if (mTargetLodRender == null)
                    {
                        mTargetLodRender = render;
                    }
                }
                else
                {
                    if (mTargetRender == null)
                    {
                        mTargetRender = render;
                    }
                }
            }

            if (mHighMaterialData != null)
            {
                mHighMaterialData.SetTargetRender(mTargetRender);
            }
            if (mLodMaterialData != null && mTargetLodRender != null)
            {
                mLodMaterialData.SetTargetRender(mTargetLodRender);
            }
            if (mTargetRender != null)
            {
                mTargetRender.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                mTargetRender.receiveShadows = false;
            }
            if (mTargetLodRender != null)
            {
                mTargetLodRender.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                mTargetLodRender.receiveShadows = false;
            }

            // This fallback comes after the shadow setup, so a shared renderer is configured only
            // once; Low-level walks then use the main renderer.
            if (mTargetLodRender == null)
            {
                mTargetLodRender = mTargetRender;
            }

            MUActorEntity entity = mParentComponent.ParentEntity;
            // The element's part type indexes ComponentBindNames to choose the entity bind point
            // that the element is parented to.
            Transform parent_bind_trans = entity.GetBindPoint(MUActorElement.ComponentBindNames[(int)mParentComponent.PartType]);
            mParentComponent.Parent = parent_bind_trans;
            mParentComponent.IgnoreParentRotation = mIgnoreParentRot;

            Animator component_ani = mParentComponent.GameObject.GetComponent<Animator>();
            if (component_ani != null)
            {
                MUActorEntity actor_entity = mParentComponent.ParentEntity;
                GOEActorAnimPlayerDelegate anim_play = actor_entity.AnimPlayer;
                // An animator without a controller is neither enabled nor registered.
                if (component_ani.runtimeAnimatorController != null)
                {
                    component_ani.enabled = true;
                    anim_play.AddComponentAniPlayer(mParentComponent.GameObject);
                }
            }

            mResReady = true;
        }

        private void InitMaterialData()
        {
            ActorMeshMaterialData[] mtls = mParentComponent.GameObject.GetComponentsInChildren<ActorMeshMaterialData>();
            foreach (ActorMeshMaterialData mtl in mtls)
            {
                // Matched by mName. If several children share a name, the last one found wins.
                if (mtl.mName == "high")
                {
                    mHighMaterialData = mtl;
                }
                else if (mtl.mName == "lod")
                {
                    mLodMaterialData = mtl;
                }
            }
        }

        private Renderer[] GetRenders()
        {
            if (mRenders == null)
            {
                Renderer[] renders = mParentComponent.GameObject.GetComponentsInChildren<Renderer>();
                mRenders = renders;
            }
            return mRenders;
        }

        /// <summary>
        /// High passes the main renderer first, Low passes the LOD renderer first, and then both
        /// pass every cached renderer that is neither target. VeryLow passes nothing, and All
        /// passes every cached renderer. For High and Low, an element that carries a LODGroup gets
        /// no callbacks.
        /// </summary>
        public void WalkRenderers<T>(GOEActorElemLodLevel lod_level, Action<Renderer, T> callback, T val)
        {
            if (callback == null)
            {
                return;
            }

            LODGroup lod = mParentComponent.GameObject.GetComponent<LODGroup>();
            // For heroes, every walk with a non-null callback disables the LODGroup as a side
            // effect, even at VeryLow, and remembers it for OnDestroy.
            if (mParentComponent.ParentEntity.IsHero)
            {
                mLodGroup = lod;
                if (mLodGroup != null)
                {
                    mLodGroup.enabled = false;
                }
            }

            Renderer[] renders = GetRenders();

            if (lod_level == GOEActorElemLodLevel.High)
            {
                if (lod != null)
                {
                    return;
                }
                if (mTargetRender != null)
                {
                    callback(mTargetRender, val);
                }
                foreach (Renderer render in renders)
                {
                    // After the fallback, both targets may be the same renderer; this filter keeps
                    // it from being passed twice.
                    if (render != mTargetRender && render != mTargetLodRender)
                    {
                        callback(render, val);
                    }
                }
            }
            else if (lod_level == GOEActorElemLodLevel.Low)
            {
                if (lod != null)
                {
                    return;
                }
                if (mTargetLodRender != null)
                {
                    callback(mTargetLodRender, val);
                }
                foreach (Renderer render in renders)
                {
                    if (render != mTargetRender && render != mTargetLodRender)
                    {
                        callback(render, val);
                    }
                }
            }
            else if (lod_level == GOEActorElemLodLevel.VeryLow)
            {
            }
            else if (lod_level == GOEActorElemLodLevel.All)
            {
                for (int i = 0; i < renders.Length; i = i + 1)
                {
                    Renderer render = renders[i];
                    callback(render, val);
                }
            }
        }

        /// <summary>
        /// High passes the high data, Low passes the lod data, and VeryLow passes nothing. All
        /// passes both, and passes a shared object only once.
        /// </summary>
        public void WalkMaterialData<T>(GOEActorElemLodLevel lod_lvl, Action<ActorMeshMaterialData, T> callback, T val)
        {
            if (callback == null)
            {
                return;
            }
            if (lod_lvl == GOEActorElemLodLevel.High)
            {
                if (mHighMaterialData != null)
                {
                    callback(mHighMaterialData, val);
                }
            }
            else if (lod_lvl == GOEActorElemLodLevel.Low)
            {
                if (mLodMaterialData != null)
                {
                    callback(mLodMaterialData, val);
                }
            }
            else if (lod_lvl == GOEActorElemLodLevel.VeryLow)
            {
            }
            else if (lod_lvl == GOEActorElemLodLevel.All)
            {
                if (mHighMaterialData != null)
                {
                    callback(mHighMaterialData, val);
                }
                if (mLodMaterialData != null && mHighMaterialData != mLodMaterialData)
                {
                    callback(mLodMaterialData, val);
                }
            }
        }

        private int NextTaskID()
        {
            return ++mLoadTaskIDSeed;
        }

        /// <summary>
        /// The same index goes to both material data sets; a missing set is skipped.
        /// </summary>
        public void SwitchMaterial(int idx)
        {
            if (mHighMaterialData != null)
            {
                mHighMaterialData.ApplyToRender(idx);
            }
            if (mLodMaterialData != null)
            {
                mLodMaterialData.ApplyToRender(idx);
            }
        }

        public void SetRenderVisible(bool vis)
        {
            if (mParentComponent.GameObject.activeSelf != vis)
            {
                mParentComponent.GameObject.SetActive(vis);
            }
        }

        /// <summary>
        /// Overrides, for every cached renderer, the shadows-off settings that InitAttachRender
        /// applied to the targets.
        /// </summary>
        public void SetShadowMode(UnityEngine.Rendering.ShadowCastingMode cast_mode, bool receive_shadow)
        {
            Renderer[] renders = GetRenders();
            foreach (Renderer render in renders)
            {
                render.shadowCastingMode = cast_mode;
                render.receiveShadows = receive_shadow;
            }
        }
    }
}
