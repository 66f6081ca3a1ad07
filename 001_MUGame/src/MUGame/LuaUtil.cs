/*
 * Exposes engine, resource, timer, UI and file helpers as static methods, all thin wrappers around
 * TaskMod, TimerMod, MURoot.ResMgr, GuideMod, Unity and System.IO. Most calls forward their
 * arguments unchanged. The class keeps two pieces of static state. The Stopwatch is shared by
 * StartCPUWatch and StopCPUWatch, so those calls work as a pair. gcTime throttles OnlevelRelease.
 * Timer ids returned by CreateTimer are the handles that IsTimerValid and ReleaseTimer expect.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using MUEngine;
using TerrainX;
using LightFace;
using ZXing;

namespace MUGame
{
	public class LuaUtil
	{
		/// <summary>
		/// Real time of the last forced collection in OnlevelRelease. It starts at 0, so the first
		/// collection can only happen once real time passes 120 seconds.
		/// </summary>
		static float gcTime=0.0f;

		static public void AddTask(Action lua_func)
		{
			TaskMod.Instance.CreateTask(lua_func);
		}

		static public int CreateTimer(Action func, float time, bool loop, bool canPause)
		{
			return TimerMod.SetTimeout(func, time, loop, canPause);
		}

		static public bool IsTimerValid(int timer_id)
		{
			return TimerMod.HasActionByID(timer_id);
		}

		static public void ReleaseTimer(int timer_id)
		{
			TimerMod.RemoveTimeactionByID(timer_id);
		}

		static public UIAniPlayerLuaWrapper CreateWinAniPlayer(GameObject win)
		{
			// Both a null window and a window without UIAniPlayer surface to Lua as the same
			// LuaException message.
			if (win == null) {
				throw new LuaException("CreateWinAniPlayer error");
			}

			UIAniPlayer ap = win.GetComponent<UIAniPlayer>();
			if (ap == null) {
				throw new LuaException("CreateWinAniPlayer error");
			}

			return new UIAniPlayerLuaWrapper(ap);
		}

		static public GameObject InstObj(GameObject obj, GameObject par)
		{
			GameObject go = GameObject.Instantiate(obj);
			// SetParent keeps world position here. The next steps move the copy to sibling index 1
			// and put back the source's local scale, which re-parenting may have changed.
			go.transform.SetParent(par.transform);
			go.transform.SetSiblingIndex(1);
			go.transform.localScale = obj.transform.localScale;
			return go;
		}

		static public void SetOrientation(GameObject obj, Vector3 v)
		{
			obj.transform.eulerAngles = v;
		}

		static public void SetPosition(GameObject obj, Vector3 v)
		{
			obj.transform.localPosition = v;
		}

		static public void DesObj(UnityEngine.Object obj)
		{
			GameObject.Destroy(obj);
		}
			
		static public void ThrowException(string info)
		{
			throw new LuaException(info);
		}

		static public void PrepareUIPrefab(string name)
		{
			MURoot.ResMgr.GetAsset(name, null, LoadPriority.HIGEST, ECacheType.CACHE_TYPE_MID);
		}

		/// <summary>
		/// Destroys the instance before releasing the named asset. Pass the same name that was
		/// given to PrepareUIPrefab.
		/// </summary>
		static public void ReleaseUIPrefab(string name, GameObject obj)
		{
			GameObject.Destroy(obj);
			MURoot.ResMgr.ReleaseAsset(name, null);
		}

		static public GameObject LoadAndInstUIPrefab(string name)
		{
			// Loads through Resources, not through MURoot.ResMgr, so ReleaseUIPrefab does not
			// apply to objects made here.
			UnityEngine.Object resObject = Resources.Load(name, typeof(UnityEngine.Object));
			return GameObject.Instantiate(resObject) as GameObject;
		}

		static public void LoadAllAssetForCharacter(string name)
		{
			MURoot.ResMgr.SetReadAllAsset(name);
			MURoot.ResMgr.PreloadBundle(name, null, LoadPriority.NORMARL, false);
		}
		/// <summary>
		/// 获得GameObject
		/// </summary>
		static public GameObject GetGameObjectByPath(string path)
		{
			if (string.IsNullOrEmpty(path))
				return null;

			// Backslashes are normalised first. "Root\\Panel/Btn" becomes "Root/Panel/Btn", "Root"
			// is located with GameObject.Find, and "Panel/Btn" is then searched below it with
			// transform.Find.
			path = path.Replace("\\","/");
			int idx = path.IndexOf('/');
			if(idx == -1)
			{
				return GameObject.Find(path);
			}
			else
			{
				var go = GameObject.Find(path.Substring(0,idx));
				if(go == null)
					return null;
				var finded_tran=go.transform.Find(path.Substring(idx+1));
				if(finded_tran==null)
					return null;
				return finded_tran.gameObject;
			}
		}

		static public Vector3 GetGameObjectPosition(GameObject root, string path, bool isWorld)
		{
			// Returns Vector3.zero when the lookup fails, which cannot be told apart from a real
			// origin position.
			GameObject go = root.GetNGUIComponentByID(path);
			if(go != null)
			{
				if(isWorld)
					return go.transform.position;
				else
					return go.transform.localPosition;
			}
			return Vector3.zero;
		}

		static public GameObject GetGameObject(GameObject root, string path)
		{
			if(root == null)
				return null;
			// An empty path means the root itself.
			if(string.IsNullOrEmpty(path))
				return root;
			var go = root.GetNGUIComponentByID(path);
			return go;
		}

		static public void SetUICameraActive(bool active)
		{
			if(GameUIComponent.UICamera != null)
				GameUIComponent.UICamera.enabled = active;
			if(GameUIComponent.CurrentEvent != null)
				GameUIComponent.CurrentEvent.enabled = active;
		}
		static public void PreLoadHeroAsset(string name)
		{
			MURoot.ResMgr.GetAsset(name, null, LoadPriority.NORMARL, ECacheType.CACHE_TYPE_LONG);
		}
			
		static public int GetTriggerNameHash(string name)
		{
			return Animator.StringToHash(name);
		}

		static public void SetLayer(GameObject obj, int layer, bool enforceSet)
		{
			GameObjectUtil.SetLayer(obj, layer, enforceSet);
		}

		static public Entity AddGuideEffect(GameObject go, string name, int x, int y, int order)
		{
			Entity ret = GuideMod.Instance.AddEffect(go, name, x, y, order);

			return ret;
		}

		static public void RemoveGuideEffect(int id)
		{
			GuideMod.Instance.Remove(id);
		}

		static public Canvas GetParentCanvas(GameObject go)
		{
			if (go == null)
				return null;

			Canvas canvas = go.GetComponent<Canvas>();
			if (canvas != null) {
				return canvas;
			}

			// Walks up the parents and stops at an object named "UI Root" without checking it. A
			// canvas at or above that object is never returned.
			for (Transform trans = go.transform.parent; trans != null && trans.name != "UI Root"; trans = trans.parent) {
				canvas = trans.GetComponent<Canvas>();
				if (canvas != null) {
					return canvas;
				}
			}

			return null;
		}

		static public int Random(int startIndex, int endIndex)
		{
			// Unity's integer Range excludes its maximum, so 1 is added to make endIndex
			// inclusive. Random(1, 6) calls Range(1, 7) and yields 1 to 6.
			return UnityEngine.Random.Range(startIndex, endIndex + 1);
		}

		static public void Log(string str)
		{
			UnityEngine.Debug.Log(str);
		}

		#region MU的相关API
		static public void BeginSample(string name)
		{
			
		}

		static public void EndSample()
		{
			
		}

		static private Stopwatch watch = null;
		static public void StartCPUWatch()
		{
			// Any running watch is discarded, so only the latest StartCPUWatch is measured.
			if (watch != null)
			{
				watch.Stop();
				watch = null;
			}
			watch = new Stopwatch();
			watch.Start();
		}

		static public string StopCPUWatch()
		{
			if (watch == null)
				return string.Empty;

			// The reading is taken before stopping. The watch is kept, so a later call returns the
			// same frozen value.
			string result = watch.ElapsedMilliseconds.ToString();
			watch.Stop();
			return result;
		}

		static public void InitStepSoundTable_SetRowCnt(int row_cnt)
		{
			MUEngine.StepSoundTable.Instance.SetRowCnt(row_cnt);
		}

		static public void InitStepSoundTable_SetData(int idx, int flag, string hero_soundnames, string mount_soundnames)
		{
			MUEngine.StepSoundTable.Instance.SetRowData(idx, flag, hero_soundnames, mount_soundnames);
		}

		static public void SystemSetting(int sn)
		{
			// Each branch sets both the device type and the LightFace quality. Values other than
			// 1, 2, 3 and 42 change nothing.
			if(sn==1)
			{
				GameConfig.DeviceType = QualityType.HIGH;
				LightFaceEffect.SetQuality(TerrainXQualityLevel.High);
			}
			else if(sn==2)
			{
				GameConfig.DeviceType = QualityType.NORMAL;
				LightFaceEffect.SetQuality(TerrainXQualityLevel.High);
			}
			else if(sn==3)
			{
				GameConfig.DeviceType = QualityType.LOWER;
				LightFaceEffect.SetQuality(TerrainXQualityLevel.Middle);
			}
			else if(sn==42)
			{
				GameConfig.DeviceType = QualityType.LOW;
				LightFaceEffect.SetQuality(TerrainXQualityLevel.Low);
			}
		}

		static public int GetDevicePerformance()
		{
			return (int)GameConfig.TestDeviceInfo;
		}

		static public int GetSystemSetting(int index)
		{
			// The PlayerPrefs key is the index as a string. A missing key reads as 0.
			int returnVal = PlayerPrefs.GetInt(index.ToString());
			return returnVal;
		}


		static public void EnableCanvas(GameUIComponent component, bool enable)
		{
			EnableCanvas(component.gameObject, enable);

		}

		static public void EnableCanvas(GameObject obj, bool enable)
		{
			if (obj == null) return;
			Canvas canvas = obj.GetComponent<Canvas>();
			if (canvas != null)
			{
				canvas.enabled = enable;
			}
		}

		static public int ScreenWidth{
			get{
				return UnityEngine.Screen.width;
			}
		}
		static public int ScreenHeight{
			get{
				return UnityEngine.Screen.height;
			}
		}
		static public float FPS
		{
			get
			{
				return Main.Instance.FPS;
			}
		}
		static public bool CheckExists(string filePath)
		{
			return File.Exists(filePath);
		}

		static public string ReadTextFromFile(string filePath)
		{
			if (!File.Exists(filePath))
				return string.Empty;
			return File.ReadAllText(filePath);
		}

		static public void OnlevelRelease()
		{
			// Collects both the C# heap and the Lua state, but only in low-memory mode and at most
			// once every 120 seconds of real time.
			if ((MURoot.RealTime.RealTime - gcTime) > 120.0f && MURoot.IsLowMemoryMod){
				gcTime = MURoot.RealTime.RealTime;
				GC.Collect();
				LuaClient.Instance.DoStepGC();
			}
		}

		static public void WriteTextToFile(string filePath, string content)
		{
			string dir = Path.GetDirectoryName(filePath);
			// Path.GetDirectoryName is empty for a bare file name, so no directory is created in
			// that case.
			if(!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(filePath, content);
		}

		static public void SetSceneObjEnabledForLod(string sceneobj_names, bool enable)
		{
			// Names are split on commas with no trimming, so spaces after commas become part of
			// the names. GameObject.Find only finds active objects, so an object disabled here
			// cannot be re-enabled by a later call.
			string[] names = sceneobj_names.Split(',');
			foreach(var each in names)
			{
				GameObject go=GameObject.Find(each);
				if(go!=null)
					go.SetActive(enable);
			}
		}
		#endregion
	}
}
