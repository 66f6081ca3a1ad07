/*
 * Groups several skinned sub-meshes behind the single sub-mesh interface that an actor element
 * uses. The constructor builds one GOEActorComponentSkinnedSubMesh per export info, and every
 * other call fans out to each of them in array order. Loading joins the sub-meshes' completion
 * callbacks through a GroupFuncCallback whose action is OnResReady. OnResReady marks the group
 * ready and calls the caller's callback. OnDestroy tears down each sub-mesh and drops the array,
 * after which the walk, visibility and shadow calls do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace MUEngine.Implement
{
	internal class GOEActorComponentMultiSubMesh : IGOEActorComponentSubMesh
	{
		//多皮肤 Hierachy Info
		private IGOEActorComponentSubMesh[] mSubMeshList;
		/// <summary>
		/// Built fresh by each OnLoadRes around OnResReady; each sub-mesh receives one of its
		/// functions as a completion callback.
		/// </summary>
		private GroupFuncCallback mGroupCallback;
		private Action mCallback;
		private bool mIsResReady;
		private MUActorElement mParentComponent;

		public bool IsResReady {
			get {
				return mIsResReady;
			}
		}

		public MUActorElement ParentElement {
			get {
				return mParentComponent;
			}
		}

		/// <summary>
		/// An empty export_list gives an empty array, so in OnLoadRes the only function handed out
		/// is the extra one that the method calls itself.
		/// </summary>
		public GOEActorComponentMultiSubMesh(MUActorElement parent_component, GOEActorMeshExportInfo[] export_list)
		{
			this.mParentComponent = parent_component;
			List<IGOEActorComponentSubMesh> list = new List<IGOEActorComponentSubMesh>();
			foreach (GOEActorMeshExportInfo export_info in export_list)
			{
				GOEActorComponentSkinnedSubMesh item = new GOEActorComponentSkinnedSubMesh(parent_component, export_info);
				list.Add(item);
			}
			this.mSubMeshList = list.ToArray();
		}
		
		public void OnLoadRes(Action callback)
		{
			this.mCallback = callback;
			this.mGroupCallback = new GroupFuncCallback(new Action(this.OnResReady));
			// This extra function is registered before any sub-mesh starts and is called only
			// after the loop. That keeps one function outstanding while sub-meshes are started,
			// even though a hero's skinned sub-mesh calls its callback synchronously inside
			// OnLoadRes.
			Action func = this.mGroupCallback.AddFunc();
			IGOEActorComponentSubMesh[] array = this.mSubMeshList;
			for (int i = 0; i < array.Length; i++)
			{
				IGOEActorComponentSubMesh mSubMesh = array[i];
				Action func2 = this.mGroupCallback.AddFunc();
				mSubMesh.OnLoadRes(func2);
			}
			func();
		}
		
		/// <summary>
		/// mCallback may be null, in which case only the ready flag changes.
		/// </summary>
		private void OnResReady()
		{
			this.mIsResReady = true;
			if (this.mCallback != null)
			{
				this.mCallback();
			}
		}
		
		public void OnDestroy()
		{
			if (this.mSubMeshList != null)
			{
				IGOEActorComponentSubMesh[] array = this.mSubMeshList;
				for (int i = 0; i < array.Length; i++)
				{
					IGOEActorComponentSubMesh mSubMesh = array[i];
					mSubMesh.OnDestroy();
				}
				// With the array nulled, a repeated OnDestroy and later walks, visibility and
				// shadow calls return without doing anything.
				this.mSubMeshList = null;
			}
			this.mIsResReady = false;
		}
		
		/// <summary>
		/// Each sub-mesh decides by lod_lvl which of its renderers reach callback; this method only
		/// forwards val unchanged.
		/// </summary>
		public void WalkRenderers<T>(GOEActorElemLodLevel lod_lvl, Action<Renderer, T> callback, T val)
		{
			if (this.mSubMeshList != null)
			{
				IGOEActorComponentSubMesh[] array = this.mSubMeshList;
				for (int i = 0; i < array.Length; i++)
				{
					IGOEActorComponentSubMesh mSubMesh = array[i];
					mSubMesh.WalkRenderers<T>(lod_lvl, callback, val);
				}
			}
		}

		public void WalkMaterialData<T>(GOEActorElemLodLevel lod_lvl, Action<ActorMeshMaterialData, T> callback, T val)
		{
			// A null callback returns before reaching any sub-mesh, although each skinned sub-mesh
			// checks it again.
			if (callback == null)
			{
				return;
			}
			if (this.mSubMeshList != null)
			{
				IGOEActorComponentSubMesh[] array = this.mSubMeshList;
				for (int i = 0; i < array.Length; i++)
				{
					IGOEActorComponentSubMesh mSubMesh = array[i];
					mSubMesh.WalkMaterialData<T>(lod_lvl, callback, val);
				}
			}
		}

		public void SwitchMaterial(int idx)
		{
			IGOEActorComponentSubMesh[] array = this.mSubMeshList;
			for (int i = 0; i < array.Length; i++)
			{
				IGOEActorComponentSubMesh mSubMesh = array[i];
				mSubMesh.SwitchMaterial(idx);
			}
		}

		public void SetRenderVisible(bool vis)
		{
			if (this.mSubMeshList == null)
			{
				return;
			}
			IGOEActorComponentSubMesh[] array = this.mSubMeshList;
			for (int i = 0; i < array.Length; i++)
			{
				IGOEActorComponentSubMesh mSubMesh = array[i];
				mSubMesh.SetRenderVisible(vis);
			}
		}
		
		public void SetShadowMode(ShadowCastingMode cast_mode, bool receive_shadow)
		{
			if (this.mSubMeshList == null)
			{
				return;
			}
			IGOEActorComponentSubMesh[] array = this.mSubMeshList;
			for (int i = 0; i < array.Length; i++)
			{
				IGOEActorComponentSubMesh mSubMesh = array[i];
				mSubMesh.SetShadowMode(cast_mode, receive_shadow);
			}
		}
	}
}
