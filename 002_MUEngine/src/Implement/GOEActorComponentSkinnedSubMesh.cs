/*
 * Builds the renderers for one exported skinned mesh under the export info's GameObject. It always
 * creates a "highmesh" child, and a "lodmesh" child when the export has a LOD; both are skinned to
 * bones looked up by name on the parent entity. OnLoadRes builds them at once for a hero, and
 * otherwise through a task queued on the engine task manager that checks a task ID, so a destroyed
 * or reloaded sub-mesh ignores a stale task. After building, the "high" and "lod" material-data
 * components are bound to the renderers, face-making logic is bound to the high renderer, and the
 * ready flag is set. OnDestroy destroys the built children, resets material data and invalidates
 * pending tasks.
 */
using System;
using System.Collections.Generic;
using FaceMaker;
using UnityEngine;
using UnityEngine.Rendering;

namespace MUEngine.Implement
{
	internal class GOEActorComponentSkinnedSubMesh : IGOEActorComponentSubMesh
	{
		//Resource
		private GOEActorMakeFaceLogic mMakeFaceLogic;
		private SkinnedMeshRenderer mHighRender;
		private SkinnedMeshRenderer mLodRender;
		private GOEActorMeshExportInfo mMeshExportInfo;
		/// <summary>
		/// Advanced by every non-hero load and by OnDestroy; a queued load task runs only if the
		/// seed still equals the ID it captured.
		/// </summary>
		private int mLoadTaskIDSeed = 0;
		private MUActorElement mParentComponent;
		private GameObject mParentGo;
		private ActorMeshMaterialData mHighMaterialData;
		private ActorMeshMaterialData mLodMaterialData;
		private bool mResReady;
		/// <summary>
		/// The wanted visibility, kept even before any renderer exists so that InitBodyRender can
		/// apply it.
		/// </summary>
		private bool mRenderVisible = true;

		public bool IsResReady {
			get {
				return mResReady;
			}
		}

		public MUActorElement ParentElement {
			get {
				return mParentComponent;
			}
		}
		
		public GOEActorComponentSkinnedSubMesh(MUActorElement parent_component, GOEActorMeshExportInfo export_info)
		{
			mParentComponent = parent_component;
			mParentGo = export_info.gameObject;
			mMeshExportInfo = export_info;
		}
		
		public void OnLoadRes(Action callback)
		{
			CreateRenderInfo(callback);
		}
		
		public void OnDestroy()
		{
			if (this.mMakeFaceLogic != null)
			{
				this.mMakeFaceLogic.Release();
				this.mMakeFaceLogic = null;
			}
			// Advancing the seed makes any load task still in the queue return without building
			// renderers or calling its callback.
			this.NextTaskID();
			
			if (this.mMeshExportInfo != null)
			{
				if (this.mParentGo != null)
				{
					// Every child of the export GameObject is destroyed, which covers the highmesh
					// and lodmesh objects. Object.Destroy is deferred to the end of the frame, so
					// childCount and GetChild stay valid through the loop.
					int childCount = this.mParentGo.transform.childCount;
					for (int i = 0; i < childCount; i++)
					{
						Transform child = this.mParentGo.transform.GetChild(i);
						UnityEngine.Object.Destroy(child.gameObject);
					}
				}
				this.mMeshExportInfo = null;
			}
			// Reset is called on every material-data component under the parent, not only on the
			// two cached ones.
			ActorMeshMaterialData[] componentsInChildren = this.mParentGo.GetComponentsInChildren<ActorMeshMaterialData>();
			ActorMeshMaterialData[] array = componentsInChildren;
			for (int j = 0; j < array.Length; j++)
			{
				ActorMeshMaterialData actorMeshMaterialData = array[j];
				actorMeshMaterialData.Reset();
			}
			this.mHighMaterialData = null;
			this.mLodMaterialData = null;
			this.mResReady = false;
		}
		
		public void WalkRenderers<T>(GOEActorElemLodLevel lod_lvl, Action<Renderer, T> callback, T val)
		{
			if (callback == null)
			{
				return;
			}
			// High visits only the high renderer, and Low or VeryLow only the LOD renderer, so an
			// export without a LOD visits nothing at those levels. Any other level visits both,
			// skipping the LOD renderer when it is the same object, as with a hero face.
			if (lod_lvl == GOEActorElemLodLevel.High)
			{
				if (this.mHighRender != null)
				{
					callback(this.mHighRender, val);
				}
			}
			else
			{
				if (lod_lvl == GOEActorElemLodLevel.Low || lod_lvl == GOEActorElemLodLevel.VeryLow)
				{
					if (this.mLodRender != null)
					{
						callback(this.mLodRender, val);
					}
				}
				else
				{
					if (this.mHighRender != null)
					{
						callback(this.mHighRender, val);
					}
					if (this.mLodRender != this.mHighRender && this.mLodRender != null)
					{
						callback(this.mLodRender, val);
					}
				}
			}
		}
		
		public void WalkMaterialData<T>(GOEActorElemLodLevel lod_lvl, Action<ActorMeshMaterialData, T> callback, T val)
		{
			if (callback == null)
			{
				return;
			}
			if (lod_lvl == GOEActorElemLodLevel.High)
			{
				if (this.mHighMaterialData != null)
				{
					callback(this.mHighMaterialData, val);
				}
			}
			else
			{
				if (lod_lvl == GOEActorElemLodLevel.Low || lod_lvl == GOEActorElemLodLevel.VeryLow)
				{
					if (this.mLodMaterialData != null)
					{
						callback(this.mLodMaterialData, val);
					}
				}
				else
				{
					// Unlike WalkRenderers, only All visits both here; any other level not handled
					// above visits nothing.
					if (lod_lvl == GOEActorElemLodLevel.All)
					{
						if (this.mHighMaterialData != null)
						{
							callback(this.mHighMaterialData, val);
						}
						if (this.mLodMaterialData != this.mHighMaterialData && this.mLodMaterialData != null)
						{
							callback(this.mLodMaterialData, val);
						}
					}
				}
			}
		}

		private void CreateRenderInfo(Action callback)
		{
			// Without a parent entity, the part is treated as non-hero and goes through the task
			// queue.
			bool is_hero = false;
			if (this.mParentComponent.ParentEntity != null)
			{
				is_hero = this.mParentComponent.ParentEntity.IsHero;
			}
			if (is_hero)
			{
				this.InitBodyRender();
				if (callback != null)
				{
					callback();
				}
			}
			else
			{
				//将 skinned_mesh_component 加载后创建模型 放到任务队列中执行
				int task_id = this.NextTaskID();
				MUEngine.MURoot.TaskMgr.AddTask(delegate
					{
					    if (task_id != this.mLoadTaskIDSeed)
					    {
					        return;
					    }
					    this.InitBodyRender();
					    if (callback != null)
					    {
					        callback();
					    }
					});
			}
		}

		private void InitBodyRender()
		{
			// A live high renderer means the renderers were already built, so the method returns
			// without binding anything again.
			if (this.mHighRender != null)
			{
				return;
			}
			// Material data must be found first so that it can be bound to the renderers created
			// below.
			InitMaterialData();
			GameObject highMeshGo = new GameObject();
			highMeshGo.name = "highmesh";
			highMeshGo.transform.SetParent(mParentGo.transform, false);
			SkinnedMeshRenderer highMesh = highMeshGo.AddComponent<SkinnedMeshRenderer>();
			highMesh.shadowCastingMode = ShadowCastingMode.Off;
			highMesh.receiveShadows = false;
			BuildSkinnedMeshRender(this.mMeshExportInfo, highMesh, false);
			this.mHighRender = highMesh;
			//如果是自己主角 脸部特殊处理
			if (mParentComponent.ParentEntity.IsHero && mParentComponent.PartType == EPlayerElement.FaceElement)
			{
				// The hero's face uses one renderer in both slots, so LOD walks, visibility and
				// shadow settings all act on that single renderer.
				mLodRender = this.mHighRender;
			}
			else
			{
				if (this.mMeshExportInfo.HasLOD)
				{
					GameObject lowMeshGo = new GameObject();
					lowMeshGo.name = "lodmesh";
					// Unlike the high mesh, the LOD object keeps its world position when it is
					// reparented.
					lowMeshGo.transform.SetParent(mParentGo.transform, true);
					SkinnedMeshRenderer lodMesh = lowMeshGo.AddComponent<SkinnedMeshRenderer>();
					BuildSkinnedMeshRender(this.mMeshExportInfo, lodMesh, true);
					this.mLodRender = lodMesh;
					lodMesh.shadowCastingMode = ShadowCastingMode.Off;
					lodMesh.receiveShadows = false;
				}
			}
			if (this.mHighMaterialData != null)
			{
				mHighMaterialData.SetTargetRender(this.mHighRender);
			}
			// Skipped when both slots hold the same renderer, so the LOD data is never bound to
			// the high renderer.
			if (this.mLodMaterialData != null && this.mHighRender != this.mLodRender)
			{
				mLodMaterialData.SetTargetRender(this.mLodRender);
			}
			// Applies any visibility that was set before the renderers existed.
			this.OnUpdateRenderVisible();
			this.mMakeFaceLogic = new GOEActorMakeFaceLogic();
			this.mMakeFaceLogic.Init(this.mHighRender);
			this.mResReady = true;
		}

		private void InitMaterialData()
		{
			ActorMeshMaterialData[] array = mParentGo.GetComponents<ActorMeshMaterialData>();
			for (int i = 0; i < array.Length; i++)
			{
				ActorMeshMaterialData actorMeshMaterialData = array[i];
				// Names must match exactly; a component named neither "high" nor "lod" is ignored,
				// and among duplicates the last one found wins.
				if (actorMeshMaterialData.mName == "high")
				{
					this.mHighMaterialData = actorMeshMaterialData;
				}
				else
				{
					if (actorMeshMaterialData.mName == "lod")
					{
						this.mLodMaterialData = actorMeshMaterialData;
					}
				}
			}
		}

		private void BuildSkinnedMeshRender(GOEActorMeshExportInfo export_info, SkinnedMeshRenderer render, bool is_lod)
		{
			if (is_lod)
			{
				render.sharedMesh = export_info.LodSharedMesh;
				render.sharedMaterials = export_info.LodMaterials;
				render.rootBone = this.mParentComponent.ParentEntity.FindBone(export_info.LodRootBoneName);
				FillBones(render, export_info.LodBoneNames);
			}
			else
			{
				render.sharedMesh = export_info.HighSharedMesh;
				render.sharedMaterials = export_info.HighMeshMaterials;
				render.rootBone = this.mParentComponent.ParentEntity.FindBone(export_info.HighRootBoneName);
				FillBones(render, export_info.HighBoneNames);
			}
		}
		
		/// <summary>
		/// A bone that cannot be found is logged but still added as null, so each entry of
		/// render.bones keeps the same index as its name in bone_names.
		/// </summary>
		private void FillBones(SkinnedMeshRenderer render, string[] bone_names)
		{
			List<Transform> list = new List<Transform>();
			for (int i = 0; i < bone_names.Length; i++)
			{
				string boneName = bone_names[i];
				Transform transform = this.mParentComponent.ParentEntity.FindBone(boneName);
				if (transform == null)
				{
					UnityEngine.Debug.LogError("bone not match! bone name:" + boneName + " Mesh.name:" + this.mParentComponent.GameObject.name + " Actor.name:" + this.mParentComponent.ParentEntity.GameObject.name);
				}
				list.Add(transform);
			}
			render.bones = list.ToArray();
		}
		
		private int NextTaskID()
		{
			// Pre-increment returns the new value, so the first ID handed out is 1.
			return ++this.mLoadTaskIDSeed;
		}
		
		public void SwitchMaterial(int idx)
		{
			if (this.mHighMaterialData != null)
			{
				this.mHighMaterialData.ApplyToRender(idx);
			}
			if (this.mLodMaterialData != null)
			{
				this.mLodMaterialData.ApplyToRender(idx);
			}
		}

		public void ChangeFace(FaceType[] face_types, float[] strs, FaceType CurType)
		{
			// Passes the export's template name with the requested values to the face logic
			// created in InitBodyRender.
			this.mMakeFaceLogic.MakeFace(this.mMeshExportInfo.MakeFaceTemplateName, face_types, strs, CurType);
		}

		public void ChangeFaceTex(FaceTexDataKey[] keys, Color[] clrs)
		{
			this.mMakeFaceLogic.MakeFaceTex(this.mMeshExportInfo.MakeFaceTexTemplateName, keys, clrs);
		}

		public void SetRenderVisible(bool vis)
		{
			this.mRenderVisible = vis;
			this.OnUpdateRenderVisible();
		}
		
		private void OnUpdateRenderVisible()
		{
			// enabled is written only when it differs from the wanted state; a missing renderer is
			// skipped.
			if (this.mHighRender != null && this.mHighRender.enabled != this.mRenderVisible)
			{
				this.mHighRender.enabled = this.mRenderVisible;
			}
			if (this.mLodRender != null && this.mLodRender.enabled != this.mRenderVisible)
			{
				this.mLodRender.enabled = this.mRenderVisible;
			}
		}
		
		public void SetShadowMode(ShadowCastingMode cast_mode, bool receive_shadow)
		{
			this.mHighRender.shadowCastingMode = cast_mode;
			this.mHighRender.receiveShadows = receive_shadow;
			if (this.mLodRender != null)
			{
				// The LOD renderer is optional, so it is checked before use; for a hero face it is
				// the high renderer again.
				this.mLodRender.shadowCastingMode = cast_mode;
				this.mLodRender.receiveShadows = receive_shadow;
			}
		}
	}
}
