/*
 * Loads a scene bundle and an optional navmesh side by side, and fires the enter-scene callbacks
 * only once both are ready. LoadScene leaves the current scene, switches to the "Empty" scene and
 * asks ResMgr for the new bundle. Unity's sceneLoaded event then calls OnLoadScene and
 * OnLevelWasLoaded, which runs the scene components, finds the terrain, applies quality settings
 * and sets bBundleFinish. OnNavmeshLoaded sets bNavFinish. Both paths call checkEnterScene, which
 * fires the callbacks only when both flags are set. Static raycast helpers pick the nearest point
 * on the walk-surface layer.
 */
namespace MUEngine
{
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using MUEngine.Implement;
	using LightFace;

    public class MUBaseScene : MUEngine.Implement.ComponentObject
    {

        protected MUCamera _camera;

        public virtual MUCamera Camera
        {
            get
            {
                return _camera;
            }
        }

        private GameObject terrain; // 场景里包含美术场景外观+美术场景寻路
        public GameObject Terrain { get { return terrain; } }
        /// <summary>
        /// Maximum ray length for the protected ray overload; the static overloads default to 1024
        /// instead.
        /// </summary>
        public int mRayDistance = 4096;

        protected IDetourMgr cn;
        protected MUSceneEntityContainer _EntityContainer;
        private System.Action _onEnterScene;
        public System.Action OnEnterScene { get { return _onEnterScene; } set { _onEnterScene = value; } }

        private System.Action<string> _onEnterSceneName;
        public System.Action<string> OnEnterSceneWithName { get { return _onEnterSceneName; } set { _onEnterSceneName = value; } }

        private System.Action _onDynamicLoadedOk;
        public System.Action OnDynamicLoadedOk { get { return _onDynamicLoadedOk; } set { _onDynamicLoadedOk = value; } }

        private System.Action _onLeaveScene;
        public System.Action OnLeaveScene { get { return _onLeaveScene; } set { _onLeaveScene = value; } }

        private System.Action<string> _OnPrintTimeTemp;
        public System.Action<string> OnPrintTimeTemp { get { return _OnPrintTimeTemp; } set { _OnPrintTimeTemp = value; } }

        private System.Action<int, bool, bool> _OnHideEntityGroup;
        public System.Action<int, bool, bool> OnHideEntityGroup { get { return _OnHideEntityGroup; } set { _OnHideEntityGroup = value; } }

        /// <summary>
        /// Moves SceneBundleLoading (Create), then SceneLoading (bundle callback), then
        /// SceneLoadingFinish (level loaded).
        /// </summary>
        ESceneState _sceneState = ESceneState.SceneLoadingFinish;
        private string _curSceneName = "";
        private string _curNavMesh = "";
        /// <summary>
        /// Set to the new name only when LoadScene switches scenes while the previous one is still
        /// in SceneLoading.
        /// </summary>
        private string _curLoadName = string.Empty;
        // 光晕参数
        private MainLightFace _mainLightFace = null;
        /// <summary>
        /// The event subscriptions made here last for this object's lifetime, so every non-"Empty"
        /// scene load in Unity reaches OnLoadScene.
        /// </summary>
        public MUBaseScene()
        {
            _EntityContainer = AddComponent<MUSceneEntityContainer>();
            AddComponent<MUSceneDynamicArea>();
            AddComponent<MUSceneRandomTile>();
            AddComponent<MUSceneCameraTransitionAreaMgr>();
            cn = MURoot.DetourMgr;
            SceneManager.sceneLoaded += OnLoadScene;
            SceneManager.sceneUnloaded += OnUnloadScene;
        }
        public global::LightFaceEffect LightFaceEffect
        {
            get
            {
                if (Camera != null)
                {
                    return Camera.LightFaceEffect;
                }
                return null;
            }
        }

        public int GetPlayingEffectNum()
        {
            return _EntityContainer.PlayingEffectNum;
        }

        public global::MainLightFace MainLightFace
        {
            get { return _mainLightFace; }
        }

        public string CurSceneName
        {
            get { return _curSceneName; }
        }

        /// <summary>
        /// The two readiness flags that checkEnterScene requires; both must be true before the
        /// enter callbacks run.
        /// </summary>
        bool bNavFinish = false;
        bool bBundleFinish = false;

        public void LoadScene(string name, ///美术场景名
                              string navmesh = "",///寻路名
                              bool withDetour = true,
                              bool clearRes = true)
        {
            // Static start time for the load.
            tBeginTime = Time.realtimeSinceStartup;
            // Preset to true so the scene does not wait when no navmesh is requested, withDetour
            // is false or the navmesh is unchanged; LoadNavMesh clears it.
            bNavFinish = true;
            if (!string.IsNullOrEmpty(navmesh))
            {
                if (withDetour)
                {
                    // The ".bytes" suffix is added before the compare with _curNavMesh, which
                    // stores the suffixed name, so an unchanged navmesh is not loaded again within
                    // the scene; a new scene loads it again, as leaving unloads it.
                    navmesh = navmesh + ".bytes";
                    if (_curNavMesh != navmesh || _curSceneName != name)
                    {
                        LoadNavMesh(navmesh);
                    }
                }
            }
            // Reloading the current scene does not rebuild it; once it has finished loading, the
            // callbacks are fired again directly.
            if (_curSceneName == name)
            {
                // While this scene's own load is still pending, that load fires them once the
                // level is in.
                if (_sceneState != ESceneState.SceneLoadingFinish)
                {
                    return;
                }
                bBundleFinish = true;
                // If a changed navmesh was just requested, bNavFinish is false here, and
                // OnNavmeshLoaded's checkEnterScene fires the callbacks later instead.
                if (bNavFinish)
                {
                    if (OnEnterScene != null)
                    {
                        OnEnterScene();
                    }
                    if (OnEnterSceneWithName != null)
                    {
                        OnEnterSceneWithName(name);
                    }
                }
                return;
            }

            // Runs the old scene's OnLeave before the name changes, so callbacks and components
            // still see the previous scene.
            leaveScene();
            if (_sceneState == ESceneState.SceneLoading)
            {
                _curLoadName = name;
            }
            else
            {
                _curLoadName = string.Empty;
            }

            _curSceneName = name;

            bBundleFinish = false;
            Create(name);
        }

        public void LoadNavMesh(string navmesh)
        {
            bNavFinish = false;
            // The callback receives the suffixed asset name, which becomes _curNavMesh once the
            // load succeeds.
            MURoot.ResMgr.GetAsset(navmesh, OnNavmeshLoaded);
        }

        public void PreLoadScene(string name)
        {
            MURoot.ResMgr.PreloadScene(name);
        }

        /// <summary>
        /// Clearing _curNavMesh forces the next LoadScene to load the navmesh again, even with the
        /// same name.
        /// </summary>
        internal void DeInit()
        {
            terrain = null;
            cn.UnLoadNavMesh();
            _curNavMesh = "";
        }

        /// <summary>
        /// Loading "Empty" in Single mode drops the old level first; OnLoadScene ignores this load
        /// by name, so it does not count as entering.
        /// </summary>
        private void Create(string name)
        {
            bBundleFinish = false;

            // 切换到空场景
            SceneManager.LoadScene("Empty", LoadSceneMode.Single);

            _sceneState = ESceneState.SceneBundleLoading;

            MURoot.ResMgr.GetScene(name, new System.Action(onloadSceneBundle));


        }

        /// <summary>
        /// Runs when ResMgr delivers the bundle; in low-memory mode the resource cache is collected
        /// before the level arrives.
        /// </summary>
        private void onloadSceneBundle()
        {
            if (MURoot.IsLowMemoryMod)
            {
                MURoot.ResMgr.ForceGCCache();
            }
            _sceneState = ESceneState.SceneLoading;
        }

        private void leaveScene()
        {
            this.OnLeave();
        }

        /// <summary>
        /// Filters out the intermediate "Empty" scene so only the real level triggers entry.
        /// </summary>
        private void OnLoadScene(Scene scene, LoadSceneMode mode)
		{
            if (scene.name != "Empty")
            {
                OnLevelWasLoaded();
                MURoot.OnEffectiveLevelLoaded();
            }
		}

        private void OnUnloadScene(Scene scene)
        {
        }

        /// <summary>
        /// Assumes every entry in mListComponent is an MUSceneComponent; a different type would
        /// give null from the cast and throw on OnEnter.
        /// </summary>
        protected internal virtual void OnLevelWasLoaded() // 统一场景加载
        {
            _sceneState = ESceneState.SceneLoadingFinish;

            MUSceneComponent comp;
            for (int i = 0; i < mListComponent.Count; i++)
            {
                comp = mListComponent[i] as MUSceneComponent;
                comp.OnEnter();
            }

            _mainLightFace = MonoBehaviour.FindObjectOfType<MainLightFace>();

            // 场景外观 + 寻路
            terrain = GetTerrainGroup();
            // Without a "terrain" object this returns before bBundleFinish is set, so
            // checkEnterScene is never reached from here.
            if (terrain == null)
            {
                MUEngine.Implement.Logger.GetFile(LogFile.Resource).LogWarning("can not find terrain");
                return;
            }

            AudioListener listener = terrain.GetComponentInChildren<AudioListener>();
            // The current quality type is applied again to the newly loaded level; at most one of
            // the three branches matches.
            if (MURoot.MUQualityMgr.CurQualityType() == QualityType.High)
                MURoot.MUQualityMgr.HeightQuality();

            if (MURoot.MUQualityMgr.CurQualityType() == QualityType.Mid)
                MURoot.MUQualityMgr.MidQuality();

            if (MURoot.MUQualityMgr.CurQualityType() == QualityType.Low)
                MURoot.MUQualityMgr.LowQuality();

            // Any AudioListener in the terrain hierarchy is disabled.
            if (listener != null)
            {
                listener.enabled = false;
            }

            // A scene with random tiles, a name containing "_pack" or IsChunkSceneXY set waits for
            // other code before OnDynamicLoadedOk fires.
            bool bATileArea = false;
            MUSceneRandomTile tileScene = GetComponent<MUSceneRandomTile>();
            if (tileScene != null)
            {
                bATileArea = tileScene.GetTileCount() > 0;
            }

            bool bHasAutoCollider = false;
            string name = SceneManager.GetActiveScene().name;
            if (name.Contains("_pack"))
                bHasAutoCollider = true;
       

            // bundle加载进入地图，
            bBundleFinish = true;
            // Entry is checked before the delay test, so OnEnterScene can still fire for delayed
            // scenes; only OnDynamicLoadedOk is withheld.
            checkEnterScene();
            if (bATileArea || bHasAutoCollider || IsChunkSceneXY)
            {
                Debug.Log("enter level but delay enter scene");
                return;
            }
            if (OnDynamicLoadedOk != null)
            {
                OnDynamicLoadedOk();
            }

        }

        public bool IsChunkSceneXY { get; set; }

        void OnNavmeshLoaded(string name, UnityEngine.Object obj)
        {
            // If the asset is not a TextAsset, bNavFinish stays false and the enter callbacks keep
            // waiting for a later successful load.
            TextAsset text = obj as TextAsset;
            if (text == null)
            {
                MUEngine.Implement.Logger.GetFile(LogFile.Resource).LogError("asset is null : " + name);
                return;
            }
            _initTerrain(text.bytes);
            bNavFinish = true;
            _curNavMesh = name;
            checkEnterScene();
        }

        private void _initTerrain(byte[] navmesh)
        {
            cn.LoadNavMesh(navmesh);
        }

        public int ExGetFlags(Vector3 pos)
        {
            return cn.GetFlag(pos);
        }

        GameObject GetTerrainGroup()
        {
            GameObject terrain = GameObject.Find("terrain");

            return terrain;
        }

        /// <summary>
        /// Only a height above 0.0001 counts as a hit: 12.5 sets terrainPos.y to 12.5 and returns
        /// true, while 0 or a negative height leaves terrainPos unchanged and returns false.
        /// </summary>
        public bool getIntersectTerrainPos(IDetourSender sender, ref Vector3 terrainPos)
        {
            float height = MURoot.DetourMgr.GetHeight(sender, terrainPos);
            if ((height - 0.0f) > 0.0001f)
            {
                terrainPos.y = height;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 碰撞div力场物体拾取 和 地表拾取
        /// </summary>
        /// <param name="ray"></param>
        /// <param name="terrainPos"></param>
        /// <param name="terrainNormal"></param>
        /// <returns></returns>
        protected bool getIntersectTerrainPos(UnityEngine.Ray ray, ref Vector3 terrainPos, ref Vector3 terrainNormal)
        {
            return GetIntersectTerrainPos(ray, ref terrainPos, ref terrainNormal, mRayDistance);
        }

        public static bool GetIntersectTerrainPos(UnityEngine.Camera camera, UnityEngine.Vector3 screenPos, ref Vector3 terrainPos, ref Vector3 terrainNormal, int rayDistance = 1024)
        {
            Ray ray = camera.ScreenPointToRay(screenPos);
            return GetIntersectTerrainPos(ray, ref terrainPos, ref terrainNormal, rayDistance);
        }
        public static bool GetIntersectTerrainPos(UnityEngine.Ray ray, ref Vector3 terrainPos, ref Vector3 terrainNormal, int rayDistance = 1024)
        {
            // Only colliders on the walk-surface layer are tested. The nearest hit wins, and a hit at
            // exactly rayDistance is ignored because the compare is strict. For example, hits at 30
            // and 12 give the point at 12.
            RaycastHit[] hits = Physics.RaycastAll(ray, rayDistance, 1 << RenderLayerDef.RL_WALK_SURFACE);
            // Starting at rayDistance means any real hit is closer, and found records whether one
            // replaced it.
            float dis = rayDistance;
            bool found = false;
            foreach (RaycastHit hit in hits)
            {
                if (hit.distance < dis)
                {
                    dis = hit.distance;
                    terrainPos = hit.point;
                    terrainNormal = hit.normal;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Both the bundle path and the navmesh path call this, and the callbacks fire only on the
        /// call where the second flag becomes true.
        /// </summary>
        internal void checkEnterScene()
        {
            if (!bBundleFinish || !bNavFinish)
                return;

            if (OnEnterScene != null)
            {
                OnEnterScene();
            }
            if (OnEnterSceneWithName != null)
            {
                // Both branches pass _curSceneName, so _curLoadName does not change which name
                // listeners receive.
                if (_curLoadName != string.Empty)
                {
                   OnEnterSceneWithName(_curSceneName);
                }
                else
                {
                   OnEnterSceneWithName(_curSceneName);
                }
            }

            MUInstance.OnSceneChanged();
        }

        public override void Update()
        {
            base.Update();
            // Nothing in this class assigns _camera, so it must be set before Update or
            // CameraLateUpdate runs.
            _camera.Update();
        }

        public void CameraLateUpdate()
        {
            _camera.LateUpdate();
        }

        public void AddLateUpdatComponet(MUBaseComponent com)
        {
            _EntityContainer.AddLateUpdatComponet(com);
        }

        public void RmLateUpdatComponet(MUBaseComponent com)
        {
            _EntityContainer.RmLateUpdatComponet(com);
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
        }

        /// <summary>
        /// Order matters: components and listeners are told first, and DeInit clears terrain and
        /// unloads the navmesh last, so they can still use both while leaving.
        /// </summary>
        internal virtual void OnLeave()
        {
            MUSceneComponent comp;
            for (int i = 0; i < mListComponent.Count; i++)
            {
                comp = mListComponent[i] as MUSceneComponent;
                comp.OnLeave();
            }

            if (OnLeaveScene != null)
            {
                OnLeaveScene();
            }

            MURoot.OnLeaveScene();

            DeInit();
        }

        public static float tBeginTime;
    }
}
