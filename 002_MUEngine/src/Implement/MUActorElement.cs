/*
 * Manages one part of an actor as an entity. Once its resource loads, the part is parented under
 * ParentObj and given a sub-mesh chosen by the GOEActorMeshExportTag on its GameObject: multi
 * skinned, single skinned or static. Layer, sorting order, material index and shadow level set by
 * callers are kept in fields and applied only while the sub-mesh reports ready, then applied
 * together when loading finishes. Face values given before a sub-mesh exists are stored and
 * replayed later. Effects attached through this part are tracked by ID so they share its
 * visibility and layer and can be removed with it.
 */
using System;
using System.Collections.Generic;
using FaceMaker;
using MUEngine;
using UnityEngine;
using UnityEngine.Rendering;

namespace MUEngine.Implement
{
	//角色的某一部分 进行细化管理
	internal class MUActorElement : MUEngine.Entity, IMUActorElement
	{
		/// <summary>
		/// Indexes ComponentBindNames in AddComponentEffect; DefaultElement makes InitRenderInfo
		/// build no sub-mesh.
		/// </summary>
		EPlayerElement mPartType = EPlayerElement.DefaultElement; 
		GOEActorElementColorLogic mChangeColorLogic = new GOEActorElementColorLogic();
		private bool mRenderVisible = true;
		
		public EPlayerElement PartType
		{
			get { return this.mPartType;}
			set { this.mPartType = value; }
		}

        public const string LODNAME = "LOD_";
		private GameObject mParentObj;
		private IGOEActorComponentSubMesh mSubMesh;
		private MUActorEntity mParentEntity;
		/// <summary>
		/// -1 means unset: while a value is negative, updateSetLayer leaves renderer layers or
		/// sorting orders as they are.
		/// </summary>
		private int mLayer = -1;
		private int mOrderInLayer = -1;
		/// <summary>
		/// Reapplied through SwitchMaterial once the sub-mesh is ready, and reset to 0 on destroy.
		/// </summary>
		private int mUsingMaterialIdx = 0;
		private bool mbReady = false;
		private ShadowLevel mShadowLevel = ShadowLevel.High;
		private ActorMakeFaceData mMakeFaceData;
		/// <summary>
		/// Holds entity IDs, so each use looks the entity up on the parent actor again.
		/// </summary>
		private List<int> mAttachEffects; // 挂在某个component上的特效集合

		/// <summary>
		/// Bind points indexed by the part type's int value; only values 0 to 9 have an entry.
		/// </summary>
		public static string[] ComponentBindNames = new string[] {
			"self",
			"self",
			"self",
			"t_back",
			"t_wuqi",
			"t_back",
			"t_jianqiao",
			"self",
			"t_anqi",
			"t_hit",
		};

		public GameObject ParentObj {
			get {
				return mParentObj;
			}
			set{
				mParentObj  = value;
			}
		}

		/// <summary>
		/// 判断 skin mesh 是否已经加载完成, 调用 MUSkinMeshState.BReady 会在是后台线程创建 skin mesh 时进行多余操作, 所以添加该判断
		/// 单体模式下, 如 Load 传入true 则会强制 skin mesh 变为 destroyed 状态, 再调用 BReady 则是多余操作
		/// </summary>
		public bool BReady {
			get
			{
				return mbReady || mResStatus == ResStatus.ASYNC_DESTROYED;
			}
		}

		public MUActorEntity ParentEntity {
			get {
				return this.mParentEntity;
			}
		}

		public void Init(MUActorEntity parent_entity)
		{
			mEntityType = EntityType.ActorElementEnity;
			this.mParentEntity = parent_entity;
		}

		void IMUActorElement.Load()
		{
			base.Load();
		}

		public void SetEleRenderVisible(EntityVisibleFlag vis_flag, bool render_visible)
		{
			//数据
			this.SetRenderVisibleWithFlag((int)vis_flag, render_visible);

			// Only the PlrComp flag reaches attached effects, each of which gets flag 5 with the
			// same value.
			if (vis_flag == EntityVisibleFlag.PlrComp)
			{
				this.SetAttachEffectVisible(render_visible);
			}
		}

		protected override void OnUpdateRenderVisibleImpl(bool visible)
		{
			// Stored so that InitRenderInfo can push it to a sub-mesh that is created later.
			this.mRenderVisible = visible;
			if (this.mSubMesh != null)
			{
				this.mSubMesh.SetRenderVisible(visible);
			}
		}

		public bool IsComponentEffect(Entity attach)
		{
			if (this.mAttachEffects == null)
			{
				return false;
			}
			return this.mAttachEffects.IndexOf(attach.ID) >= 0;
		}

		private void SetAttachEffectVisible(bool render_visible)
		{
			WalkAttachEffects<bool>(OnApplyRenderVisible, render_visible);
		}

		private void OnApplyRenderVisible(Entity eff, bool vis)
		{
			eff.SetRenderVisibleWithFlag(5, vis);
		}

		private void WalkAttachEffects<T>(Action<Entity, T> callback, T param)
		{
			if (this.mAttachEffects == null || callback == null)
			{
				return;
			}

			//注意，mAttachEffects 里面保存的是ID， 如果要在里面操作entity， 需要获取Entity
			Entity attach;
			foreach (var item in this.mAttachEffects)
			{
				// An ID for which the parent returns no entity is skipped but stays in the list.
				attach = mParentEntity.GetAttchById(item);
				if(attach != null) {
					callback(attach, param);
				}
			}
		}
		
		protected override void OnLoadRes(string name)
		{
			//要先加到父节点上去，再初始化图元，顺序不能反
			base.OnLoadRes(name);
			if (this.GameObject == null || this.mParentObj == null)
			{
				return;
			}

			// false keeps the loaded object's local transform under the new parent.
			this.GameObject.transform.SetParent(mParentObj.transform, false);
			this.InitRenderInfo();
		}

		private void InitRenderInfo()
		{
			// A DefaultElement part gets no sub-mesh, so OnRenderInfoDone never runs and mbReady
			// stays false.
			if (mPartType == EPlayerElement.DefaultElement)
			{
				return;
			}
			if (this.GameObject == null || this.mParentObj == null)
			{
				return;
			}
			this.Visible = true;
			GOEActorMeshExportTag tag = this.GameObject.GetComponent<GOEActorMeshExportTag>();
			if (tag != null)
			{
				// Exact "MultiSubMesh" gathers export infos from all children, and exact
				// "SkinnedSubMesh" uses the one on this object. Any other tag, or no tag, gets a
				// static sub-mesh, and a tag containing "IgnoreParentRotation" also sets that flag
				// on it.
				if (tag.StringTag == "MultiSubMesh")
				{
					GOEActorMeshExportInfo[] export_list = this.GameObject.GetComponentsInChildren<GOEActorMeshExportInfo>();
					this.mSubMesh = new GOEActorComponentMultiSubMesh(this, export_list);
				}
				else
				{
					if (tag.StringTag == "SkinnedSubMesh")
					{
						GOEActorMeshExportInfo export_info = this.GameObject.GetComponent<GOEActorMeshExportInfo>();
						this.mSubMesh = new GOEActorComponentSkinnedSubMesh(this, export_info);
					}
					else
					{
						bool ignoreParentRotationFlag = false;
						if(tag.StringTag != null && tag.StringTag.Contains ("IgnoreParentRotation")) {
							ignoreParentRotationFlag = true;
						}

						GOEActorComponentStaticSubMesh component = new GOEActorComponentStaticSubMesh(this);
						this.mSubMesh = component;
						component.IgnoreParentRotation = ignoreParentRotationFlag;
					}
				}
			}
			else
			{
				this.mSubMesh = new GOEActorComponentStaticSubMesh(this);
			}

			if(this.mSubMesh != null) {
				// Visibility is pushed before loading so that renderers built later start in the
				// right state.
				this.mSubMesh.SetRenderVisible(this.mRenderVisible);
			}

			// Bound before OnLoadRes because a hero sub-mesh can finish synchronously, and
			// OnRenderInfoDone_Impl then updates colors through this logic.
			mChangeColorLogic.Init(mSubMesh, mPartType);

			this.mSubMesh.OnLoadRes(new Action(this.OnRenderInfoDone));
		}

		public Entity AddComponentEffect(string res_name, string bd_pt = "")
		{
			if (this.mAttachEffects == null)
			{
				this.mAttachEffects = new List<int>();
			}
			if (bd_pt == "")
			{
				// An empty bd_pt picks the bind point for this part type; for example, a part
				// whose value is 4 binds to "t_wuqi".
				bd_pt = MUActorElement.ComponentBindNames[(int)this.mPartType];
			}
			Entity entity = mParentEntity.AddEffect(res_name, bd_pt, -1);
			entity.Load();
			this.mAttachEffects.Add(entity.ID);
			return entity;
		}

		public void DelComponentEffect(string res_name)
		{
			if (this.mAttachEffects == null)
			{
				return;
			}
			// Matching is by substring of the entity name, so one call can remove several effects.
			// The i-- after RemoveAt makes the entry shifted into slot i be checked next.
			for (int i = 0; i < this.mAttachEffects.Count; i++)
			{
				int atchId = this.mAttachEffects[i];
				Entity atch = this.mParentEntity.GetAttchById(atchId);
				if (atch != null && atch.Name.Contains(res_name))
				{
					this.mParentEntity.RemoveAttach(atch, false);
					this.mAttachEffects.RemoveAt(i);
					i--;
				}
			}
		}
		
		public void ClearComponentEffect()
		{
			if (this.mAttachEffects == null)
			{
				return;
			}
			for (int i = 0; i < this.mAttachEffects.Count; i++)
			{
				int atchid = this.mAttachEffects[i];
				mParentEntity.RemoveAttachByID(atchid, false);  
			}

			this.mAttachEffects.Clear();
		}

		public void MakeFace(int[] face_types, float[] strs, int CurType)
		{
			FaceType[] array = new FaceType[face_types.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (FaceType)face_types[i];
			}
			// Without a sub-mesh the values are stored for OnRenderInfoDone_Impl, which replays
			// them with (FaceType)(-1) because CurType is not kept. A non-skinned sub-mesh ignores
			// them.
			if (this.mSubMesh == null)
			{
				if (this.mMakeFaceData == null)
				{
					this.mMakeFaceData = new ActorMakeFaceData();
				}
				ActorMakeFaceData actorMakeFaceData = this.mMakeFaceData;
				actorMakeFaceData.FaceTypes = array;
				actorMakeFaceData.Strs = strs;
			}
			else
			{
				GOEActorComponentSkinnedSubMesh component = this.mSubMesh as GOEActorComponentSkinnedSubMesh;
				if (component == null)
				{
					return;
				}
				component.ChangeFace(array, strs, (FaceType)CurType);
			}
		}
		
		public void MakeFaceTex(int[] tex_ids, int[] id_list, Color[] clrs)
		{
			// tex_ids and id_list are read pairwise, so id_list must be at least as long as
			// tex_ids.
			FaceTexDataKey[] array = new FaceTexDataKey[tex_ids.Length];
			for (int i = 0; i < tex_ids.Length; i++)
			{
				array[i] = default(FaceTexDataKey);
				array[i].type = tex_ids[i];
				array[i].id = id_list[i];
			}
			if (this.mSubMesh == null)
			{
				if (this.mMakeFaceData == null)
				{
					this.mMakeFaceData = new ActorMakeFaceData();
				}
				ActorMakeFaceData actorMakeFaceData = this.mMakeFaceData;
				actorMakeFaceData.MakeFaceTexIds = array;
				actorMakeFaceData.Clrs = clrs;
			}
			else
			{
				GOEActorComponentSkinnedSubMesh component = this.mSubMesh as GOEActorComponentSkinnedSubMesh;
				if (component == null)
				{
					return;
				}
				component.ChangeFaceTex(array, clrs);
			}
		}
		
		private void OnRenderInfoDone()
		{
			// Heroes finish synchronously; for other parts the current sub-mesh is captured so the
			// queued task can tell whether it is stale.
			if (this.mParentEntity.IsHero)
			{
				OnRenderInfoDone_Impl();
			}
			else
			{
				IGOEActorComponentSubMesh subMesh = this.mSubMesh;
				MUEngine.MURoot.TaskMgr.AddTask(delegate()
					{
					    // A destroyed or reloaded element has another sub-mesh by now.
					    if (this.mSubMesh != subMesh)
					    {
					        return;
					    }
					    OnRenderInfoDone_Impl();
					});
			}
		}

		private void OnRenderInfoDone_Impl()
		{
			// Stored state is applied, and mbReady set, even when ParentObj is already gone.
			this.UpdateRenderStateOnLoadDone();
			this.mbReady = true;
			//加载完毕以后 判断父 node 是否已经销毁
			if (this.mParentObj == null)
			{
				return;
			}
			Animator component = this.mParentObj.GetComponent<Animator>();
			if (component != null)
			{
				// AlwaysAnimate keeps the parent's Animator updating even while it is not visible.
				component.cullingMode = AnimatorCullingMode.AlwaysAnimate;
			}
			if (this.mMakeFaceData != null)
			{
				GOEActorComponentSkinnedSubMesh skinnedSubMesh = this.mSubMesh as GOEActorComponentSkinnedSubMesh;
				if (skinnedSubMesh == null)
				{
					return;
				}
				// Each stored part is replayed only if it was set, so face shape and face texture
				// data can arrive independently.
				if (this.mMakeFaceData.FaceTypes != null)
				{
					skinnedSubMesh.ChangeFace(this.mMakeFaceData.FaceTypes, this.mMakeFaceData.Strs, (FaceType)(-1));
				}
				if (this.mMakeFaceData.MakeFaceTexIds != null)
				{
					skinnedSubMesh.ChangeFaceTex(this.mMakeFaceData.MakeFaceTexIds, this.mMakeFaceData.Clrs);
				}
				// Cleared only after a replay; if the sub-mesh is not skinned, the return above
				// leaves the data in place.
				this.mMakeFaceData = null;
			}
		}

		//外界决定状态之后，加载完毕渲染要保持一样的状态
		private void UpdateRenderStateOnLoadDone()
		{
			this.updateMaterialIdx();
			this.updateShadowLevel();
			//SetLayerAndOrder
			this.updateSetLayer();
		}

		public void GetRenders(List<Renderer> renders, GOEActorElemLodLevel lod_level)
		{
			if (this.mSubMesh == null)
			{
				return;
			}
			this.mSubMesh.WalkRenderers<List<Renderer>>(lod_level, AddRender_Impl, renders);
		}
		
		private void AddRender_Impl(Renderer render, List<Renderer> dst)
		{
			// A null renderer from the walk is left out of dst.
			if (render == null)
			{
				return;
			}
			dst.Add(render);
		}

		public void ChangeColor(Color color, int index = 0)
		{
			mChangeColorLogic.SetColor(color, index);
		}
		
		public void ChangeColors(Color[] clrs, int[] indices)
		{
			mChangeColorLogic.ChangeColors(clrs, indices);
		}
		
		public void SetMaterialByIdx(int idx)
		{
			mUsingMaterialIdx = idx;
			updateMaterialIdx();
		}
		
		public void SetEnableChangeColor(bool enable1, bool enable2)
		{
			mChangeColorLogic.SetEnableChangeColor(enable1, enable2);
		}

		public void SetShadowLevel(ShadowLevel lvl)
		{
			if (this.mShadowLevel == lvl)
			{
				return;
			}
			this.mShadowLevel = lvl;
			this.updateShadowLevel();
		}
		
		private void updateMaterialIdx()
		{
			if (this.mSubMesh == null)
			{
				return;
			}
			// Until the sub-mesh is ready, only the index is stored, and
			// UpdateRenderStateOnLoadDone applies it later.
			if (!this.mSubMesh.IsResReady)
			{
				return;
			}
			this.mSubMesh.SwitchMaterial(this.mUsingMaterialIdx);
			//The SetColor must be executed after the SwitchMaterial, because it create new material instance
			this.mChangeColorLogic.UpdateColor();
		}
		
		private void updateShadowLevel()
		{
			if (this.mSubMesh == null)
			{
				return;
			}
			if (!this.mSubMesh.IsResReady)
			{
				return;
			}
			//逻辑上这些应该在美术制作的prefabe上就配好，不用运行时设置
			ShadowCastingMode cast_mode = ShadowCastingMode.On;
			// The High shadow level casts shadows and receives them if the parent entity does; any
			// other level turns both off.
			bool receive_shadow = this.mParentEntity.IsReceiveShadow;
			if (this.mShadowLevel != ShadowLevel.High)
			{
				cast_mode = ShadowCastingMode.Off;
				receive_shadow = false;
			}
			this.mSubMesh.SetShadowMode(cast_mode, receive_shadow);
		}
		
		public override void SetLayer(int layer)
		{
			this.mLayer = layer;
			this.updateSetLayer();
		}
		
		public void SetLayerAndOrder(int layer, int order)
		{
			// A negative argument leaves the stored value unchanged; for example,
			// SetLayerAndOrder(-1, 5) changes only the order.
			if (layer >= 0)
			{
				this.mLayer = layer;
			}
			if (order >= 0)
			{
				this.mOrderInLayer = order;
			}
			this.updateSetLayer();
		}
		
		private void updateSetLayer()
		{
			if (this.mSubMesh == null)
			{
				return;
			}
			if (!this.mSubMesh.IsResReady)
			{
				return;
			}
			if (this.mLayer >= 0)
			{
				// All walks both the high and LOD renderers, and visits a renderer shared by both
				// slots once.
				this.mSubMesh.WalkRenderers<int>(GOEActorElemLodLevel.All, new Action<Renderer, int>(this.SetSubMeshLayer), this.mLayer);
			}
			if (this.mOrderInLayer >= 0)
			{
				this.mSubMesh.WalkRenderers<int>(GOEActorElemLodLevel.All, new Action<Renderer, int>(this.SetSubMeshEffectOrderInLayer), this.mOrderInLayer);
			}
			if (this.mLayer >= 0)
			{
				// Attached effects follow the layer but not the sorting order.
				this.WalkAttachEffects<int>(new Action<Entity, int>(this.SetEffectAttachLayer), this.mLayer);
			}
		}
		
		private void SetEffectAttachLayer(Entity ent, int layer)
		{
			ent.ForceSetLayerForEffect(layer);
		}
		
		private void SetSubMeshLayer(Renderer render, int layer)
		{
			render.gameObject.layer = layer;
		}
		
		private void SetSubMeshEffectOrderInLayer(Renderer render, int order)
		{
			if (render != null)
			{
				render.sortingOrder = order;
			}
		}

		//用于destory物体
        protected override void DestoryObject()
        {
			// Read before mSubMesh is cleared below, since the type decides the detach step after
			// the color logic is released.
			bool keepSubMesh = this.mSubMesh is GOEActorComponentStaticSubMesh;
			if (this.mSubMesh != null)
			{
				//这才是真正的destory操作，清理保存的状态
				this.mSubMesh.OnDestroy();
				this.mSubMesh = null;
			}

			mChangeColorLogic.Release();
			// Only a part that had a static sub-mesh is detached and hidden here.
			if(keepSubMesh) {
				this.Parent = null;
				this.Visible = false;
			}
			// Stored render state is cleared so that a later load starts from the defaults, with
			// layer and order unset.
			this.mUsingMaterialIdx = 0;
			this.mbReady = false;
            this.ClearComponentEffect();
			this.mLayer = -1;
			this.mOrderInLayer = -1;
			base.DestoryObject();
        }
	}
}
