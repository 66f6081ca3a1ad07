/*
 * Wraps one loaded GameObject and lets callers set its transform, parent, scale, visibility, layer
 * and custom parameters before the object exists. Each setter stores the value in a field and also
 * applies it when the GameObject is present, and OnLoadRes copies all stored values onto the
 * object once it loads. Most other features are delegated to MUEntityComponent types reached
 * through private properties that call MUEntityComponent.Add. Methods that only remove, pause or
 * walk use GetComponent instead and do nothing when that component is absent. Update runs the
 * auto-destroy timer, and the load and destroy overrides notify the components in a fixed order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MUEngine.Implement;

namespace MUEngine
{
    /// <summary>
    /// A scene object: its GameObject is loaded from the resource manager by ResName, and its
    /// transform, visibility, attachments, bound, materials, physics, shadow and head/damage UI
    /// are handled by entity components. State set before the GameObject exists is applied
    /// when it loads.
    /// </summary>
    public class Entity : GameObjectRes
    {
        /// <summary>
        /// Counter shared by all entities. It is pre-incremented, so the first entity gets ID 1 and
        /// no entity gets 0.
        /// </summary>
        private static int s_nextID = 0;

        private readonly int mID;
        protected EntityType mEntityType = EntityType.DefaultEntity;

        private Vector3 mPosition = Vector3.zero;
        private Quaternion mRotation = Quaternion.identity;
        private Vector3 mScale = Vector3.one;
        private Transform mParent;
        private bool mVisible = true;
        /// <summary>
        /// -1 means no layer has been set; SetLayer and OnLoadRes only apply values of 0 or more.
        /// </summary>
        private int mLayer = -1;
        private bool mIsVirtual = false;
        private object mServerID;
        private bool mIgnorePathFindingCollision = false;
        private bool mIsHeroChild = false;
        private string mAttacheBDName = string.Empty;
        /// <summary>
        /// Seconds until Update removes this entity from the scene, counted from mDestroyStartTime;
        /// any value of 0 or less means no timer is running.
        /// </summary>
        private float mDestroyTime = -1f;
        private float mDestroyStartTime = 0f;
        private Action mOnLoadResource;
        /// <summary>
        /// Map from bone name to transform, built lazily by FindBone and dropped on every load and
        /// destroy, because it points into one GameObject's hierarchy.
        /// </summary>
        private Dictionary<string, Transform> mBoneLookup;
        /// <summary>
        /// Parameters kept across loads and pushed to a ControllerExt on the GameObject by
        /// ApplyEntityParams.
        /// </summary>
        private Dictionary<object, object> mEntityParams;
        private bool mIgnoreParentRotation = false;

        public Entity()
        {
            mID = ++s_nextID;
        }

        public Entity(string resName)
            : this()
        {
            ResName = resName;
        }

        #region base properties
        public int ID
        {
            get { return mID; }
        }

        public EntityType EntityType
        {
            get { return mEntityType; }
            set { mEntityType = value; }
        }

        public MUGameScene Scene
        {
            get { return MURoot.Scene; }
        }

        public bool IsVirtual
        {
            get { return mIsVirtual; }
            set { mIsVirtual = value; }
        }

        public object ServerID
        {
            get { return mServerID; }
            set { mServerID = value; }
        }

        public bool IgnorePathFindingCollision
        {
            get { return mIgnorePathFindingCollision; }
            set { mIgnorePathFindingCollision = value; }
        }

        public bool IsHero
        {
            // Compares the scene's Hero with this entity; false when there is no scene.
            get { return MURoot.Scene != null && MURoot.Scene.Hero == this; }
        }

        public bool IsHeroChild
        {
            get { return mIsHeroChild; }
            set { mIsHeroChild = value; }
        }

        public string AttacheBDName
        {
            get { return mAttacheBDName; }
            set { mAttacheBDName = value; }
        }

        public float DestroyTime
        {
            get { return mDestroyTime; }
        }

        public Action OnLoadResource
        {
            get { return mOnLoadResource; }
            // Invoked from onLoadPost after each load; null means no callback.
            set { mOnLoadResource = value; }
        }

        public bool IgnoreParentRotation
        {
            set { mIgnoreParentRotation = value; }
        }
        #endregion

        #region transform
        public Vector3 Position
        {
            get
            {
                // Once the object is loaded the live transform is returned, so movement done
                // directly on the GameObject shows up; before loading, the stored value is
                // returned.
                if (GameObject != null)
                {
                    return GameObject.transform.position;
                }
                return mPosition;
            }
            set
            {
                // Stored even while loaded, so that OnLoadRes can restore it if the resource is
                // loaded again.
                mPosition = value;
                if (GameObject != null)
                {
                    GameObject.transform.position = value;
                }
            }
        }

        public Quaternion Rotation
        {
            get
            {
                if (GameObject != null)
                {
                    return GameObject.transform.rotation;
                }
                return mRotation;
            }
            set
            {
                mRotation = value;
                if (GameObject != null)
                {
                    GameObject.transform.rotation = value;
                }
            }
        }

        public Vector3 Orientation
        {
            get { return Rotation * Vector3.forward; }
            set
            {
                // A zero vector has no direction, so it is ignored and the rotation stays as it
                // was.
                if (value.sqrMagnitude > 0f)
                {
                    Rotation = Quaternion.LookRotation(value);
                }
            }
        }

        public float Angle
        {
            // Returns only the yaw. Setting it builds a pure yaw rotation, which drops any pitch
            // or roll.
            get { return Rotation.eulerAngles.y; }
            set { Rotation = Quaternion.Euler(0f, value, 0f); }
        }

        public Vector3 Scale
        {
            get { return mScale; }
            set { SetScale(value.x, value.y, value.z); }
        }

        public void SetScale(float x, float y, float z)
        {
            mScale = new Vector3(x, y, z);
            if (GameObject != null)
            {
                GameObject.transform.localScale = mScale;
            }
            // Uses GetComponent, not Add, so the bound is told of the change only if a bound
            // component already exists.
            MUEntityBoundComponent bound = GetComponent<MUEntityBoundComponent>();
            if (bound != null)
            {
                bound.OnScaleChg();
            }
        }

        public void Rotate(Vector3 axis, float angle)
        {
            // The new turn is multiplied on the left, so it is about the world axis, not the
            // entity's local axis. Example: angle 90 about Vector3.up turns the entity a quarter
            // turn around world y.
            Rotation = Quaternion.AngleAxis(angle, axis) * Rotation;
        }

        public Transform Parent
        {
            get { return mParent; }
            set
            {
                mParent = value;
                if (GameObject != null)
                {
                    // SetParent with worldPositionStays false keeps the local position, rotation
                    // and scale, so the object moves to follow the new parent instead of holding
                    // its world pose.
                    GameObject.transform.SetParent(value, false);
                }
            }
        }

        /// <summary>
        /// The base version always accepts the position. The ref parameter lets an override adjust
        /// or reject it before it is set.
        /// </summary>
        public virtual bool CheckAndSetPosition(ref Vector3 position)
        {
            Position = position;
            return true;
        }
        #endregion

        #region visibility
        public bool Visible
        {
            get { return mVisible; }
            set
            {
                mVisible = value;
                // SetActive is called only when the state actually changes; before loading, the
                // value waits in mVisible.
                if (GameObject != null && GameObject.activeSelf != value)
                {
                    GameObject.SetActive(value);
                }
            }
        }

        public bool GlobalVisible
        {
            // False while not loaded, and also when the object or any of its parents is inactive.
            get { return GameObject != null && GameObject.activeInHierarchy; }
        }

        public bool RenderVisible
        {
            get { return RenderVisibleComponent.CustomVisible; }
            set { RenderVisibleComponent.CustomVisible = value; }
        }

        public bool LogicVisible
        {
            get { return RenderVisibleComponent.LogicVisible; }
            set { RenderVisibleComponent.LogicVisible = value; }
        }

        public bool ResultRenderVisible
        {
            get { return RenderVisibleComponent.ResultRenderVisible; }
        }

        private MUEntityRenderVisibleComponent RenderVisibleComponent
        {
            // Every render-visibility member goes through this property, so even reading
            // RenderVisible calls MUEntityComponent.Add.
            get { return MUEntityComponent.Add<MUEntityRenderVisibleComponent>(this); }
        }

        public void SetRenderVisibleWithFlag(int flag, bool render)
        {
            RenderVisibleComponent.SetRenderVisibleWithFlag(flag, render);
        }

        internal void SetRenderVisibleWithWholeFlag(int mask)
        {
            RenderVisibleComponent.SetRenderVisibleWithWholeFlag(mask);
        }

        public void SetEnableFlagForAnimator(int value)
        {
            RenderVisibleComponent.SetEnableFlagForAnimator(value);
        }

        public void SetEnableFlagForACT(int renderFlag)
        {
            RenderVisibleComponent.SetEnableFlagForACT(renderFlag);
        }

        public void LockRenderVisible(string flag, bool isRender)
        {
            RenderVisibleComponent.LockRenderVisible(flag, isRender);
        }

        public void UnlockRenderVisible(string flag)
        {
            RenderVisibleComponent.UnlockRenderVisible(flag);
        }

        public int GetRenderVisibleMask()
        {
            return RenderVisibleComponent.GetRenderVisibleMask();
        }

        internal void SetRenderVisibleImpl(bool visible)
        {
            // An internal entry point to a virtual hook, so subclasses can change the behavior by
            // overriding OnUpdateRenderVisibleImpl.
            OnUpdateRenderVisibleImpl(visible);
        }

        protected virtual void OnUpdateRenderVisibleImpl(bool visible)
        {
            RenderVisibleComponent.OnUpdateRenderVisibleImpl(visible);
        }

        internal void SetAnimatorEnable(bool enable)
        {
            OnSetAnimatorEnable(enable);
        }

        protected virtual void OnSetAnimatorEnable(bool enable)
        {
            // Only the Animator on the root GameObject is toggled; Animators on child objects are
            // not.
            if (GameObject != null)
            {
                Animator animator = GameObject.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.enabled = enable;
                }
            }
        }

        public void SetTransformVisible(string objName, bool bVisible)
        {
            // The name is resolved like any bind point, so a path, a bone name or "self" all work;
            // nothing happens if none matches.
            Transform tm = GetBindPoint(objName);
            if (tm != null)
            {
                tm.gameObject.SetActive(bVisible);
            }
        }
        #endregion

        #region layer
        public int Layer
        {
            get { return mLayer; }
            set { SetLayer(value); }
        }

        public virtual void SetLayer(int layer)
        {
            mLayer = layer;
            // The layer is remembered even when negative or not yet loaded, but only a layer of 0
            // or more is applied.
            if (GameObject != null && layer >= 0)
            {
                GameObjectUtil.SetLayer(GameObject, layer, true);
            }
        }

        internal void ForceSetLayerForEffect(int layer)
        {
            if (GameObject != null)
            {
                // Unlike SetLayer this leaves mLayer alone, so the next load puts back the layer
                // stored there.
                GameObjectUtil.SetLayer(GameObject, layer, true);
            }
        }

        public virtual void SetEffectOrderInLayer(int orderInLayer)
        {
            if (GameObject == null)
            {
                return;
            }
            // Includes inactive renderers, so objects activated later already carry the order.
            Renderer[] renders = GameObject.GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < renders.Length; i++)
            {
                renders[i].sortingOrder = orderInLayer;
            }
        }
        #endregion

        #region bones
        public Transform GetBindPoint(string path)
        {
            if (GameObject == null)
            {
                return null;
            }
            // An empty path or "self" means the entity's own root transform.
            if (string.IsNullOrEmpty(path) || path == "self")
            {
                return GameObject.transform;
            }
            // First tries the string as a path relative to the root. If that fails, it searches by
            // bare name anywhere in the hierarchy through FindBone.
            Transform tm = GameObject.transform.Find(path);
            if (tm == null)
            {
                tm = FindBone(path);
            }
            return tm;
        }

        public void BuildBoneLookup()
        {
            mBoneLookup = new Dictionary<string, Transform>();
            if (GameObject == null)
            {
                return;
            }
            // Includes the root's own transform and inactive children. When names repeat, the
            // first one in GetComponentsInChildren's order is kept, and later ones cannot be
            // reached by name.
            Transform[] all = GameObject.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < all.Length; i++)
            {
                if (!mBoneLookup.ContainsKey(all[i].name))
                {
                    mBoneLookup.Add(all[i].name, all[i]);
                }
            }
        }

        public Transform FindBone(string trfName)
        {
            if (GameObject == null)
            {
                return null;
            }
            if (mBoneLookup == null)
            {
                BuildBoneLookup();
            }
            Transform tm;
            // The null test also catches transforms destroyed after the cache was built, which
            // Unity reports as null.
            if (mBoneLookup.TryGetValue(trfName, out tm) && tm != null)
            {
                return tm;
            }
            return null;
        }

        public void SetAniCullingType(AnimationCullingType type)
        {
            if (GameObject == null)
            {
                return;
            }
            // Only the first Animation found on the object or its children is changed.
            Animation ani = GameObject.GetComponentInChildren<Animation>();
            if (ani != null)
            {
                ani.cullingType = type;
            }
        }
        #endregion

        #region attaches and effects
        private MUEntityAttachComponent AttachComponent
        {
            get { return MUEntityComponent.Add<MUEntityAttachComponent>(this); }
        }

        public Entity AddAttach(string resName, string bind)
        {
            return AttachComponent.AddAttach(resName, bind);
        }

        public Entity AddAttach(string resName, Transform bindTo)
        {
            return AttachComponent.AddAttach(resName, bindTo);
        }

        public void AddAttach(Entity targetToAdd, string bind)
        {
            AttachComponent.AddAttach(targetToAdd, bind);
        }

        public void AddAttach(Entity targetToAdd, Transform transform)
        {
            AttachComponent.AddAttach(targetToAdd, transform);
        }

        public void RemoveAttach(Entity target, bool bDefer = false)
        {
            AttachComponent.RemoveAttach(target, bDefer);
        }

        public void RemoveAttachByID(int id, bool bDefer = false)
        {
            AttachComponent.RemoveAttachByID(id, bDefer);
        }

        public Entity GetAttchById(int iD)
        {
            return AttachComponent.GetAttchById(iD);
        }

        public void GetAttachesByIds(List<int> ids, List<Entity> attaches)
        {
            AttachComponent.GetAttachesByIDs(ids, attaches);
        }

        public Entity GetAttchByName(string resName)
        {
            return AttachComponent.GetAttchByName(resName);
        }

        /// <summary>
        /// Uses GetComponent, so walking an entity with no attaches neither creates a component nor
        /// calls act.
        /// </summary>
        public void WalkAttaches(Action<Entity> act)
        {
            MUEntityAttachComponent ac = GetComponent<MUEntityAttachComponent>();
            if (ac != null)
            {
                ac.WalkAttaches(act);
            }
        }

        internal void WalkAttaches<T>(Action<Entity, T> act, T val)
        {
            MUEntityAttachComponent ac = GetComponent<MUEntityAttachComponent>();
            if (ac != null)
            {
                ac.WalkAttaches(act, val);
            }
        }

        public void removeAllAttach()
        {
            MUEntityAttachComponent ac = GetComponent<MUEntityAttachComponent>();
            if (ac != null)
            {
                ac.removeAllAttach();
            }
        }

        public Entity AddEffect(string effectRes, string bindPointPath, float scale = -1f)
        {
            // The new attach is marked as an effect. The scale applies only when positive, so the
            // default -1 leaves the resource's own scale.
            Entity effect = AddAttach(effectRes, bindPointPath);
            effect.EntityType = EntityType.ActBindEffectEntity;
            if (scale > 0f)
            {
                effect.SetScale(scale, scale, scale);
            }
            return effect;
        }

        public int AddPlayEffect(string effectRes, string bindPointPath, float scale = -1f)
        {
            // Returns only the ID, for later use with DelEffectByID.
            return AddEffect(effectRes, bindPointPath, scale).ID;
        }

        public int AddScaleEffect(string effectRes, string bindPointPath, float scale = -1f, float boundRate = 1f)
        {
            // the effect is sized to this entity's bound: boundRate of its largest side, times scale
            Vector3 size = Bound.size;
            // A non-positive scale counts as 1. Example: bound size (1, 2, 0.5), scale -1 and
            // boundRate 1.5 give side 2 and s = 1 * 2 * 1.5 = 3. A zero-sized bound falls back to
            // boundRate alone, and a non-positive result leaves the effect unscaled in AddEffect.
            float side = Mathf.Max(size.x, Mathf.Max(size.y, size.z));
            float s = (scale > 0f ? scale : 1f) * (side > 0f ? side * boundRate : boundRate);
            return AddEffect(effectRes, bindPointPath, s).ID;
        }

        public void DelEffect(string name)
        {
            // Looks up by resource name, so if several attaches share that name, only the one
            // GetAttchByName returns is removed.
            Entity effect = GetAttchByName(name);
            if (effect != null)
            {
                RemoveAttach(effect);
            }
        }

        public void DelEffectByID(int iD)
        {
            RemoveAttachByID(iD);
        }

        public void AutoDestory(float seconds)
        {
            // Starts the countdown now, and a later call restarts it. Example: AutoDestory(3) at
            // Time.time 10 removes the entity on the first Update at or after time 13.
            mDestroyTime = seconds;
            mDestroyStartTime = Time.time;
        }

        public void AddEntityParam(object paramKey, object paramValue)
        {
            if (mEntityParams == null)
            {
                mEntityParams = new Dictionary<object, object>();
            }
            // A repeated key replaces the old value. Before loading, the params just wait here and
            // OnLoadRes applies them.
            mEntityParams[paramKey] = paramValue;
            if (GameObject != null)
            {
                // Re-sends every stored param, not only the new one.
                ApplyEntityParams();
            }
        }

        /// <summary>
        /// Callers must make sure GameObject is not null. A ControllerExt is added if the object
        /// lacks one, then each stored key and value is passed to it.
        /// </summary>
        private void ApplyEntityParams()
        {
            if (mEntityParams == null)
            {
                return;
            }
            ControllerExt ext = GameObject.GetComponent<ControllerExt>();
            if (ext == null)
            {
                ext = GameObject.AddComponent<ControllerExt>();
            }
            foreach (KeyValuePair<object, object> kv in mEntityParams)
            {
                ext.addParam(kv.Key, kv.Value);
            }
        }
        #endregion

        #region effect playback
        private MUEntityEffectComponent EffectComponent
        {
            get { return MUEntityComponent.Add<MUEntityEffectComponent>(this); }
        }

        public void SetSpeed(float speed)
        {
            EffectComponent.SetSpeed(speed);
        }

        public virtual void Pause()
        {
            // Pause and Restart act only on an existing effect component, so entities without one
            // are unaffected.
            MUEntityEffectComponent ec = GetComponent<MUEntityEffectComponent>();
            if (ec != null)
            {
                ec.Pause();
            }
        }

        public virtual void Restart()
        {
            MUEntityEffectComponent ec = GetComponent<MUEntityEffectComponent>();
            if (ec != null)
            {
                ec.Restart();
            }
        }

        public Action EffectMoveToCallback
        {
            get { return EffectComponent.EffectMoveToCallback; }
            set { EffectComponent.EffectMoveToCallback = value; }
        }
        #endregion

        #region bound
        private MUEntityBoundComponent BoundComponent
        {
            get { return MUEntityComponent.Add<MUEntityBoundComponent>(this); }
        }

        public Bounds Bound
        {
            get { return BoundComponent.Bound; }
            set { BoundComponent.Bound = value; }
        }

        public Bounds BoundInScene
        {
            get { return BoundComponent.BoundInScene; }
        }

        public void SetBound(float width, float height, float depth, int layer)
        {
            // The box's center sits at half the height, so its base is at the entity origin.
            // Example: height 2 spans y from 0 to 2 around center y 1. A negative layer leaves the
            // layer unchanged.
            Bound = new Bounds(new Vector3(0f, height * 0.5f, 0f), new Vector3(width, height, depth));
            if (layer >= 0)
            {
                SetLayer(layer);
            }
        }

        public bool Raycast(Ray ray)
        {
            return BoundComponent.Raycast(ray);
        }

        public bool Raycast(Ray ray, out float distance)
        {
            return BoundComponent.Raycast(ray, out distance);
        }

        public bool Intersect(Bounds bound)
        {
            return BoundComponent.Intersect(bound);
        }

        public bool Contains(Bounds bounds)
        {
            return BoundComponent.Contains(bounds);
        }

        public bool Contains(Vector3 point)
        {
            return BoundComponent.Contains(point);
        }

        public bool InBound(Bounds bounds)
        {
            return BoundComponent.InBound(bounds);
        }

        public void ShowBoundLineRenderer(bool isShow)
        {
            BoundComponent.ShowBoundLineRenderer(isShow);
        }
        #endregion

        #region material
        private MUEntityMaterialComponent MaterialComponent
        {
            get { return MUEntityComponent.Add<MUEntityMaterialComponent>(this); }
        }

        public void SetMaterialByIdx(int idx)
        {
            OnSetMaterialByIdx(idx);
        }

        protected virtual void OnSetMaterialByIdx(int idx)
        {
            MaterialComponent.SetCurMeshMaterials(idx);
        }

        public void ReplaceShader(MaterialEffectInfo info, Renderer[] customRenderers = null)
        {
            MaterialComponent.ReplaceShader(info, customRenderers);
        }

        internal MaterialEffect ReplaceShaderChangeValue(MaterialEffectInfo info, Renderer[] customRenderers = null)
        {
            return MaterialComponent.ReplaceShaderChangeValue(info, customRenderers);
        }

        public void ChangeMaterialFloat(MaterialEffectInfo shaderInfo, string floatName, float value)
        {
            MaterialComponent.ChangeMaterialFloat(shaderInfo, floatName, value);
        }

        public void ReplaceOriginalShader(MaterialEffectInfo shaderInfo)
        {
            MaterialComponent.ReplaceOriginalShader(shaderInfo);
        }

        public void RecordOriginalShader()
        {
            MaterialComponent.RecordOriginalShader();
        }

        public void OriginalShader(Renderer[] customRenderers = null)
        {
            MaterialComponent.OriginalShader(customRenderers);
        }

        public bool IsOriginalShader()
        {
            return MaterialComponent.IsOriginalShader();
        }

        public string CurShaderName()
        {
            return MaterialComponent.CurShaderName();
        }

        public void SetColor(string name, Color color)
        {
            MaterialComponent.SetColor(name, color);
        }

        public void PlayDissolve()
        {
            MaterialComponent.PlayDissolve();
        }

        public void ChangeMaterialColor(string name, float changeValue)
        {
            MaterialComponent.ChangeMaterialColor(name, changeValue);
        }
        #endregion

        #region physics
        private MUEntityPhysicsComponent PhysicsComponent
        {
            get { return MUEntityComponent.Add<MUEntityPhysicsComponent>(this); }
        }

        public float Weight
        {
            get { return PhysicsComponent.Weight; }
            set { PhysicsComponent.Weight = value; }
        }

        public float CollisionRadius
        {
            get { return PhysicsComponent.CollisionRadius; }
            set { PhysicsComponent.CollisionRadius = value; }
        }

        public bool EnablePhysics
        {
            get { return PhysicsComponent.EnablePhysics; }
            set { PhysicsComponent.EnablePhysics = value; }
        }

        public bool EnableCollid
        {
            get { return PhysicsComponent.EnableCollid; }
            set { PhysicsComponent.EnableCollid = value; }
        }

        public MeshCollider MeshCollider
        {
            get { return PhysicsComponent.Collider; }
        }

        public void DeletePhysics()
        {
            PhysicsComponent.DeletePhysics();
        }

        public void ApplyForce(float value, float duration, Vector3 vector, float gravity = 2f, float maxVert = 1.8f)
        {
            PhysicsComponent.ApplyForce(value, duration, vector, gravity, maxVert);
        }

        public void ApplyExplosionForce(float explosionForce, Vector3 explosionPosition, float radius, float duration, float gravity = 2f, float maxVert = 1.8f)
        {
            PhysicsComponent.ApplyExplosionForce(explosionForce, explosionPosition, radius, duration, gravity, maxVert);
        }

        public void CalcPhysices()
        {
            PhysicsComponent.CalcPhysices();
        }

        public void AddPhysicsForce(Vector3 lineDir, float startSpeed, float endSpeed, float time, int enType, int horType, float gravity = 0f, float maxVert = 0f, float y0 = 0f)
        {
            PhysicsComponent.AddPhysicsForce(lineDir, startSpeed, endSpeed, time, enType, horType, gravity, maxVert, y0);
        }
        #endregion

        #region shadow
        private MUEntityShadowComponent ShadowComponent
        {
            get { return MUEntityComponent.Add<MUEntityShadowComponent>(this); }
        }

        public void SetShadowLevel(int level)
        {
            ShadowComponent.SetShadowLevel(level);
        }

        public int GetShadowLevel()
        {
            return ShadowComponent.GetShadowLevel();
        }

        public void RefreshShadowLevel()
        {
            ShadowComponent.RefreshShadowLevel();
        }

        internal void SetShadowVisible(bool visible)
        {
            ShadowComponent.SetShadowVisible(visible);
        }

        internal void SetShadowLayer(int layer)
        {
            ShadowComponent.SetShadowLayer(layer);
        }

        /// <summary>
        /// Empty hook for subclasses to react to a shadow level.
        /// </summary>
        internal virtual void OnSetShadowLevel(ShadowLevel level)
        {
        }
        #endregion

        #region head and damage UI
        private MUEntityHeadComponent HeadComponent
        {
            get { return MUEntityComponent.Add<MUEntityHeadComponent>(this); }
        }

        public void AddHeadUI(IGameUIComponent item, IGameUIComponent bloodUI, IGamePanel gamePanel, float height, float fSpace = 0f)
        {
            HeadComponent.AddHeadUI(item, bloodUI, gamePanel, height, fSpace);
        }

        public void AddBloodUI(IGameUIComponent item)
        {
            HeadComponent.AddBloodUI(item);
        }

        public void RemoveHeadUI()
        {
            // Uses GetComponent, so removing UI from an entity that never had any does nothing.
            MUEntityHeadComponent head = GetComponent<MUEntityHeadComponent>();
            if (head != null)
            {
                head.RemoveHeadUI();
            }
        }

        public void SetChildControlAllHide(bool res)
        {
            HeadComponent.ChildControlAllHide = res;
        }

        public void SetHeadUIVisible(bool value)
        {
            HeadComponent.ShowUI = value;
        }

        public void AddDamageUI(IGameUIComponent item, IGamePanel gamePanel)
        {
            // Damage UI has no cached property; the component is obtained through
            // MUEntityComponent.Add on each call.
            MUEntityComponent.Add<MUEntityDamageComponent>(this).AddDamageUI(item, gamePanel);
        }
        #endregion

        #region lifecycle
        public override void Update()
        {
            base.Update();
            // The timer is cleared before DelEntity, so it fires only once. With no scene the
            // timer is still cleared and nothing is deleted.
            if (mDestroyTime > 0f && Time.time - mDestroyStartTime >= mDestroyTime)
            {
                mDestroyTime = -1f;
                if (Scene != null)
                {
                    Scene.DelEntity(this);
                }
            }
        }

        protected override void OnLoadRes(string name)
        {
            // The base call loads the GameObject, which everything below relies on.
            base.OnLoadRes(name);
            Transform tm = GameObject.transform;
            // With a parent, the object is snapped to the parent's origin and the stored world
            // position and rotation are not used; otherwise they are restored in world space.
            if (mParent != null)
            {
                tm.SetParent(mParent, false);
                tm.localPosition = Vector3.zero;
                tm.localRotation = Quaternion.identity;
            }
            else
            {
                tm.position = mPosition;
                tm.rotation = mRotation;
            }
            // Scale is always applied as local scale, whether or not there is a parent.
            tm.localScale = mScale;
            if (GameObject.activeSelf != mVisible)
            {
                GameObject.SetActive(mVisible);
            }
            if (mLayer >= 0)
            {
                GameObjectUtil.SetLayer(GameObject, mLayer, true);
            }
            // The new hierarchy may differ, so the bone cache is rebuilt on demand.
            mBoneLookup = null;
            ApplyEntityParams();

            // Each component gets OnLoadGameObject first; the attach and shadow components then
            // get their OnLoadRes after all of them.
            MUEntityComponent[] comps = GetComponents<MUEntityComponent>();
            for (int i = 0; i < comps.Length; i++)
            {
                comps[i].OnLoadGameObject();
            }
            MUEntityAttachComponent attach = GetComponent<MUEntityAttachComponent>();
            if (attach != null)
            {
                attach.OnLoadRes();
            }
            MUEntityShadowComponent shadow = GetComponent<MUEntityShadowComponent>();
            if (shadow != null)
            {
                shadow.OnLoadRes();
            }
        }

        protected override void onLoadPost()
        {
            base.onLoadPost();
            // Runs after the base post-load work, so the callback sees a fully loaded entity.
            if (mOnLoadResource != null)
            {
                mOnLoadResource();
            }
        }

        protected override void DestoryObject()
        {
            // Material and shadow components are told before the base destroys the object, while
            // it still exists.
            MUEntityMaterialComponent material = GetComponent<MUEntityMaterialComponent>();
            if (material != null)
            {
                material.OnDestroyObject();
            }
            MUEntityShadowComponent shadow = GetComponent<MUEntityShadowComponent>();
            if (shadow != null)
            {
                shadow.OnDestroyObject();
            }
            mBoneLookup = null;
            base.DestoryObject();
        }

        public override void Destroy()
        {
            // Attaches are removed first, while this entity's components still exist.
            removeAllAttach();
            base.Destroy();
        }
        #endregion
    }
}
