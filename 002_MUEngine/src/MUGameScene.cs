/*
 * Wraps the scene's entity container, the main MUCamera, queries against cn, background music,
 * tile data, the lightmap changer, weather and the terrain's detail focus. Each Update first
 * snapshots the camera into the CurFrame fields, so whatever base.Update ticks reads this frame's
 * camera values. The navmesh helpers pass either AllFlags or DetourMgr.SenderFlags(sender) to cn,
 * and most height results go through GetHeightByFlags. mHero, mTempHero and mHeroBeforeTemp are
 * shared by SetHero, ShowTempTerrainAt and ClearTempTerrain. While a temporary terrain focus is
 * active, hero loads are parked in mHeroBeforeTemp and handed back when ClearTempTerrain runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MUEngine.Implement;

namespace MUEngine
{
    /// <summary>
    /// The game's scene: its entity container, the main camera (MUCamera), navmesh queries
    /// (heights, paths, walkability) through IDetourMgr, picking, background music, the
    /// camera values of the current frame for head/damage UI, and tile data.
    /// </summary>
    public class MUGameScene : MUBaseScene
    {
        /// <summary>
        /// 65535 is 0xFFFF, so every one of the low 16 bits is set and a test `(x &amp; AllFlags)
        /// != 0` passes for any flag in those bits; the overloads that take no flags use it.
        /// </summary>
        private const int AllFlags = 65535;

        private Entity mHero;
        private AudioSource mBackgroundMusic;

        /// <summary>
        /// The camera snapshot is filled by UpdateCameraFrame and read through the CurFrame
        /// properties. When the camera is null, only the enable flag and the camera reference are
        /// reset; the positions keep last frame's values.
        /// </summary>
        private bool mCameraEnableCurFrame;
        private Camera mCameraCurFrame;
        private Vector3 mCameraPosCurFrame;
        private Vector3 mCameraForwardCurFrame;
        private Vector3 mCameraTargetPosCurFrame;
        private bool mHaveTarget;
        /// <summary>
        /// Starts at 1, the value UpdateCameraFrame also falls back to when the field of view is
        /// not positive.
        /// </summary>
        private float mHeadFovScale = 1f;

        /// <summary>
        /// Until SetHeadScreenSize or SetDamageScreenSize is called, the Set flags stay false.
        /// Nothing in this class clears them again, not even OnLeave.
        /// </summary>
        private bool mUIHeadSet;
        private float mUIHeadScreenWidth;
        private float mUIHeadScreenHeight;
        private bool mUIDamageSet;
        private float mUIDamageScreenWidth;
        private float mUIDamageScreenHeight;

        private LightmapChanger mLightmapChanger;

        /// <summary>
        /// The last terrain instance that ChangeTerrain placed. It is released only when a valid
        /// replacement arrives.
        /// </summary>
        private GameObject mChangedTerrain;
        /// <summary>
        /// A bare GameObject that ShowTempTerrainAt hands to the terrain as its hero. While it is
        /// non-null, mHeroBeforeTemp holds the transform to restore, and OnHeroLoaded writes there
        /// instead of to the terrain.
        /// </summary>
        private GameObject mTempHero;
        private Transform mHeroBeforeTemp;

        public MUGameScene()
        {
            _camera = new MUCamera();
        }

        #region frame
        public override void Update()
        {
            // The snapshot is taken before base.Update, so anything ticked there sees this frame's
            // camera rather than the previous one.
            UpdateCameraFrame();
            base.Update();
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
            CameraLateUpdate();
        }

        private void UpdateCameraFrame()
        {
            Camera cam = _camera != null ? _camera.Camera : null;
            // The camera counts as enabled only when the component is enabled and its GameObject
            // is active in the hierarchy, so an inactive parent makes this false.
            mCameraEnableCurFrame = cam != null && cam.enabled && cam.gameObject.activeInHierarchy;
            mCameraCurFrame = cam;
            if (cam == null)
            {
                return;
            }
            mCameraPosCurFrame = cam.transform.position;
            mCameraForwardCurFrame = cam.transform.forward;
            Entity target = _camera.LookAtTarget;
            mHaveTarget = target != null;
            // Without a look-at target, the target is the point Radius units along the camera's
            // forward. For example, a camera at (0,10,0) looking straight down with Radius 10
            // gives (0,0,0).
            mCameraTargetPosCurFrame = mHaveTarget ? target.Position : mCameraPosCurFrame + mCameraForwardCurFrame * _camera.Radius;
            // The scale is relative to a 60° field of view: 30° gives 2 and 90° gives about 0.67.
            // The guard avoids dividing by zero.
            mHeadFovScale = cam.fieldOfView > 0f ? 60f / cam.fieldOfView : 1f;
        }

        public bool CameraEnableCurFrame { get { return mCameraEnableCurFrame; } }
        public Camera CameraCurFrame { get { return mCameraCurFrame; } }
        public Vector3 CameraPosCurFrame { get { return mCameraPosCurFrame; } }
        public Vector3 CameraForwardCurFrame { get { return mCameraForwardCurFrame; } }
        public Vector3 CameraTargetPosCurFrame { get { return mCameraTargetPosCurFrame; } }
        public bool HaveTarget { get { return mHaveTarget; } }
        public float HeadFovScale { get { return mHeadFovScale; } }

        public bool UIHeadSet { get { return mUIHeadSet; } }
        public float UIHeadScreenWidth { get { return mUIHeadScreenWidth; } }
        public float UIHeadScreenHeight { get { return mUIHeadScreenHeight; } }
        public bool UIDamageSet { get { return mUIDamageSet; } }
        public float UIDamageScreenWidth { get { return mUIDamageScreenWidth; } }
        public float UIDamageScreenHeight { get { return mUIDamageScreenHeight; } }

        public void SetHeadScreenSize(float width, float height)
        {
            mUIHeadSet = true;
            mUIHeadScreenWidth = width;
            mUIHeadScreenHeight = height;
        }

        public void SetDamageScreenSize(float width, float height)
        {
            mUIDamageSet = true;
            mUIDamageScreenWidth = width;
            mUIDamageScreenHeight = height;
        }
        #endregion

        #region entities
        public Entity Hero
        {
            get { return mHero; }
            set { SetHero(value); }
        }

        /// <summary>The hero's transform goes to the dynamic area and the terrain, again whenever it loads.</summary>
        public void SetHero(Entity hero)
        {
            // mHero is overwritten even with null. A null hero only clears the field; the dynamic
            // area and the terrain are not touched.
            mHero = hero;
            if (hero != null)
            {
                // Removing the handler before adding it keeps exactly one subscription when
                // SetHero is called again with the same entity.
                hero.OnLoadResource -= OnHeroLoaded;
                hero.OnLoadResource += OnHeroLoaded;
                // OnHeroLoaded is also applied at once, so a hero whose GameObject already exists
                // takes effect without waiting for the event. While the GameObject is null, it
                // simply returns and the event retries later.
                OnHeroLoaded();
            }
        }

        private void OnHeroLoaded()
        {
            // Reads mHero rather than the sender of the event, so whatever fires this always
            // applies the current hero's transform.
            if (mHero == null || mHero.GameObject == null)
            {
                return;
            }
            Transform tm = mHero.GameObject.transform;
            // The dynamic area is optional; a scene without that component skips this step.
            MUSceneDynamicArea area = GetComponent<MUSceneDynamicArea>();
            if (area != null)
            {
                area.SetHero(tm);
            }
            // The terrain receives the transform only when no temporary hero is in place.
            TerrainBehaviour tb = MUInstance.TerrainBhr;
            if (mTempHero != null)
            {
                // the temporary terrain hero stands in until ClearTempTerrain gives this one back
                mHeroBeforeTemp = tm;
            }
            else if (tb != null)
            {
                tb.Hero = tm;
            }
        }

        public Entity AddEntity()
        {
            Entity entity = new Entity();
            AddEntity(entity);
            return entity;
        }

        public Entity AddEntity(string resName)
        {
            Entity entity = new Entity(resName);
            AddEntity(entity);
            return entity;
        }

        /// <summary>Puts the entity into the scene and starts loading its GameObject.</summary>
        public void AddEntity(Entity entity)
        {
            // Every factory above and below ends here, except AddEntityElement. The entity joins
            // the container first and only then is Load started.
            _EntityContainer.AddEntity(entity);
            entity.Load();
        }

        public MUActorEntity AddActor()
        {
            MUActorEntity actor = new MUActorEntity();
            AddEntity(actor);
            return actor;
        }

        public MUActorEntity AddActor(string resName)
        {
            MUActorEntity actor = new MUActorEntity();
            actor.ResName = resName;
            AddEntity(actor);
            return actor;
        }

        /// <summary>An actor part; its owner initialises and loads it.</summary>
        public IMUActorElement AddEntityElement(string resName)
        {
            MUActorElement element = new MUActorElement();
            element.ResName = resName;
            // Goes to the container directly, bypassing AddEntity, so no Load is started here.
            _EntityContainer.AddEntity(element);
            return element;
        }

        public Entity AddEffect(string resName, Vector3 pos, Quaternion rot)
        {
            // -1 fails both `> 0` tests in the full overload. The effect therefore keeps its own
            // scale and is given no auto-destroy time.
            return AddEffect(resName, pos, rot, -1f, -1f);
        }

        public Entity AddEffect(string resName, Vector3 pos, Quaternion rot, float scale)
        {
            return AddEffect(resName, pos, rot, scale, -1f);
        }

        /// <summary>An effect entity at pos; scale &gt; 0 scales it, lifeTime &gt; 0 removes it after that many seconds.</summary>
        public Entity AddEffect(string resName, Vector3 pos, Quaternion rot, float scale, float lifeTime)
        {
            MUEntityEffect effect = new MUEntityEffect();
            effect.ResName = resName;
            effect.Position = pos;
            effect.Rotation = rot;
            // Position, rotation, scale and lifetime are all set before AddEntity, so they are
            // already in place when Load starts.
            if (scale > 0f)
            {
                effect.SetScale(scale, scale, scale);
            }
            if (lifeTime > 0f)
            {
                effect.AutoDestory(lifeTime);
            }
            AddEntity(effect);
            return effect;
        }

        public Entity GetEntityByID(int id)
        {
            return _EntityContainer.GetEntityByID(id);
        }

        public Entity GetEntityByGameObject(GameObject go)
        {
            return _EntityContainer.GetEntityByGameObject(go);
        }

        public void DelEntity(Entity entity)
        {
            // Removing the hero also clears mHero, but the area and terrain keep the transform
            // they were given. A null entity leaves mHero as it is.
            if (entity == mHero && entity != null)
            {
                mHero = null;
            }
            _EntityContainer.DelEntity(entity);
        }

        public void DelEntity(int id)
        {
            // The entity found for the id goes through the entity overload, so the hero check
            // applies here too.
            DelEntity(_EntityContainer.GetEntityByID(id));
        }

        public void PickupEntitys(Ray ray, List<Entity> entityList)
        {
            _EntityContainer.PickupEntitys(ray, entityList);
        }

        public Entity PickupNearestEntity(Ray ray)
        {
            return _EntityContainer.PickupNearestEntity(ray);
        }

        public void PickupActors(Ray ray, List<MUActorEntity> actorList)
        {
            _EntityContainer.PickupActors(ray, actorList);
        }

        public MUActorEntity PickupNearestActor(Ray ray)
        {
            return _EntityContainer.PickupNearestActor(ray);
        }
        #endregion

        #region navmesh
        public float GetHeight(Vector3 pos)
        {
            return GetHeight(pos, AllFlags);
        }

        public float GetHeight(Vector3 pos, int flags)
        {
            return GetHeightByFlags(pos, flags);
        }

        public float GetHeight(float x, float y, float z)
        {
            return GetHeight(new Vector3(x, y, z));
        }

        /// <summary>
        /// Snaps to the y of cn's nearest point only when the position's own flag bits overlap
        /// flags. Otherwise, or when no nearest point is found, the input y comes back unchanged;
        /// with flags 0 it is always pos.y.
        /// </summary>
        private float GetHeightByFlags(Vector3 pos, int flags)
        {
            Vector3 nearest;
            if ((cn.GetFlag(pos) & flags) != 0 && cn.GetNearestPoint(pos, flags, out nearest))
            {
                return nearest.y;
            }
            return pos.y;
        }

        public float GetDetourHeight(IDetourSender sender, Vector3 pos)
        {
            // Hands the sender straight to cn, with no flag test of its own.
            return cn.GetHeight(sender, pos);
        }

        /// <summary>Height by kind: the walk surface (navmesh) and/or the height map (a ray down onto the terrain).</summary>
        public float getHeightByType(float x, float y, float z, Check_Height_Type type)
        {
            // float.MinValue marks "nothing found yet". When both kinds are requested, the higher
            // height wins: a height-map hit at 3.0 and a walk surface at 5.2 return 5.2. When
            // neither yields a value, the input y is returned.
            Vector3 pos = new Vector3(x, y, z);
            float height = float.MinValue;
            if ((type & Check_Height_Type.HEIGHTMAP) != 0)
            {
                Vector3 hit = pos;
                // When no collider is hit, CheckPositonByRayCast itself falls back to the navmesh
                // height. HEIGHTMAP alone can therefore still yield a walk-surface value.
                if (CheckPositonByRayCast(ref hit))
                {
                    height = hit.y;
                }
            }
            // The walk-surface test always uses AllFlags, whatever flags a caller might want.
            if ((type & Check_Height_Type.WALKSURFACE) != 0 && (cn.GetFlag(pos) & AllFlags) != 0)
            {
                height = Mathf.Max(height, GetHeight(pos));
            }
            return height == float.MinValue ? y : height;
        }

        public int GetPositionFlags(Vector3 pos)
        {
            return cn.GetFlag(pos);
        }

        public int getPositionFlags(float x, float y, float z)
        {
            return cn.GetFlag(new Vector3(x, y, z));
        }

        public bool IsPositionWalkable(int flags, Vector3 pos)
        {
            return cn.IsPositionWalkable(flags, pos);
        }

        public bool IsPositionWalkable(IDetourSender sender, Vector3 pos)
        {
            // Every sender-based query turns the sender into flags through DetourMgr.SenderFlags
            // before calling cn.
            return cn.IsPositionWalkable(DetourMgr.SenderFlags(sender), pos);
        }

        public bool IsDetourAStar()
        {
            return cn.IsLoaded;
        }

        public bool NearSurface(ref Vector3 pos)
        {
            return NearSurface(ref pos, AllFlags);
        }

        /// <summary>Moves pos onto the nearest walkable ground of the flags; false when there is none.</summary>
        public bool NearSurface(ref Vector3 pos, int flags)
        {
            // Unlike GetHeightByFlags, this does not first test pos's own flags. When false is
            // returned, pos is left untouched.
            Vector3 nearest;
            if (cn.GetNearestPoint(pos, flags, out nearest))
            {
                pos = nearest;
                return true;
            }
            return false;
        }

        public bool CheckPositonByRayCast(ref Vector3 pos)
        {
            return CheckPositonByRayCast(ref pos, AllFlags);
        }

        /// <summary>Drops pos onto the ground below it: scene colliders of the walk layer first, else the navmesh.</summary>
        public bool CheckPositonByRayCast(ref Vector3 pos, int flags)
        {
            Vector3 hit = Vector3.zero;
            Vector3 normal = Vector3.zero;
            // The ray starts half of mRayDistance above pos, so ground lying somewhat above pos is
            // still found. With mRayDistance 100 and pos.y 10, the ray starts at y 60.
            Ray ray = new Ray(new Vector3(pos.x, pos.y + mRayDistance * 0.5f, pos.z), Vector3.down);
            if (GetIntersectTerrainPos(ray, ref hit, ref normal, mRayDistance))
            {
                // A collider hit replaces all three coordinates of pos with the hit point.
                pos = hit;
                return true;
            }
            // Fallback: only when the position's flag bits overlap flags is y replaced, with x and
            // z kept. On false, pos is unchanged.
            if ((cn.GetFlag(pos) & flags) != 0)
            {
                pos.y = GetHeightByFlags(pos, flags);
                return true;
            }
            return false;
        }

        public bool GetIntersectTerrainPos(Vector3 screenPos, ref Vector3 terrainPos)
        {
            Vector3 normal = Vector3.zero;
            // Casts through the main camera from a screen position, with the same mRayDistance
            // length as the downward ray.
            return GetIntersectTerrainPos(_camera.Camera, screenPos, ref terrainPos, ref normal, mRayDistance);
        }

        public bool GetNearPosition(ref Vector3 pos)
        {
            // The defaults search rings out to 4 units, 1 unit apart.
            return GetNearPosition(ref pos, AllFlags, 4, 1);
        }

        public bool GetNearPosition(ref Vector3 pos, int flags)
        {
            return GetNearPosition(ref pos, flags, 4, 1);
        }

        public bool GetNearPosition(ref Vector3 pos, int flags, int radius)
        {
            return GetNearPosition(ref pos, flags, radius, 1);
        }

        /// <summary>
        /// A walkable point near pos: pos itself, else the first walkable point on rings of
        /// step metres out to radius, else false.
        /// </summary>
        public bool GetNearPosition(ref Vector3 pos, int flags, int radius, int step)
        {
            if (cn.IsPositionWalkable(flags, pos))
            {
                // Even when pos is already walkable, its y is snapped to the surface.
                pos.y = GetHeightByFlags(pos, flags);
                return true;
            }
            // step is clamped to at least 1 so the loop always advances; a radius smaller than
            // step tests no ring. With radius 4 and step 1, rings 1, 2, 3 and 4 are tried, each at
            // 12 angles 30° apart, for up to 48 probes. Inner rings are always tried first.
            step = Mathf.Max(1, step);
            for (int r = step; r <= radius; r += step)
            {
                for (int a = 0; a < 360; a += 30)
                {
                    // a = 0 points along +Z and a = 90 along +X. Each probe keeps pos.y until the
                    // walkable one is snapped.
                    Vector3 p = pos + Quaternion.Euler(0f, a, 0f) * Vector3.forward * r;
                    if (cn.IsPositionWalkable(flags, p))
                    {
                        p.y = GetHeightByFlags(p, flags);
                        pos = p;
                        return true;
                    }
                }
            }
            return false;
        }

        public void getNearestPoint(Vector3 pos, out Vector3 nearest, IDetourSender sender)
        {
            // On failure nearest is set to pos, so the caller always gets a usable value.
            if (!cn.GetNearestPoint(pos, DetourMgr.SenderFlags(sender), out nearest))
            {
                nearest = pos;
            }
        }

        public bool GetRaycast(IDetourSender sender, Vector3 from, Vector3 to, out Vector3 hitPos, out Vector3 hitNormal)
        {
            return cn.Raycast(from, to, DetourMgr.SenderFlags(sender), out hitPos, out hitNormal);
        }

        public int GetPath(Vector3 start, Vector3 end, out List<Vector3> path)
        {
            return GetPath(start, end, out path, null, 0f);
        }

        public int GetPath(Vector3 start, Vector3 end, out List<Vector3> path, IDetourSender sender)
        {
            return GetPath(start, end, out path, sender, 0f);
        }

        /// <summary>A path from start to end; when end is not reachable and range &gt; 0, to the nearest walkable point of end within range.</summary>
        public int GetPath(Vector3 start, Vector3 end, out List<Vector3> path, IDetourSender sender, float range)
        {
            int flags = DetourMgr.SenderFlags(sender);
            path = new List<Vector3>();
            // A fresh list is created on every call. The count comes from cn.GetPath, which fills
            // that list.
            int count = cn.GetPath(start, end, flags, path);
            // The retry happens only when the direct search returns 0 and range is positive. With
            // range 2, a nearest point 1.5 away is used as the new end; one 3 away leaves the
            // count at 0.
            if (count == 0 && range > 0f)
            {
                Vector3 near;
                if (cn.GetNearestPoint(end, flags, out near) && Vector3.Distance(near, end) <= range)
                {
                    count = cn.GetPath(start, near, flags, path);
                }
            }
            return count;
        }

        public int GetPathsNew(IDetourSender sender, Vector3 start, Vector3 end, out List<Vector3> path)
        {
            // Same as GetPath with range 0; the two GetPathsNew overloads differ only in argument
            // order.
            return GetPath(start, end, out path, sender, 0f);
        }

        public int GetPathsNew(Vector3 start, Vector3 end, out List<Vector3> path, IDetourSender sender)
        {
            return GetPath(start, end, out path, sender, 0f);
        }

        public int GetPaths(Vector3 start, Vector3 end, out List<List<Vector3>> paths, IDetourSender sender)
        {
            return GetPaths(start, end, out paths, sender, 0f);
        }

        public int GetPaths(Vector3 start, Vector3 end, out List<List<Vector3>> paths, IDetourSender sender, float range)
        {
            List<Vector3> path;
            paths = new List<List<Vector3>>();
            // At most one path is ever added, so the result is 0 or 1.
            int count = GetPath(start, end, out path, sender, range);
            if (count > 0)
            {
                paths.Add(path);
            }
            return paths.Count;
        }

        public int GetFlagPath(Vector3 start, Vector3 end, out List<Vector3> path)
        {
            return GetFlagPath(start, end, out path, AllFlags);
        }

        /// <summary>A status, as AnimalBehaviour reads it: 0 when a path was found, -1 when none.</summary>
        public int GetFlagPath(Vector3 start, Vector3 end, out List<Vector3> path, int flags)
        {
            path = new List<Vector3>();
            // Maps the count to a status code, so a successful result here is 0, unlike GetPath,
            // where it is the count.
            return cn.GetPath(start, end, flags, path) > 0 ? 0 : -1;
        }

        public Vector3[] GetFlagPath(float sx, float sz, float ex, float ez, int flags)
        {
            List<Vector3> path;
            // Only x and z are given, so both ends use y = 0.
            GetFlagPath(new Vector3(sx, 0f, sz), new Vector3(ex, 0f, ez), out path, flags);
            return path.ToArray();
        }

        /// <summary>Born points are the scene's "bornpoint" objects (bornpoint, bornpoint1, ...); the scene origin without one.</summary>
        public Vector3 GetBornPoint()
        {
            return GetBornPoint(0);
        }

        public Vector3 GetBornPoint(int index)
        {
            // Index 0 looks for "bornpoint" and index 2 for "bornpoint2". GameObject.Find searches
            // active objects across the whole scene.
            GameObject point = GameObject.Find(index == 0 ? "bornpoint" : "bornpoint" + index);
            if (point == null && Terrain != null)
            {
                // Next, a direct child of Terrain with that name is tried, which Transform.Find
                // finds even when it is inactive.
                Transform tm = Terrain.transform.Find(index == 0 ? "bornpoint" : "bornpoint" + index);
                point = tm != null ? tm.gameObject : null;
            }
            return point != null ? point.transform.position : Vector3.zero;
        }
        #endregion

        #region music, tiles, lightmap
        public void AddBackgroundMusic(string name)
        {
            // Any previous track is removed first, so this scene owns at most one music source.
            RemoveBackgroundMusic();
            mBackgroundMusic = MURoot.MUAudioMgr.AddMainSound(name, true, false, AudioType.AUDIO_TYPE_BGM, true, true);
            if (mBackgroundMusic != null)
            {
                mBackgroundMusic.loop = true;
            }
        }

        public void RemoveBackgroundMusic()
        {
            if (mBackgroundMusic != null)
            {
                // The reference is cleared after removal, so a second call does nothing.
                MURoot.MUAudioMgr.RemoveSound(mBackgroundMusic, true);
                mBackgroundMusic = null;
            }
        }

        public void AddTileData(TileData tile)
        {
            // The scene must have a MUSceneRandomTile component, since the GetComponent result is
            // used without a null check. ClearTileData has the same precondition.
            GetComponent<MUSceneRandomTile>().AddTileData(tile);
        }

        public void ClearTileData()
        {
            GetComponent<MUSceneRandomTile>().ClearTileData();
        }

        public LightmapChanger GetLightmapChanger()
        {
            // A found changer is cached until OnLeave. A failed search is not cached, so each call
            // searches again until one exists.
            if (mLightmapChanger == null)
            {
                mLightmapChanger = UnityEngine.Object.FindObjectOfType<LightmapChanger>();
            }
            return mLightmapChanger;
        }

        public void SetLMBeginChange(bool begin, float from, float to)
        {
            LightmapChanger changer = GetLightmapChanger();
            if (changer != null)
            {
                changer.SetBeginChange(begin, from, to);
            }
        }
        #endregion

        #region weather, terrain
        /// <summary>
        /// The scene's weather, whose per-frame drive (WeatherSysMod) starts here as the GM command
        /// starts it; a WeatherManager's hold keeps it off until released.
        /// </summary>
        private static WeatherDynamic DrivenWeather()
        {
            // Every weather call switches automatic updating on, through the WeatherManager when
            // one exists and otherwise through the static flag. The WeatherDynamic that comes back
            // may be null.
            WeatherManager wm = UnityEngine.Object.FindObjectOfType<WeatherManager>();
            if (wm != null)
            {
                wm.AutoUpdateOn();
            }
            else
            {
                WeatherDynamic.IsAutoUpdate = true;
            }
            return UnityEngine.Object.FindObjectOfType<WeatherDynamic>();
        }

        /// <summary>Enters the weather state at that index of the scene's weather machine.</summary>
        public void StartChangeWeather(int index)
        {
            WeatherDynamic wd = DrivenWeather();
            // A missing machine or an out-of-range index changes nothing, though automatic
            // updating has already been switched on.
            if (wd != null && wd.weatherMachine != null && index >= 0 && index < wd.weatherMachine.states.Count)
            {
                wd.ChangeWeather(wd.weatherMachine.states[index].stateID);
            }
        }

        /// <summary>
        /// Sets the sky (and the rest of the weather) to the state at that index at that time of
        /// day; immediately skips the state's fade-in.
        /// </summary>
        public void UpdateSkyBoxColor(float timeOfDay, int index, bool immediately = false)
        {
            WeatherDynamic wd = DrivenWeather();
            if (wd != null && wd.weatherMachine != null && index >= 0 && index < wd.weatherMachine.states.Count)
            {
                Weather.State state = wd.weatherMachine.states[index];
                wd.OnEnterStage(timeOfDay, state.stateID, immediately ? state.fadeTime : 0f);
            }
        }

        /// <summary>
        /// Turns the weather to its rain state (the first whose components hold a RainComp) for
        /// duration game hours, fading in and out over fadeTime.
        /// </summary>
        public void OpenRain(float duration, float fadeTime = 0.1f)
        {
            WeatherDynamic wd = DrivenWeather();
            if (wd == null || wd.weatherMachine == null)
            {
                return;
            }
            // Picks the first state with a RainComp in its ComponentArray; with none, nothing
            // changes.
            Weather.State rain = wd.weatherMachine.states.Find(s => s.ComponentArray.Exists(c => c is RainComp));
            if (rain != null)
            {
                // duration and fadeTime are written into the state object held by the machine, so
                // they remain for later entries into that state.
                rain.duration = duration;
                rain.fadeTime = fadeTime;
                wd.ChangeWeather(rain.stateID);
            }
        }

        /// <summary>Turns the weather back to its initial state.</summary>
        public void CloseRain()
        {
            WeatherDynamic wd = DrivenWeather();
            if (wd != null && wd.weatherMachine != null)
            {
                // The initial state is entered by name through InitialName rather than by index.
                wd.ChangeWeather(wd.weatherMachine.InitialName);
            }
        }

        /// <summary>
        /// Puts the terrain asset of a tile map in the scene's terrain group (in place of the one
        /// changed in before) and loads its navmesh.
        /// </summary>
        public void ChangeTerrain(int tileMapId, string assetName, string navMeshName)
        {
            // LoadNavMesh is called right after GetAsset returns, without waiting for this
            // callback to run.
            MURoot.ResMgr.GetAsset(assetName, (string name, UnityEngine.Object res) =>
            {
                GameObject go = res as GameObject;
                if (go == null)
                {
                    return;
                }
                // The previous terrain is released only once a valid GameObject has arrived; a
                // failed load keeps the old one in place.
                if (mChangedTerrain != null)
                {
                    MURoot.ResMgr.ReleaseAsset(mChangedTerrain.name, mChangedTerrain);
                }
                mChangedTerrain = go;
                // The instance is renamed to assetName, so a later release passes that same name
                // back to ReleaseAsset.
                go.name = assetName;
                if (Terrain != null)
                {
                    // Passing false to SetParent keeps the instance's local position, rotation and
                    // scale under the terrain group.
                    go.transform.SetParent(Terrain.transform, false);
                }
            }, LoadPriority.Map);
            LoadNavMesh(navMeshName);
        }

        /// <summary>Shows every terrain chunk at full detail until ClearTempTerrain.</summary>
        public void ShowAllTerrainAsTemp(Action onShown = null)
        {
            TerrainBehaviour tb = MUInstance.TerrainBhr;
            if (tb != null)
            {
                // The terrain behaviour stays disabled until ClearTempTerrain enables it again.
                // onShown runs right away, inside this call.
                tb.enabled = false;
            }
            if (onShown != null)
            {
                onShown();
            }
        }

        /// <summary>Shows the terrain's detail ring around a point until ClearTempTerrain.</summary>
        public void ShowTempTerrainAt(Vector3 pos, Action onShown = null)
        {
            TerrainBehaviour tb = MUInstance.TerrainBhr;
            if (tb != null)
            {
                if (mTempHero == null)
                {
                    mHeroBeforeTemp = tb.Hero;
                    mTempHero = new GameObject("TempTerrainHero");
                }
                mTempHero.transform.position = pos;
                tb.Hero = mTempHero.transform;
            }
            if (onShown != null)
            {
                onShown();
            }
        }

        /// <summary>Shows the terrain's detail ring around the middle of the points.</summary>
        public void ShowTempTerrainAt(List<Vector3> points, Action onShown = null)
        {
            Vector3 sum = Vector3.zero;
            for (int i = 0; i < points.Count; i++)
            {
                sum += points[i];
            }
            // Uses the average of the points; an empty list gives the origin.
            ShowTempTerrainAt(points.Count > 0 ? sum / points.Count : sum, onShown);
        }

        public void ClearTempTerrain()
        {
            TerrainBehaviour tb = MUInstance.TerrainBhr;
            if (tb != null)
            {
                // Re-enables the behaviour, then resets each chunk id from 0 to
                // mHorizontalChunkNum × mVerticalChunkNum − 1; an 8 × 8 grid covers ids 0 to 63.
                tb.enabled = true;
                // the chunks shown in full go back to the levels the rings around the hero gave them
                for (int id = 0; id < tb.mHorizontalChunkNum * tb.mVerticalChunkNum; id++)
                {
                    ChunkBeh chunk = tb.GetChunkBeh(id);
                    if (chunk != null)
                    {
                        chunk.CurLod = chunk.cacheLOD;
                    }
                }
                if (mTempHero != null)
                {
                    tb.Hero = mHeroBeforeTemp;
                }
            }
            if (mTempHero != null)
            {
                // Both fields are cleared, so OnHeroLoaded writes to the terrain again.
                UnityEngine.Object.Destroy(mTempHero);
                mTempHero = null;
                mHeroBeforeTemp = null;
            }
        }
        #endregion

        internal override void OnLeave()
        {
            // The music is removed and the lightmap cache dropped before the base scene leaves.
            RemoveBackgroundMusic();
            mLightmapChanger = null;
            base.OnLeave();
        }
    }
}
