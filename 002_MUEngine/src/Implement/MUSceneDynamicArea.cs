/*
 * Streams scene areas in and out around a tracked transform. On enter, one AreaInstance is built
 * per entry of the scene's AreaLayoutMgr. Each frame every instance compares the hero's distance
 * to its area center: inside the inner radius it loads the area's prefabs through MURoot.ResMgr,
 * and beyond the outer radius it destroys them and releases the assets. A static CurID shared by
 * all instances lets only one area be loaded or loading at a time. Loaded areas are statically
 * batched and swap places with their low-detail objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MUEngine.Implement
{
	internal class MUSceneDynamicArea : MUSceneComponent
	{
		MUBaseScene mScene = null;
		Transform mTargetTransform = null;
		private string curSceneName = "";
		AreaLayoutMgr mAreaMgr = null;
		AreaInstance[] mAreaInstance = null;

		public void SetHero(Transform hero)
		{
			// Update does nothing until this is set, so areas stay unloaded while there is no
			// hero.
			mTargetTransform = hero;
		}

		internal override void OnEnter()
		{
			base.OnEnter();
			// Only a MUBaseScene owner enables the component; otherwise mScene stays null, and
			// Update and both area helpers return early.
			mScene = this.Owner as MUBaseScene;
			if(mScene == null)
				return;
			curSceneName = SceneManager.GetActiveScene().name;
			mAreaMgr = Object.FindObjectOfType<AreaLayoutMgr>();
			if(mAreaMgr == null)
				return;
			mAreaInstance = new AreaInstance[mAreaMgr.AreaInfo.Length];
			// Resets the shared claim so that no area from a previous scene blocks the new ones.
			AreaInstance.CurID = -1;
			for(int i = 0; i < mAreaMgr.AreaInfo.Length; ++i)
			{
				AreaInstance ai = new AreaInstance();
				ai.mID = i;
				ai.Center = mAreaMgr.AreaInfo[i].CenterRoot.GetComponent<AreaCenter>();
				ai.mLayoutInfo = mAreaMgr.AreaInfo[i].RealRoot.GetComponent<TerrainLayoutInfo>();
				ai.RootObj = mAreaMgr.AreaInfo[i].RealRoot;
				// PrefabNum is the count of distinct prefab names in the record, which is the
				// number of load callbacks LoadCell waits for.
				ai.PrefabNum = ai.mLayoutInfo.record.Count;
				ai.Info = mAreaMgr.AreaInfo[i];

				mAreaInstance[i] = ai;
			}
			
		}
		public override void Update()
		{
			base.Update();
			if(mScene == null || mAreaMgr == null)
				return;
			if(mTargetTransform != null)
			{
				//判断那块的区域内了，激活那块
				for(int i = 0; i < mAreaInstance.Length; ++i)
				{
					// Every instance is ticked, but those not holding CurID return at once while
					// another area is claimed.
					mAreaInstance[i].Update(mTargetTransform);
				}
			}
		}
		internal override void OnLeave()
		{
			base.OnLeave();
			if(mScene == null)
				return;
			if(mAreaMgr == null)
				return;
		}

		/// <summary>
		/// Validates the index against AreaInfo and then loads that instance directly, bypassing
		/// the distance test; returns false when the scene, manager, index or entry is missing.
		/// </summary>
		private bool LoadArea(int index)
		{
			if(mScene == null)
				return false;
			if(mAreaMgr == null)
				return false;
			if(index < 0 || index >= mAreaMgr.AreaInfo.Length)
				return false;
			AreaInfo info = mAreaMgr.AreaInfo[index];
			if(info == null)
				return false;
			mAreaInstance[index].LoadCell();
			return true;
		}
		/// <summary>
		/// Mirror of LoadArea; UnLoadCell still ignores an area that is mid-load or not loaded.
		/// </summary>
		private bool UnloadArea(int index)
		{
			if(mScene == null)
				return false;
			if(mAreaMgr == null)
				return false;
			if(index < 0 || index >= mAreaMgr.AreaInfo.Length)
				return false;
			AreaInfo info = mAreaMgr.AreaInfo[index];
			if(info == null)
				return false;
			mAreaInstance[index].UnLoadCell();
			return true;
		}

		public class AreaInstance
        {
            public int mID;
            public GameObject RootObj;
			public AreaCenter Center;
			public AreaInfo Info;
			public TerrainLayoutInfo mLayoutInfo;

			/// <summary>
			/// Static, so it is shared by every instance. -1 means no area is claimed; LoadCell
			/// claims it, and only UnLoadCell of a loaded area frees it.
			/// </summary>
			public static int								CurID = -1;

            private bool isLoaded = false;
            private bool isLoading = false;
            private bool hasCombined = false;            //加载完成后是否合并过
            //加载用的
            private List<GameObject> _loadedGos = new List<GameObject>();//保存加载过的Prefab进来，回收的时候用
            public int PrefabNum;
            /// <summary>
            /// Counts finished prefab callbacks; it is reset to 0 on unload so the next load counts
            /// from the start.
            /// </summary>
            int CurPrefabIndex = 0;
			

            public void Update(Transform actor)
			{
				// While another area holds CurID, this one neither loads nor unloads.
				if(CurID != -1 && CurID != this.mID)
					return;
				
				float dis = Vector3.Distance(actor.position, Center.transform.position);
				// Between RadiusIn and RadiusOut nothing changes. With radii 50 and 80, a distance
				// of 60 keeps the current state, so the area doesn't toggle at one boundary.
				if(dis < Center.RadiusIn)
				{
					LoadCell();
				}
				else if(dis > Center.RadiusOut)
				{
					UnLoadCell();
				}
			}

			public void LoadCell()
			{
				// The claim is taken before the loaded/loading check, so a repeated call on the
				// owning area only re-asserts its claim.
				CurID = this.mID;
				if(isLoaded || isLoading)
					return;
				isLoading = true;
				if (null != mLayoutInfo)
				{
					int Sum = mLayoutInfo.record.Count;
					// With no records nothing will call back, so completion is signalled directly.
					if (Sum > 0)
					{
						var enumerator = mLayoutInfo.record.GetEnumerator();
						while (enumerator.MoveNext())
						{
							LoadPrefab(enumerator.Current.Key, enumerator.Current.Value);
						}
					}
					else
					{
						OnLoadedArea();
					}
				}
			}

			void LoadPrefab(string prefabName, TransformInfoList list)
			{
				var bundle = MURoot.ResMgr.GetBundleName(prefabName);
				if (string.IsNullOrEmpty(bundle))
				{
					// A name without a bundle counts as done, so the callback total still reaches
					// PrefabNum.
					OnPrefabListLoadedCallBack();
				}
				else
				{
					MURoot.ResMgr.GetAsset(prefabName, OnLoadPrefab);
				}
			}
			/// <summary>
			/// Places one copy per recorded transform. For a list of 3, entries 0 and 1 get clones
			/// and entry 2 reuses the loaded object itself.
			/// </summary>
			void OnLoadPrefab(string prefabName, Object obj)
			{
				TransformInfoList lists = null;
				if (mLayoutInfo.record.TryGetValue(prefabName, out lists))
				{
					for (int i = 0; i < lists.List.Count; ++i)
					{
						var gobj = obj as GameObject;
						if (i != lists.List.Count - 1)
							gobj = Object.Instantiate(obj) as GameObject;
						gobj.name = prefabName;
						var list = lists.List[i];

						//拖放好
						var tr = gobj.transform;
						// Parenting under RootObj puts the copy inside TryCombine's renderer
						// search and UnLoadCell's mesh cleanup.
						tr.parent = RootObj.transform;
						tr.position = list.WorldPos;
						tr.localScale = list.WorldScale;
						tr.rotation = list.WorldRotation;

						// Restores the baked lightmap index and scale-offset for each named child.
						// Each child's failure is caught, so the remaining children are still set.
						for (int j = 0; j < list.bakedchildNameList.Count; ++j)
						{
							try
							{
								var r = gobj.GetComponent<AreaObjRenderList>().RenderArray[list.bakedchildNameList[j]];
								if(r != null)
								{
									r.lightmapIndex = list.childLightmapIndex[j];
									r.lightmapScaleOffset = list.childLightmapScaleOffset[j];
								}
							}
							catch
							{

							}


						}
						// Recorded so that UnLoadCell destroys exactly the objects this load
						// created.
						_loadedGos.Add(gobj);
					}
				}

				OnPrefabListLoadedCallBack();
			}

			void OnPrefabListLoadedCallBack()
			{
				CurPrefabIndex++;

				// Completion fires only on an exact match; with PrefabNum 3 it fires on the third
				// callback.
				if (CurPrefabIndex == PrefabNum)
				{
					OnLoadedArea();
				}
			}

			void OnLoadedArea()
			{
				TryCombine();

				isLoaded = true;
				isLoading = false;

				//把低模隐藏
				for(int i = 0; i < Info.LowObjs.Length; ++i)
					Info.LowObjs[i].SetActive(false);
			}


			void TryCombine()
			{
				// hasCombined limits batching to once per load; it is reset on unload.
				if (hasCombined == false)
				{
					hasCombined = true;
					if (_loadedGos.Count > 0)
					{
						// Gathers every MeshRenderer under RootObj, not only the loaded prefabs,
						// and batches them with RootObj as the static root.
						MeshRenderer[] rs = RootObj.GetComponentsInChildren<MeshRenderer>();
						GameObject[] gos = new GameObject[rs.Length];
						for (int i = 0; i < gos.Length; i++)
						{
							gos[i] = rs[i].gameObject;
						}
						StaticBatchingUtility.Combine(gos, RootObj);
					}
				}
			}

			public void UnLoadCell()
			{
				// A load in progress can't be cancelled; the call is ignored until OnLoadedArea
				// sets isLoaded.
				if(isLoading)
					return;
				if(!isLoaded)
					return;
				//把低模显示
				for (int i = 0; i < Info.LowObjs.Length; ++i)
					Info.LowObjs[i].SetActive(true);
				//为了查看遮挡剔除方便
				if (_loadedGos != null)
				{
					// Meshes whose names contain "Combined Mesh (root" are the ones generated by
					// StaticBatchingUtility.Combine, so they are destroyed along with the
					// instances.
					MeshFilter[] rs = RootObj.GetComponentsInChildren<MeshFilter>();
					for (int i = 0; i < rs.Length; ++i)
					{
						Mesh m = rs[i].sharedMesh;
						if (m == null)
							continue;
						if (m.name.Contains("Combined Mesh (root"))
						{
							Object.DestroyImmediate(m, true);
						}
					}
					for (int i = _loadedGos.Count - 1; i >= 0; i--)
					{
						Object.DestroyImmediate(_loadedGos[i], true);
					}
					_loadedGos.Clear();
				}
				if (null != mLayoutInfo)
				{
					int Sum = mLayoutInfo.record.Count;
					if (Sum > 0)
					{
						var enumerator = mLayoutInfo.record.GetEnumerator();
						while (enumerator.MoveNext())
						{
							// One release per record key, matching the single GetAsset that
							// LoadPrefab issues per key.
							MURoot.ResMgr.ReleaseAssetCallback(enumerator.Current.Key, null);
						}
					}
				}
				CurPrefabIndex	= 0;
				// Freeing CurID lets any area claim the next load.
				CurID = -1;
				hasCombined = false;
				isLoading = false;
				isLoaded = false;

			}

            public void Destroy()
            {

            }
        }

	}
}
