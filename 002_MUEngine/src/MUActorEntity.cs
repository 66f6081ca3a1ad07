/*
 * Presents a loaded character model as one scene entity and routes requests for body parts,
 * animation, movement, rotation, acts, mounts, audio and effects to helpers. Visual parts go
 * through a components delegate and Animator work through an anim-player delegate, both created in
 * the constructor. A mount manager is created only on first use. Most other features live in
 * entity components that are fetched with GetComponent and, for some calls, added on demand.
 * onLoadPost wires the helpers to the Animator once the model has loaded, Update ticks the
 * components delegate, and Destroy followed by DestoryObject releases the Animator, the callbacks
 * and the helpers.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using MUEngine.Implement;
using GarlaTor.Implement;
using UnityEngine.Rendering;

namespace MUEngine
{
    /// <summary>
    /// 模型、骨骼、动作、角色 应该显示出来的东西。
    /// 一些相关的渲染功能，
    /// 包含：模型、骨骼、动作、
    /// 动作、位移、旋转、
    /// 移动、状态表现、槽位表现。
    /// </summary>
    public class MUActorEntity : Entity, IDetourSender, IMUActorEntity, IEntity
    {
        /// <summary>
        /// Starts from the engine-wide default. It is stored apart from MoveSpeedPercent, and
        /// nothing in this class multiplies the two together.
        /// </summary>
        private float _moveSpeed = EngineDelegate.DefaultMoveSpeed;

        public bool SelectTop
        {
            get { return _selectTop; }
            set { _selectTop = value; }
        }
        private bool _selectTop = false;


        /// <summary>
        /// Exposes the parts and visuals delegate to code in the same assembly; the public body and
        /// visual methods below forward to the same object.
        /// </summary>
        internal GOEActorComponentsDelegate ComponentsMgr { get { return mActorComponentsMgr; } }
        /// <summary>
        /// Created in the constructor and never reassigned, yet every forwarding method still
        /// checks it for null before use.
        /// </summary>
        private GOEActorComponentsDelegate mActorComponentsMgr;
        /// <summary>
        /// Invoked by DoLoadedAllElements; the class never calls it on its own.
        /// </summary>
        private Action _onLoadedAllElements;

        public Action OnLoadedAllElements
        {
            get { return _onLoadedAllElements; }
            set { _onLoadedAllElements = value; }
        }

        /// <summary>
        /// Null until getMountMgr first runs. onLoadPost only notifies it when a mount call has
        /// already created it.
        /// </summary>
        private GOEActorMountMgr mMountMgr;
        /// <summary>
        /// Bit mask handed to Scene queries such as NearSurface and GetNearPosition. The
        /// constructor sets it to 65535, and SetMoveFlags, addMoveFlags and rmMoveFlags change it.
        /// </summary>
        protected int mMotionAilityFlags;

        internal GOEActorAnimPlayerDelegate AnimPlayer { get { return mAnimPlayer; } }
        /// <summary>
        /// Created in the constructor. Its animation events reach OnAnimCallback, and from there
        /// whatever OnAniEvent currently holds.
        /// </summary>
        private GOEActorAnimPlayerDelegate mAnimPlayer;
        /// <summary>
        /// Recorded by PlayAnimByAnimator only when the anim player exists. It stays 0 until the
        /// first such call.
        /// </summary>
        int mLastPlayTrigger_hash;

        public float MoveSpeed
        {
            get { return _moveSpeed; }

            set { _moveSpeed = value; }
        }

        private float _moveSpeedPercent = 1.0f;

        public float MoveSpeedPercent
        {
            get { return _moveSpeedPercent; }

            set { _moveSpeedPercent = value; }
        }

        /// <summary>
        /// The constructor always adds MUEntityMoveTo, so this getter and the other move accessors
        /// below use it without a null check.
        /// </summary>
        public bool IsMoving
        {
            get { return GetComponent<MUEntityMoveTo>().IsMoving; }
        }

        /// <summary>
        /// Read-only here; the callback is stored on the move component, not on the entity.
        /// </summary>
        public Action MoveToFinishCallback
        {
            get { return GetComponent<MUEntityMoveTo>().MoveToFinishCallback; }
        }

        public bool CombatStateMove
        {
            get { return GetComponent<MUEntityMoveTo>().CombatStateMove; }
            set { GetComponent<MUEntityMoveTo>().CombatStateMove = value; }
        }


        /// <summary>
        /// 实体的移动方向
        /// </summary>
        /// <returns></returns>
        public Vector3 GetMoveDir()
        {
            return GetComponent<MUEntityMoveTo>().GetMoveDir();
        }

        /// <summary>
        /// 实体预计的移动路线，不管有没有真正进行移动
        /// </summary>
        /// <returns></returns>
        public List<Vector3> GetMovePath()
        {
            // Unlike GetMoveDir, this re-adds MUEntityMoveTo if it was removed, so it never
            // dereferences a missing component.
            var moveTo = GetComponent<MUEntityMoveTo>();
            if (moveTo == null) moveTo = AddComponent<MUEntityMoveTo>();
            return moveTo.GetMovePath();
        }

        /// <summary>
        /// 实体当前的路线
        /// </summary>
        /// <returns></returns>
        public List<Vector3> GetCurMovePath()
        {
            var moveTo = GetComponent<MUEntityMoveTo>();
            if (moveTo == null) moveTo = AddComponent<MUEntityMoveTo>();
            return moveTo.GetCurMovePath();
        }

        /// <summary>
        /// 实体当前的目标点
        /// </summary>
        /// <returns></returns>
        public Vector3 GetMoveTargetPos()
        {
            return GetComponent<MUEntityMoveTo>().GetTargetPos();
        }

        /// <summary>
        /// 获得某个点的地貌类型
        /// </summary>
        /// <param name="pos">点</param>
        public bool CheckPositionPlaceType(ref Vector3 pos, ref Place_Type ePlace_Type)
        {
            // The bits are tested in a fixed order: 1 for Land, then 8 for Shallow_Water, then 2
            // for Water. Flags 9 yields Land because bit 1 wins, and flags 10 yields
            // Shallow_Water. Flags 4 matches none of them, so the method returns false and leaves
            // ePlace_Type as the caller passed it.
            bool bFind = false;

            int nFlags = Scene.ExGetFlags(pos);
            if ((nFlags & 1) > 0)
            {
                ePlace_Type = Place_Type.Land;
                bFind = true;
            }
            else
                if ((nFlags & 8) > 0)
                {
                    ePlace_Type = Place_Type.Shallow_Water;
                    bFind = true;
                }
                else
                    if ((nFlags & 2) > 0)
                    {
                        ePlace_Type = Place_Type.Water;
                        bFind = true;
                    }
            return bFind;
        }

        /// <summary>
        /// 给定一个位置，这个位置不管是不是行走区域都确保可以飞行
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool CheckPositionForFly(ref Vector3 pos)
        {
            // The result is true only if all three checks succeed. Because &= on bool does not
            // short-circuit, NearSurface still runs and may move pos even after an earlier step
            // fails. Here the mask passed to the scene is 65535, not this entity's own flags.
            bool bSucc = false;

            //通过射线检测来得道一个角色可飞行的z轴坐标
            bSucc = Scene.CheckPositonByRayCast(ref pos, 65535);

            bSucc &= Scene.IsPositionWalkable(this, pos);
            //将一个给定的点检测到在可飞行范围内的一个点
            bSucc &= Scene.NearSurface(ref pos, 65535);

            return bSucc;
        }

        public bool CheckSurfacePosition(ref Vector3 pos)
        {
            // Unlike CheckPositionForFly, this snaps pos to a surface using the entity's current
            // motion flags.
            return Scene.NearSurface(ref pos, mMotionAilityFlags);
        }

        /// <summary>
        /// 地貌确定之后，执行对应的动画
        /// </summary>
        /// <param name="ePlace_Type"></param>
        public Place_Type PlaceType
        {
            // The new value is stored first. When NeedCheckPositionWhenPlaceChang is true, the
            // current position is snapped to a surface, and Position is written back only if the
            // snap succeeded. Otherwise the entity stays where it was.
            set
            {
                m_ePlace_Type = value;
                Vector3 pos = Position;
                if (m_bNeedCheckPositionWhenPlaceChange && this.CheckSurfacePosition(ref pos))
                {
                    Position = pos;
                }
            }

            get { return m_ePlace_Type; }
        }

        /// <summary>
        /// Gates the surface snap in the PlaceType setter. The height-type and offset values below
        /// are only stored and returned by this class.
        /// </summary>
        public bool NeedCheckPositionWhenPlaceChang { get { return m_bNeedCheckPositionWhenPlaceChange; } set { m_bNeedCheckPositionWhenPlaceChange = value; } }
        public Check_Height_Type CheckHeightType { get { return m_eCheckHeightType; } set { m_eCheckHeightType = value; } }
        public float HeightOffset { get { return m_fHeightOffset; } set { m_fHeightOffset = value; } }
        public float ConstHeightOffset { get { return m_fConstHeightOffset; } set { m_fConstHeightOffset = value; } }

        Place_Type m_ePlace_Type = Place_Type.Land;
        bool m_bNeedCheckPositionWhenPlaceChange = true;
        Check_Height_Type m_eCheckHeightType = Check_Height_Type.WALKSURFACE;
        float m_fHeightOffset;
        float m_fConstHeightOffset;

        public override bool CheckAndSetPosition(ref Vector3 pos)
        {
            if (base.CheckAndSetPosition(ref pos))
            {
                return true;
            }
            return false;
        }

        public bool CheckPosition(ref Vector3 pos)
        {
            // Ray-casts with the entity's own motion mask through MURoot.Scene and may adjust pos
            // in place.
            return MURoot.Scene.CheckPositonByRayCast(ref pos, GetMotionAilityFlags());
        }

        /// <summary>
        /// 旋转是否以面向轴矢量旋转
        /// </summary>
        private bool rotateUp = false;
        /// <summary>
        /// 旋转是否以面向轴矢量旋转
        /// </summary>
        public bool RotateUpVector
        {
            get
            {
                return rotateUp;
            }
            set
            {
                rotateUp = value;
            }
        }

        /// <summary>
        /// 用于慢速旋转实现
        /// </summary>
        private Implement.MUEntityRotation rotationComponent = null;

        /// <summary>
        /// 慢速旋转组件
        /// </summary>
        private MUEntityRotation RotationComponent
        {
            get
            {
                // The lookup is repeated on every access while no component exists, so the cache
                // fills once StartSmoothRotation adds one.
                if (rotationComponent == null)
                    rotationComponent = GetComponent<MUEntityRotation>();
                return rotationComponent;
            }
            set { rotationComponent = value; }
        }


        /// <summary>
        /// 是否平滑旋转
        /// </summary>
        public bool RotateSmooth { get; set; }


        /// <summary>
        /// Fallback speed used when a StartSmoothRotation overload receives a negative speed. The
        /// uniform flag is copied to the component by the quaternion overload only.
        /// </summary>
        private float rotationSpeed = 0.3f;
        private bool isRotationSpeedUniform = true;

        public float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }
        public bool IsRotationSpeedUniform
        {
            get { return isRotationSpeedUniform; }
            set { isRotationSpeedUniform = value; }
        }




        /// <summary>
        /// 包含插值的最终状态
        /// </summary>
        public Quaternion RealRotation
        {
            // While a smooth rotation is running, this returns its target instead of the current
            // interpolated Rotation. Logic that needs the final facing can therefore read it
            // mid-turn. With RotateSmooth off, or before the component has begun, it equals
            // Rotation.
            get
            {
                Quaternion rotation = Rotation;
                if (RotateSmooth && RotationComponent != null && RotationComponent.IsBegin)
                    rotation = RotationComponent.Target;
                return rotation;
            }
        }
        /// <summary>
        /// 动画播放器
        /// </summary>
        public Animator Animator
        {
            get { return _animator; }
        }
        /// <summary>
        /// 移动是否有动画,直接堆代码以防调用错误
        /// </summary>
        public bool IgnoreMoveAnimation { get; set; }

        private float _aniSpeed = 1.0f;
        /// <summary>
        /// 动画播放速度
        /// </summary>
        public float AnimationSpeed
        {
            get { return _aniSpeed; }
            // Does nothing when the value is unchanged. Otherwise it applies the speed to the
            // Animator if one is loaded, stores it for RestartAnimation, and pushes it to attached
            // actor entities. Each of those runs this same setter, so the speed spreads down
            // nested attachments.
            set
            {
                if (_aniSpeed != value)
                {
                    if (_animator != null)
                    {
                        _animator.speed = value;
                    }
                    _aniSpeed = value;

                    // The attach component is looked up lazily and cached, and the same field is
                    // shared with RestartAnimation.
                    if (attachComponet == null)
                        attachComponet = GetComponent<MUEntityAttachComponent>();
                    if (attachComponet != null)
                    {
                        attachComponet.WalkAttaches<float>(SetAttachesSpeed_Impl, value);
                    }
                }
            }

        }

        /// <summary>
        /// RestartAnimation resets each live state in this list to _aniSpeed and then empties the
        /// list.
        /// </summary>
        List<AnimationState> _playingStates = new List<AnimationState>();

        UnityEngine.Animator _animator;
        MUEntityAttachComponent attachComponet;

        /// <summary>
        /// Backing value of ClientDetour; this class only stores it.
        /// </summary>
        private bool _detour = false;

        /// <summary>
        /// 记录当前位置地貌类型信息
        /// 默认地面
        /// </summary>
        private int m_curPosFlags = 1;
        /// <summary>
        /// Position at which flags were last queried, so updateFlags can skip the scene query while
        /// the entity stays in place.
        /// </summary>
        private Vector3 m_LastTestPos = Vector3.zero;

        public MUActorEntity()
            : base()
        {
            // Added before anything else so that the move accessors can call
            // GetComponent<MUEntityMoveTo>() without checking for null.
            AddComponent<MUEntityMoveTo>();
            mMotionAilityFlags = 65535;

            mActorComponentsMgr = new GOEActorComponentsDelegate();

            mAnimPlayer = new GOEActorAnimPlayerDelegate();

            // Events raised by the anim player go first to OnAnimCallback, which then calls
            // OnAniEvent. Assigning OnAniEvent later therefore reroutes events without rewiring
            // the player.
            mAnimPlayer.OnAniEventFunc = OnAnimCallback;

            // The default handler is OnAniEventFunc, which plays step sounds. Replacing OnAniEvent
            // replaces that behaviour unless the new handler calls it.
            this.mOnAniEvent = OnAniEventFunc;

            mEntityType = EntityType.ActorEntity;

        }

        /// <summary>
        /// Callback for WalkAttaches. Attachments that are not actor entities are skipped, and
        /// actor entities take the speed through their own setter, which recurses further down.
        /// </summary>
        void SetAttachesSpeed_Impl(Entity ent, float val)
        {
            if (ent is MUActorEntity)
            {
                (ent as MUActorEntity).AnimationSpeed = val;
            }
        }

        protected override void OnLoadRes(string name)
        {
            base.OnLoadRes(name);
        }

        /// <summary>
        /// Reads OnAniEvent on every event, so the handler is always the one assigned most
        /// recently, and null is tolerated.
        /// </summary>
        private void OnAnimCallback(string aniname)
        {
            if (OnAniEvent != null)
            {
                OnAniEvent(aniname);
            }
        }

        private Action<string> mOnAniEvent;
        public Action<string> OnAniEvent { get { return mOnAniEvent; } set { mOnAniEvent = value; } }

        /// <summary>
        /// Runs the caller's completion callback first. After that, a ghost component, if present,
        /// re-fetches its mesh filter so that it uses the meshes that have just loaded.
        /// </summary>
        public void DoLoadedAllElements()
        {
            if (OnLoadedAllElements != null)
            {
                OnLoadedAllElements();
            }

            var ghost = GetComponent<MUEntityGhost>();
            if (ghost != null)
            {
                ghost.ReGetMeshFilter();
            }
        }

        protected override void onLoadPost()
        {
            BuildBoneLookup();              //角色资源加载完成把角色骨骼点的缓存（字典）建立，根据获得的骨骼名字 匹配到骨骼实例
            // Priority is copied before the load-done sequence starts. OnMeshLoaded is passed in
            // so that the delegate can switch Animator culling once its meshes are ready.
            mActorComponentsMgr.Priority = this.Priority;
            mActorComponentsMgr.OnEntityLoadDoneBegin(this, OnMeshLoaded);

            if (mMountMgr != null)
            {
                mMountMgr.OnLoadDone();
            }

            // The Animator is taken from the root GameObject only. If none is found, the anim
            // player is never told the load finished and the culling changes are skipped.
            _animator = GameObject.GetComponent<Animator>();

            if (_animator != null)
            {
                if (mAnimPlayer != null)
                {
                    // These weights match AnimatorMaskType.over in SetAnimatorMask: layer 1 off
                    // and layer 2 fully on.
                    mAnimPlayer.SetLayerWeight(1, 0);
                    mAnimPlayer.SetLayerWeight(2, 1);

                    mAnimPlayer.OnEntityLoadDone(_animator, this);
                }

                // Both branches start the Animator in AlwaysAnimate. OnMeshLoaded later switches
                // it to CullUpdateTransforms.
                SkinnedMeshRenderer skinmesh = GameObject.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinmesh == null)
                    _animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                else
                {
                    _animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                }
            }
            // The base post-load step runs between the delegate's begin and end calls, so the
            // delegate finishes only after the base entity has completed its own load handling.
            base.onLoadPost();
            mActorComponentsMgr.OnEntityLoadDoneEnd();
        }

        private void OnMeshLoaded()
        {
            if (_animator != null)
            {
                // Once meshes exist, the Animator may skip transform updates while the entity is
                // off-screen.
                _animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
            }
        }




        /// <summary>
        /// Pause and Restart handle the same three parts in the same order: animation, acts and
        /// movement, each after the base call.
        /// </summary>
        public override void Pause()
        {
            base.Pause();

            PauseAnimation();

            PauseAct();

            PauseMove();
        }


        public override void Update()
        {
            base.Update();

            // The layer tick runs before the components delegate on each frame.
            UpdateLayerTick();
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.Update();
            }
        }

        public override void Restart()
        {
            base.Restart();
            RestartAnimation();

            RestartAct();

            RestartMove();
        }

        public override void Destroy()
        {
            // With no exclude set, every act component on the entity is stopped.
            StopAct();

            MUEntityFootPrint fp = GetComponent<MUEntityFootPrint>();
            if (fp != null)
            {
                fp.OnDestroy();
            }

            // Visibility is forced back on before teardown, so a hidden entity is released in the
            // visible state.
            if (!RenderVisible)
            {
                RenderVisible = true;
            }

            if (!LogicVisible)
            {
                LogicVisible = true;
            }

            // The Animator is disabled and the reference dropped. DestoryObject then finds it null
            // and skips its own culling reset.
            if (_animator != null)
            {
                _animator.enabled = false;
                _animator = null;
            }
            // Every user movement callback is cleared so that the destroyed entity no longer holds
            // handlers set by callers. OnCollision and OnAniEvent are not cleared here.
            OnUserMoveCurve = null;
            OnUserStopCurve = null;
            OnCloseToGround = null;
            OnUserMoveTo = null;
            OnUserStopMove = null;
            OnUserBeginMove = null;
            OnUserJumpTo = null;

            base.Destroy();

        }

        protected override void DestoryObject()
        {
            // The anim player is torn down before the base object is destroyed.
            if (mAnimPlayer != null)
            {
                mAnimPlayer.OnDestroy();
            }

            // The base object is destroyed only for non-virtual entities. Attachments and the
            // components delegate are released in both cases.
            if (!IsVirtual)
            {
                base.DestoryObject();
            }

            removeAllAttach();

            if (_animator != null)
            {
                // Culling is returned to AlwaysAnimate before the reference is dropped.
                _animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                _animator = null;
            }

            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.OnDestroy();
            }

            // Clearing the cache makes GetAnimationClipController look the component up again.
            mAniClipController = null;
        }


        protected override void OnUpdateRenderVisibleImpl(bool visible)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.OnSetRenderVisible(visible);
            }
        }
        /// <summary>
        /// Override hook called by the base entity; forwarding it lets the anim player apply the
        /// enable state.
        /// </summary>
        protected override void OnSetAnimatorEnable(bool enabled)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.OnSetAnimatorEnable(enabled);
            }
        }

        public void HeadFaceToTarget(string head_bonename, Transform target)
        {
            // Adds the face-to component on first use. ClearHeadFaceToTarget only looks it up and
            // does not add it.
            GOEActorFaceTo comp = (GOEActorFaceTo)GameObjectUtil.GetOrAddBaseComponent<GOEActorFaceTo>(this);
            comp.SetupFaceTarget(head_bonename, target);
        }

        public void ClearHeadFaceToTarget()
        {
            GOEActorFaceTo comp = GetComponent<GOEActorFaceTo>();
            comp.ClearFaceTarget();
        }

        #region Body&Visual Components

        public void AddPlayerComponent(int type, string resName)
        {
            if (mActorComponentsMgr != null)
            {
                // The integer is cast straight to EPlayerElement, so the caller passes the enum's
                // numeric value.
                mActorComponentsMgr.AddPlayerComponent((EPlayerElement)type, resName);
            }
        }

        bool mIsReceiveShadow;
        public bool IsReceiveShadow { get { return mIsReceiveShadow; } }

        /// <summary>
        /// 交给引擎设置接受阴影
        /// 因为setMaterialByIdx会改变自身的Materal，自己修改mat的properties
        /// 自己修改的mat的properties会被Engine覆盖，所以由Engine统一设置
        /// </summary>
        public void SetReceiveShadow(bool receive)
        {
            // The flag is stored before RefreshShadowLevel runs, so the refresh can read the new
            // value through IsReceiveShadow.
            mIsReceiveShadow = receive;
            RefreshShadowLevel();
        }

        public void ForceLOD(int lod)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.ForceLOD(lod);
            }
        }

        public void SetLodGroupEnable(bool lod_enable)
        {
            // Returns early when there is no game object.
            if (!BGameObj || GameObject == null)
                return;

            // GetComponentsInChildren without includeInactive returns only LOD groups on active
            // objects, so groups under inactive children keep their current state.
            var lod_compos = this.GameObject.GetComponentsInChildren<LODGroup>();
            if (lod_compos == null || lod_compos.Length == 0)
                return;
            foreach (var lod in lod_compos)
            {
                lod.enabled = lod_enable;
            }
        }

        public void ChangeFace(string face_types, string strs, int CurType = -1)
        {
            // Both strings are colon-separated lists read pairwise by index. For example "1:3"
            // with "0.5:0.2" gives types [1, 3] and strengths [0.5, 0.2]. The loop runs over the
            // type count, so the value list needs at least that many entries. Any extra values
            // stay 0 in the float array. int.Parse and float.Parse throw on text that is not
            // numeric.
            string[] types = face_types.Split(':');
            string[] valueStrs = strs.Split(':');
            int[] face_typearr = new int[types.Length];
            float[] strArr = new float[valueStrs.Length];
            for (int i = 0; i < types.Length; i++)
            {
                face_typearr[i] = int.Parse(types[i]);
                strArr[i] = float.Parse(valueStrs[i]);
            }
            MakeFace(face_typearr, strArr, CurType);
        }

        void MakeFace(int[] face_types, float[] strs, int CurType)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.MakeFace(face_types, strs, CurType);
            }
        }
        public void ChangeFaceTex(string tex_types, string ids, string clrs)
        {
            // Each of the three colon-separated lists is parsed on its own, and their lengths are
            // not compared here. For example "2:5" with "10:11" and two hex colours yields two
            // types, two IDs and two colours.
            string[] types = tex_types.Split(':');
            string[] textureIDStrs = ids.Split(':');
            string[] colorStrs = clrs.Split(':');

            int[] tex_typearr = new int[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                tex_typearr[i] = int.Parse(types[i]);
            }

            int[] textureIDArr = new int[textureIDStrs.Length];
            for (int i = 0; i < textureIDStrs.Length; i++)
            {
                textureIDArr[i] = int.Parse(textureIDStrs[i]);
            }

            Color[] clrArr = new Color[colorStrs.Length];

            for (int i = 0; i < clrArr.Length; i++)
            {
                clrArr[i] = MathUtil.HexToColor(colorStrs[i]);
            }

            MakeFaceTex(tex_typearr, textureIDArr, clrArr);
        }

        void MakeFaceTex(int[] tex_types, int[] ids, Color[] clrs)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.MakeFaceTex(tex_types, ids, clrs);
            }
        }




        public void ChangeHairColor(string clr1, string clr2, string clr3, string clr4)
        {
            // The four hex strings map in order to slots 0 to 3 of the colour array passed to the
            // delegate.
            Color[] clrs = new Color[4];
            clrs[0] = MathUtil.HexToColor(clr1);
            clrs[1] = MathUtil.HexToColor(clr2);
            clrs[2] = MathUtil.HexToColor(clr3);
            clrs[3] = MathUtil.HexToColor(clr4);

            ChangeHairColor(clrs);
        }

        public void ChangeHairColor(Color[] clrs)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.ChangeHairColor(clrs);
            }
        }

        public void ChangeSelfHoldMeshColor(string clr1, string clr2, string clr3, string clr4)
        {
            // Same four-slot conversion as ChangeHairColor, but sent to the delegate's self-hold
            // mesh colouring.
            Color[] clrs = new Color[4];
            clrs[0] = MathUtil.HexToColor(clr1);
            clrs[1] = MathUtil.HexToColor(clr2);
            clrs[2] = MathUtil.HexToColor(clr3);
            clrs[3] = MathUtil.HexToColor(clr4);

            ChangeSelfHoldMeshColor(clrs);
        }

        public void ChangeSelfHoldMeshColor(Color[] clrs)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.ChangeSelfHoldMeshColor(clrs);
            }
        }

        /// <summary>
        /// An empty bind point is passed through unchanged; this class does not interpret it.
        /// </summary>
        public void AddComponentEffect(EPlayerElement type, string res_name, string bd_pt = "")
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.AddComponentEffect(type, res_name, bd_pt);
            }
        }

        public void DelComponentEffect(EPlayerElement type, string res_name)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.DelComponentEffect(type, res_name);
            }
        }
        public void ClearComponentEffect(EPlayerElement type)
        {
            if (mActorComponentsMgr == null)
            {
                return;
            }

            mActorComponentsMgr.ClearComponentEffect(type);
        }
        /// <summary>
        /// Returns null when the components delegate is missing, as well as whenever the delegate
        /// has nothing for that type.
        /// </summary>
        public IMUActorElement GetPlayerComponent(EPlayerElement type)
        {
            if (mActorComponentsMgr == null)
            {
                return null;
            }

            return mActorComponentsMgr.GetPlayerComponent(type);
        }

        /// <summary>
        /// 设置部件可见
        /// </summary>
        /// <param name="ele_type"></param>
        /// <param name="vis"></param>
        public void SetComponentVisible(EPlayerElement ele_type, bool vis)
        {
            if (mActorComponentsMgr == null)
                return;
            mActorComponentsMgr.SetComponentVisible(ele_type, vis);
        }


        /// <summary>
        /// 获取action的可替换的material数组
        /// </summary>
        /// <returns></returns>
        public Renderer[] GetRenderCanReplaceShader()
        {
            if (mActorComponentsMgr == null)
            {
                return null;
            }

            return mActorComponentsMgr.GetRenderCanReplaceShader();
        }

        public void RemovePlayerComponent(EPlayerElement type)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.RemovePlayerComponent(type);
            }
        }

        public void ChangeComponentColor(int type, Color color, int index)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.ChangeComponentColor((EPlayerElement)type, color, index);
            }
        }

        /// <summary>
        /// Converts the hex string with MathUtil.HexToColor and then follows the same path as
        /// ChangeComponentColor.
        /// </summary>
        public void ChangeComponentColorStr(int type, string hexStr, int idx)
        {
            ChangeComponentColor(type, MathUtil.HexToColor(hexStr), idx);
        }

        protected override void OnSetMaterialByIdx(int index)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.SetMaterialByIdx(index);
            }
        }

        internal override void OnSetShadowLevel(ShadowLevel shadow_lvl)
        {
            // The base shadow handling runs first, and then the delegate applies the level to the
            // actor's parts.
            base.OnSetShadowLevel(shadow_lvl);
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.SetShadowLevel(shadow_lvl);
            }
        }

        /// <summary>
        /// Does not call base.SetLayer; the layer is applied only through the components delegate.
        /// </summary>
        public override void SetLayer(int layer)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.SetLayer(layer);
            }
        }
        public override void SetEffectOrderInLayer(int order)
        {
            if (mActorComponentsMgr != null)
            {
                mActorComponentsMgr.SetEffectOrderInLayer(order);
            }
        }

        #endregion

        #region Mount Components

        /// <summary>
        /// Lazy creator used by every Mount method, so even a query such as GetParentMount creates
        /// the manager when it does not yet exist.
        /// </summary>
        private GOEActorMountMgr getMountMgr()
        {
            if (mMountMgr == null)
            {
                mMountMgr = new GOEActorMountMgr(this);
            }

            return mMountMgr;
        }

        public void MountAttachPlayer(MUActorEntity actor_entity, string bd_name)
        {
            getMountMgr().AttachPlayer(actor_entity, bd_name);

        }

        public void MountRemovePlayer(MUActorEntity actor_entity)
        {
            getMountMgr().RemovePlayer(actor_entity);
        }

        public void MountClear()
        {
            getMountMgr().Clear();
        }

        public void OnAttachMount(MUActorEntity parent_mount)
        {
            getMountMgr().OnAttachParentMount(parent_mount);
        }

        public MUActorEntity GetParentMount()
        {
            return getMountMgr().GetParentMount();
        }

        public bool ClientDetour
        {
            get { return _detour; }
            set { _detour = value; }
        }

        /// <summary>
        /// Also pushes the mask to the current mount set by SetCurrentMount, so rider and mount
        /// share movement flags. That mount passes it on to its own mount in turn.
        /// </summary>
        public void SetMoveFlags(int flag)
        {
            mMotionAilityFlags = flag;

            if (mountEntity != null)
                mountEntity.SetMoveFlags(flag);
        }

        public int GetMotionAilityFlags()
        {
            return mMotionAilityFlags;
        }

        /// <summary>
        /// Pause and restart check for the move component, unlike most other move forwards.
        /// </summary>
        public void PauseMove()
        {
            MUEntityMoveTo moveto = GetComponent<MUEntityMoveTo>();
            if (moveto != null)
            {
                moveto.PauseMove();
            }
        }

        public void RestartMove()
        {
            MUEntityMoveTo moveto = GetComponent<MUEntityMoveTo>();
            if (moveto != null)
            {
                moveto.RestartMove();
            }
        }

        /// <summary>
        /// Does nothing unless a slerp component has already been added by MoveSlerp.
        /// </summary>
        public void StopSlerp()
        {
            GOEEntitySlerpMove comp = GetComponent<GOEEntitySlerpMove>();
            if (comp == null)
            {
                return;
            }
            comp.Stop();
        }

        public void MoveSlerp(Vector3 end, float time, Action onReach)
        {
            // Gets or adds the slerp component, so repeated calls reuse one component.
            GOEEntitySlerpMove comp = (GOEEntitySlerpMove)GameObjectUtil.GetOrAddBaseComponent<GOEEntitySlerpMove>(this);
            comp.Move(end, time, onReach);
        }

        public Vector3 GetCurveTarget(Vector3 pos, Vector3 beginSpeed, Vector3 accSpeed, ref float duration)
        {
            // Adds the curve component if missing. duration is passed by reference, so the
            // component may change the caller's value.
            GOEEntityCurveMove comp = (GOEEntityCurveMove)GameObjectUtil.GetOrAddBaseComponent<GOEEntityCurveMove>(this);
            return comp.GetCurveTarget(pos, beginSpeed, accSpeed, ref duration);
        }

        /// <summary>
        /// </summary>
        /// <param name="beginSpeed"></param>
        /// <param name="duration"></param>
        public void MoveLinear(Vector3 beginSpeed, float duration, Action onReach)
        {
            // MoveLinear and MoveCurve add the curve component on demand. The query and pause
            // methods below return neutral values or do nothing without adding it.
            GOEEntityCurveMove comp = GetComponent<GOEEntityCurveMove>();
            if (comp == null)
            {
                comp = AddComponent<GOEEntityCurveMove>();
            }
            comp.MoveLinear(beginSpeed, duration, onReach);
        }

        public void MoveCurve(Vector3 beginSpeed, Vector3 accSpeed, float duration, Action onReach)
        {
            GOEEntityCurveMove comp = GetComponent<GOEEntityCurveMove>();
            if (comp == null)
            {
                comp = AddComponent<GOEEntityCurveMove>();
            }
            comp.MoveCurve(beginSpeed, accSpeed, duration, onReach);
        }

        public float GetCurveDuration()
        {
            GOEEntityCurveMove comp = GetComponent<GOEEntityCurveMove>();
            if (comp == null)
            {
                return 0;
            }
            return comp.GetCurveDuration();
        }

        /// <summary>
        /// Returns Vector3.zero and leaves duration unchanged when no curve component exists.
        /// </summary>
        public Vector3 SyncCurveSpeed(ref float duration)
        {
            GOEEntityCurveMove comp = GetComponent<GOEEntityCurveMove>();
            if (comp == null)
            {
                return Vector3.zero;
            }
            return comp.SyncCurveSpeed(ref duration);
        }

        public Vector3 GetCurveSpeed()
        {
            GOEEntityCurveMove comp = GetComponent<GOEEntityCurveMove>();
            if (comp == null)
            {
                return Vector3.zero;
            }

            return comp.GetCurveSpeed();
        }

        public void PauseCurveMove()
        {
            GOEEntityCurveMove comp = GetComponent<GOEEntityCurveMove>();
            if (comp == null)
            {
                return;
            }
            comp.PauseMove();
        }

        public void ResumeCurveMove()
        {
            GOEEntityCurveMove comp = GetComponent<GOEEntityCurveMove>();
            if (comp == null)
            {
                return;
            }
            comp.ResumeMove();
        }

        public void RotateAngle(float degree)
        {
            // Rotates the camera's forward vector, not the entity's, by the given degrees about
            // the world Y axis. It then drops the vertical part and normalizes the result. With
            // the camera looking along +Z, degree 90 gives +X as the new orientation.
            Matrix4x4 mat = new Matrix4x4();
            mat.SetTRS(Vector3.zero, Quaternion.Euler(0, degree, 0), Vector3.one);
            Vector3 old = MURoot.MUCamera.Camera.transform.forward;
            Vector3 dir = mat.MultiplyVector(old);
            dir.y = 0;
            dir.Normalize();
            Orientation = dir;
        }

        public void MoveDir(float degree)
        {
            // The second argument is always 0f.
            GetComponent<MUEntityMoveTo>().MoveDir(degree, 0f);
        }

        public void StopMoveDir()
        {
            GetComponent<MUEntityMoveTo>().StopMoveDir();
        }

        public void OnJumpEnd(bool bReached)
        {
            GetComponent<MUEntityMoveTo>().OnJumpEnd(bReached);
        }

        public void MoveStraight(Vector3 end, float speed=-1.0f, bool keeFace = false, bool keepAni = false, Action onReach = null)
        {
            GetComponent<MUEntityMoveTo>().MoveStraight(end, speed, keeFace, keepAni, onReach);
        }

        public void MoveStraightByTime(Vector3 end, float time, bool keeFace, bool keepAni)
        {
            GetComponent<MUEntityMoveTo>().MoveStraightByTime(end, time, keeFace, keepAni);
        }


        public List<Vector3> MoveTo(Vector3 pos, System.Action onReach = null)
        {
            // Adds the move component if it is missing, then returns the path the component plans.
            // The third argument is always 0f.
            MUEntityMoveTo comp = GetComponent<MUEntityMoveTo>();
            if (comp == null)
            {
                comp = AddComponent<MUEntityMoveTo>();
            }
            return comp.MoveTo(pos, onReach, 0f);
        }

        public void MoveTo(List<Vector3> path, Action onReach)
        {

            GetComponent<MUEntityMoveTo>().MoveTo(path, onReach);

        }

        /// <summary>
        /// The default distance is 1.0; onClose is handed to the move component together with that
        /// distance.
        /// </summary>
        public List<Vector3> MoveClose(Vector3 pos, Action onClose, float dis = 1.0f)
        {
            return GetComponent<MUEntityMoveTo>().MoveClose(pos, onClose, dis);
        }

        public void StopMove()
        {
            MUEntityMoveTo comp = GetComponent<MUEntityMoveTo>();
            if (comp == null)
            {
                return;
            }
            comp.StopMove();
        }


        public List<Vector3> MoveToScreenAndGetNear(float x, float y, Action onReach = null)
        {
            return GetComponent<MUEntityMoveTo>().MoveToScreenAndGetNear(x, y, onReach);
        }

        public bool ScreenToWorldPos(float x, float y, ref Vector3 vPos)
        {
            // vPos starts as the entity's position. It is overwritten by a terrain hit, or in the
            // fallback by the nearest reachable point or a path point.
            bool bSucc = false;

            vPos = Position;
            Vector3 screenV3 = new Vector3(x, y, 0);

            if (!Scene.GetIntersectTerrainPos(screenV3, ref vPos))
            {
                //水面
                Ray ray = MURoot.MUCamera.Camera.ScreenPointToRay(screenV3);
                // Intersects the camera ray with the horizontal plane at the entity's height. For
                // example, with a camera at y=20, the entity at y=2 and ray direction y=-0.5,
                // t=36, which lands 36 units along the ray.
                float t = (Position.y - ray.origin.y) / ray.direction.y;
                Vector3 interscetPos = ray.origin + ray.direction * t;
                // Snaps the plane hit to the nearest point this entity can use, then plans a path
                // to it.
                Scene.getNearestPoint(interscetPos, out vPos, this);

                List<Vector3> paths;
                Scene.GetPathsNew(this, Position, vPos, out paths);



                // With more than two path points, the result is the second-to-last point and the
                // call succeeds. Otherwise the method returns false while vPos still holds the
                // nearest point.
                if (paths.Count > 2)
                {
                    vPos = paths[paths.Count - 2];
                    bSucc = true;
                }

            }
            else
            {
                bSucc = true;
            }

            return bSucc;
        }


        /// <summary>
        /// On failure vPos is left unchanged; on success it receives the adjusted target. The scene
        /// call uses the entity's own motion flags.
        /// </summary>
        public bool GetNearestPoint(Vector3 vTagetPos, ref Vector3 vPos)
        {
            if (Scene.GetNearPosition(ref vTagetPos, mMotionAilityFlags, 4, 2))
            {
                vPos = vTagetPos;
                return true;
            }

            return false;
        }

        public void FollowServerPos(float startx, float starty, float startz, float endx, float endy, float endz)
        {
            // Packs the six coordinates into start and end vectors and hands them to the move
            // component with no callback.
            GetComponent<MUEntityMoveTo>().MovePos(new Vector3(startx, starty, startz), new Vector3(endx, endy, endz), null);
        }

        public void MoveToPath(Vector3[] path)
        {
            // The array is copied into a new list before it is passed on.
            MoveTo(new List<Vector3>(path), null);
        }

        public void MoveToPathCallback(Vector3[] path, Action onReach)
        {
            MoveTo(new List<Vector3>(path), onReach);
        }

        public void CopyHumanPath()
        {

            MUActorEntity humanActor = GetParentMount();
        }

        public void MoveTo(float x, float y, float z)
        {
            MoveTo(x, y, z, null);
        }

        public void AdjustActorRotation()
        {
            GetComponent<MUEntityMoveTo>().AdjustRotate();
        }

        public void MoveToCallBack(float x, float y, float z, Action onReach)
        {
            MoveTo(x, y, z, onReach);
        }

        /// <summary>
        /// Converts the planned path into an array for callers that need one.
        /// </summary>
        public Vector3[] MoveToRePath(float x, float y, float z, Action onReach = null)
        {
            return MoveTo(x, y, z, onReach).ToArray();
        }

        /// <summary>
        /// Shared by the public coordinate wrappers. It returns the path planned by the move
        /// component.
        /// </summary>
        internal List<Vector3> MoveTo(float x, float y, float z, Action onReach)
        {
            return GetComponent<MUEntityMoveTo>().MoveTo(x, y, z, onReach);
        }


        public void MoveToScreen(float x, float y)
        {
            MoveToScreen(x, y, null);
        }

        public void MoveToScreenCallback(float x, float y, Action onReach)
        {
            MoveToScreen(x, y, onReach);
        }

        public Vector3[] MoveToScreenRePath(float x, float y, Action onReach = null)
        {
            return MoveToScreen(x, y, onReach).ToArray();
        }
        /// <summary>
        /// Shared by the public screen wrappers; returns the path planned for the screen point.
        /// </summary>
        internal List<Vector3> MoveToScreen(float x, float y, Action onReach)
        {
            return GetComponent<MUEntityMoveTo>().MoveToScreen(x, y, onReach);
        }

        #endregion

        #region Act Routines

        public long PlayActRetGUID(string name)
        {
            // Plays with ActType.None and speed 1.
            return PlayActRetGUID(name, ActType.None, 1);
        }
        public long PlayActRetGUID(string name, ActType mask, float speed)
        {
            // Returns -1 when the act was refused. StopActByGUID ignores values of 0 or below, so
            // that result can be passed back safely.
            MUEntityAct comp = PlayAct(name, (int)mask, speed);

            if (comp == null)
            {
                return -1;
            }

            return comp.GUID;
        }

        public MUEntityAct PlayAct(string name)
        {
            return PlayAct(name, 0, 1);
        }

        public MUEntityAct PlayAct(string name, int mask, float speed)
        {
            // If a render-visibility component exists and reports acts as disabled, nothing is
            // played and null is returned.
            MUEntityRenderVisibleComponent visibleCom = GetComponent<MUEntityRenderVisibleComponent>();
            if (visibleCom != null)
            {
                if (!visibleCom.IsACTEnable())
                    return null;
            }

            // A fresh act instance is obtained for the name and attached. Its speed is set before
            // BeginPlay starts it.
            MUEntityAct comp = MUEntityAct.GetActInstance(name);

            AddComponent(comp);

            comp.ActSpeed = speed;

            comp.BeginPlay(name);

            return comp;
        }

        public void PlayActWithoutRet(string name)
        {
            PlayActWithoutRet(name, ActType.None, 1);
        }
        /// <summary>
        /// Same steps as PlayAct, but the act component is not returned.
        /// </summary>
        public void PlayActWithoutRet(string name, ActType mask, float speed)
        {
            MUEntityRenderVisibleComponent visibleCom = GetComponent<MUEntityRenderVisibleComponent>();
            if (visibleCom != null)
            {
                if (!visibleCom.IsACTEnable())
                    return;
            }

            MUEntityAct comp = MUEntityAct.GetActInstance(name);
            AddComponent(comp);

            comp.ActSpeed = speed;

            comp.BeginPlay(name);

        }

        public void PreLoadAct(string name, Action callback = null)
        {
            MUEntityAct act;
            MUEntityAct[] acts = GetComponents<MUEntityAct>();
            // The editor check uses the first act only when it is disabled. In all other cases a
            // new instance is obtained and attached.
            if (MURoot.IsEditor && acts.Length > 0 && !acts[0].Enable)//编辑器情况下不回收对象
                act = acts[0];
            else
            {
                act = MUEntityAct.GetActInstance(name);
                AddComponent(act);
            }
            // If the act already carries this name it is stopped and the callback runs at once.
            // Otherwise the act only preloads the name and the callback is handed to it.
            if (act.ActName != name)
                act.OnlyPreLoad(name, callback);
            else
            {
                act.Stop();
                if (callback != null)
                    callback();
            }
        }
        public void PauseAct()
        {
            MUEntityAct[] comps = GetComponents<MUEntityAct>();
            foreach (var comp in comps)
            {
                comp.Pause();
            }
        }

        public void RestartAct()
        {
            MUEntityAct[] comps = GetComponents<MUEntityAct>();
            foreach (var comp in comps)
            {
                // Acts whose life is over are left alone; only the others are restarted.
                if (!comp.LifeOver)
                {
                    comp.Restart();
                }
            }
        }

        public float GetActLifeTime(string name)
        {
            MUEntityAct[] comps = GetComponents<MUEntityAct>();
            for (int i = 0; i < comps.Length; ++i)
            {
                if (comps[i].ActName == name)
                {
                    // Uses the first act with a matching name. For example a lifetime of 5.0 at
                    // local time 3.5 gives 1.5, and local time 6.0 is clamped to 0. No match also
                    // gives 0.
                    return Math.Max(comps[i].LiftTime - comps[i].LocalTime, 0.0f);
                }
            }

            return 0.0f;
        }

        public void StopActByGUID(long guid)
        {
            // Zero and negative IDs, including the -1 from a refused PlayActRetGUID, are ignored.
            if (guid <= 0)
                return;

            // Without a game object the lookup is skipped.
            if (!BGameObj)
                return;

            MUEntityAct act = GetComponent<MUEntityAct>(guid);
            if (act == null)
            {
                return;
            }

            act.Stop();
        }

        public void StopAct(string name)
        {
            MUEntityAct[] comps = GetComponents<MUEntityAct>();
            // Stops every act with the name, not only the first one found.
            foreach (var comp in comps)
            {
                if (comp.ActName == name)
                {
                    comp.Stop();
                }
            }
        }

        public void StopAct(HashSet<string> exclude = null)
        {
            MUEntityAct[] comps = GetComponents<MUEntityAct>();
            foreach (var comp in comps)
            {
                // A null set stops all acts. Otherwise acts whose names are in the set keep
                // running.
                if (exclude == null || !exclude.Contains(comp.ActName))
                {
                    comp.Stop();
                }
            }
        }

        /// <summary>
        /// Created on the first InitSoundInfo call and reinitialized on later ones. OnAniEventFunc
        /// plays step sounds only once it exists.
        /// </summary>
        private StepSoundPlayer mSoundPlr = null;
        public void InitSoundInfo(int actor_type)
        {
            if (mSoundPlr == null)
            {
                mSoundPlr = new StepSoundPlayer();
            }
            mSoundPlr.Init(this, actor_type);
        }

        //播放音乐角色自身音效有关
        public void PlayAudio(string name, bool bLoop)
        {
            AudioSource source = MURoot.MUAudioMgr.AddSound(
                name, this.GameObject, false, false, AudioType.AUDIO_TYPE_EFFECT, false, false);
            // The audio manager returns the source, and looping is set on it afterwards.
            source.loop = bLoop;
        }

        public void StopAudio(string name)
        {
            AudioSource[] sources = this.GameObject.GetComponents<AudioSource>();
            foreach (AudioSource source in sources)
            {
                // A clip matches by bare name or by name plus ".ogg", so "hit.ogg" matches a clip
                // named "hit". Only the first matching source is stopped.
                if (source.clip != null && (source.clip.name == name || source.clip.name + ".ogg" == name))
                {
                    source.Stop();
                    break;
                }
            }
        }

        //播放的指示器
        internal Entity AddEffectIndication(string name, string BindPoint, float time = -1, bool isCircle = true, int angel = 360, float radius = 1)
        {
            // This overload takes circle and angle parameters; the other takes width and length.
            // Both share one indication component, which is added on first use.
            MUEntityEffectIndicationComponent comp = GameObjectUtil.GetOrAddBaseComponent<MUEntityEffectIndicationComponent>(this);
            return comp.AddEffectIndication(name, BindPoint, time, isCircle, angel, radius);
        }

        internal Entity AddEffectIndication(string name, string BindPoint, float time = -1, float width = 1f, float length = 1f)
        {
            MUEntityEffectIndicationComponent comp = GameObjectUtil.GetOrAddBaseComponent<MUEntityEffectIndicationComponent>(this);
            return comp.AddEffectIndication(name, BindPoint, time, width, length);
        }
        #endregion

        #region Rotation Implement


        /// <summary>
        /// 打断当前的旋转，直接设置
        /// </summary>
        /// <param name="target"></param>
        public void InterruptRotation(Quaternion target)
        {
            // The running smooth rotation is stopped before the rotation is set, so the component
            // cannot overwrite the new value afterwards.
            if (RotationComponent != null)
                RotationComponent.InterruptRotation();

            Rotation = target;
        }

        public void InterruptRotation()
        {
            if (RotationComponent != null)
                RotationComponent.InterruptRotation();
        }

        /// <summary>
        /// 打断旋转直接设置朝向
        /// </summary>
        public void InterruptRotation(Vector3 dir)
        {
            if (RotationComponent != null)
                RotationComponent.InterruptRotation();

            // LookRotation turns the direction into a rotation whose up vector is world up.
            Rotation = Quaternion.LookRotation(dir);
        }

        /// <summary>
        /// 开始平滑旋转
        /// 如果必须设置方向需要调用InterruptRotation 方法
        /// </summary>
        /// <param name="target"></param>
        /// <param name="rotationSpeed">设置速度参数，值越大，旋转速度越快</param>
        public void StartSmoothRotation(Quaternion target, float rotationSpeed = -1)
        {
            // The component is added through the setter so that the cache holds it. A negative
            // speed falls back to the entity's RotationSpeed.
            if (RotationComponent == null)
                RotationComponent = AddComponent<MUEntityRotation>();

            RotationComponent.IsRotationSpeedUniform = isRotationSpeedUniform;
            if (rotationSpeed < 0)
            {
                rotationSpeed = this.rotationSpeed;
            }
            RotationComponent.StartRotation(target, rotationSpeed);
        }

        /// <summary>
        /// 开始平滑转动
        /// </summary>
        /// <param name="vDes">方向</param>
        /// <param name="fSpeed">速度</param>
        /// <param name="bUniform">指明是“匀速”还是“匀加速”</param>
        public void StartSmoothRotation(Vector3 vDes, float fSpeed, bool bUniform)
        {
            // The uniform flag is written even when the direction is too short to use.
            if (RotationComponent == null)
                RotationComponent = AddComponent<MUEntityRotation>();

            RotationComponent.IsRotationSpeedUniform = bUniform;
            if (fSpeed < 0)
            {
                fSpeed = this.rotationSpeed;
            }
            // Directions of length 0.001 or less start nothing, which avoids building a rotation
            // from a zero vector.
            if (vDes.magnitude > 0.001)
            {
                Quaternion target = (Quaternion.LookRotation(vDes));

                RotationComponent.StartRotation(target, fSpeed);
            }
        }

        /// <summary>
        /// 停止平滑旋转
        /// </summary>
        public void AbortSmoothRotation()
        {
            if (RotationComponent != null)
                RotationComponent.Abort();
        }
        #endregion

        #region Animation Implement

        public void PauseAnimation()
        {
        }

        public void RestartAnimation()
        {

            // Restores each recorded state to the stored speed, skipping states that are already
            // gone, and then empties the list.
            foreach (AnimationState state in _playingStates)
            {
                if (state)
                {
                    state.speed = _aniSpeed;
                }
            }

            _playingStates.Clear();

            if (attachComponet == null)
                attachComponet = GetComponent<MUEntityAttachComponent>();
            if (attachComponet != null)
            {
                // Attached actors are restarted through RestartAnimation_Attaches, which acts only
                // on virtual entities.
                attachComponet.WalkAttaches(RestartAnimation_Attaches);
            }
        }

        private void RestartAnimation_Attaches(Entity ent)
        {
            if (ent is MUActorEntity)
            {
                // Non-virtual attached actors are skipped; only virtual ones restart their
                // animation here.
                if (!ent.IsVirtual)
                    return;

                (ent as MUActorEntity).RestartAnimation();
            }
        }

        public void ChangeRuntimeController(RuntimeAnimatorController controller)
        {
            // The controller is ignored when no Animator has been found yet.
            if (_animator != null)
                _animator.runtimeAnimatorController = controller;
        }

        public void SetAnimatorMask(int maskType)
        {
            // Weights for layers 1 and 2: none gives 0 and 0, up gives 1 and 0, over gives 0 and
            // 1. Any other value leaves the weights unchanged.
            switch ((AnimatorMaskType)maskType)
            {
                case AnimatorMaskType.none:
                    {
                        mAnimPlayer.SetLayerWeight(1, 0);
                        mAnimPlayer.SetLayerWeight(2, 0);
                    }
                    break;
                case AnimatorMaskType.up:
                    {
                        mAnimPlayer.SetLayerWeight(1, 1);
                        mAnimPlayer.SetLayerWeight(2, 0);
                    }
                    break;
                case AnimatorMaskType.over:
                    {
                        mAnimPlayer.SetLayerWeight(1, 0);
                        mAnimPlayer.SetLayerWeight(2, 1);
                    }
                    break;
            }
        }


        //判断实体当前的场景
        public void updateFlags()
        {
            Vector3 pos = Position;
            // Skips the scene query while the position is approximately unchanged. The last tested
            // position is updated only after a query actually runs.
            if (Vector3Extension.ApproachVector3(pos, ref m_LastTestPos))
                return;
            int flags = Scene.ExGetFlags(pos);
            if (flags != m_curPosFlags)
            {
                m_curPosFlags = flags;
            }
            m_LastTestPos = pos;
        }

        public int GetCurPosFlags()
        {
            // Returns the flags from the last updateFlags query, or 1 if it has never run.
            return m_curPosFlags;
        }

        public void UpdateLayerTick()
        {
        }

        #region internal

        public void SetAmimatorBool(int trigger_hash, bool bstate)
        {
            if (mAnimPlayer != null)
            {
                // Hash-based setters forward to the anim player. GetTriggerHash produces the
                // expected hash from a name.
                mAnimPlayer.SetAnimatorBool(trigger_hash, bstate);
            }
        }
        public void SetAnimatorInt(int trigger_hash, int val)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.SetAnimatorInt(trigger_hash, val);
            }
        }
        public void SetAnimatorFloat(int trigger_hash, float val)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.SetAnimatorFloat(trigger_hash, val);
            }
        }

        public void PreloadAnim(int trigger_hash, Action<bool, UnityEngine.AnimationClip[]> callback = null)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.PreloadAnim(trigger_hash, callback);
            }
        }

        public void PreloadAnim(int trigger_hash, Action<bool> callback)
        {
            // Wraps the caller's callback so that the anim player always receives a non-null
            // delegate, even when the caller passes null.
            PreloadAnim(trigger_hash, (succ, clips) =>
            {
                if (callback != null)
                    callback(succ);
            });
        }

        public void PreloadActorAnim(int trigger_hash, System.Action callback)
        {
            // Same wrapping as above, but the callback ignores both the success flag and the
            // clips.
            PreloadAnim(trigger_hash, (succ, clips) =>
            {
                if (callback != null)
                    callback();
            });
        }

        public void PreloadStory(string state_name, Action<AnimationClip> callback)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.PreloadStory(state_name, callback);
            }
        }

        public void StoryPlay(string state_name, float normalized_time)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.StoryPlay(state_name, normalized_time);
            }
        }

        public void StoryPlayInFixedTime(string state_name, float fixed_time)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.StoryPlayInFixedTime(state_name, fixed_time);
            }
        }

        public void StoryCrossFadeInFixedTime(string state_name, float transition_duration, float fixed_time)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.StoryCrossFadeInFixedTime(state_name, transition_duration, fixed_time);
            }
        }

        /// <summary>
        /// The hash is remembered so that GetLastPlayAnimName can turn it back into a name.
        /// </summary>
        public void PlayAnimByAnimator(int trigger_hash)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.PlayAnimByAnimator(trigger_hash);
                mLastPlayTrigger_hash = trigger_hash;
            }
        }

        public string GetLastPlayAnimName()
        {
            if (mAnimPlayer != null)
                return mAnimPlayer.GetTriggerNameByHash(mLastPlayTrigger_hash);

            // Returns an empty string when there is no anim player.
            return "";
        }

        internal void SetAnimatorEnable(bool enable, ActorAnimatorEnableFlag reason)
        {
            // The reason is passed with the enable state so that the anim player can tell
            // different callers apart.
            mAnimPlayer.SetAnimatorEnable(enable, reason);
        }

        public void CancelAction(float duration = 0.1f)
        {
            if (mAnimPlayer != null)
            {
                mAnimPlayer.CancelAction(duration);
            }
        }
        #endregion

        /// <summary>
        /// Animator.StringToHash gives the same number for the same string, so callers can compute
        /// a hash once and reuse it.
        /// </summary>
        public int GetTriggerHash(string trigger_name)
        {
            return UnityEngine.Animator.StringToHash(trigger_name);
        }

        #endregion

        #region 动态绑定相关

        /// <summary>
        /// The user movement callbacks are only stored here for other code to invoke, and Destroy
        /// clears them all.
        /// </summary>
        Action<List<Vector3>, Vector3, Vector3> _onUserMoveCurve;
        public Action<List<Vector3>, Vector3, Vector3> OnUserMoveCurve
        {
            get { return _onUserMoveCurve; }
            set { _onUserMoveCurve = value; }
        }

        Action<Vector3> _onUserStopCurve;
        public Action<Vector3> OnUserStopCurve
        {
            get { return _onUserStopCurve; }
            set { _onUserStopCurve = value; }
        }

        Action<float> _onCloseToGround;
        public Action<float> OnCloseToGround
        {
            get { return _onCloseToGround; }
            set { _onCloseToGround = value; }
        }

        Action<Vector3, Vector3> _onUserMoveTo;
        public Action<Vector3, Vector3> OnUserMoveTo
        {
            get { return _onUserMoveTo; }
            set { _onUserMoveTo = value; }
        }

        Action _onUserStopMove;
        public Action OnUserStopMove
        {
            get { return _onUserStopMove; }
            set { _onUserStopMove = value; }
        }

        Action _onUserBeginMove;
        public Action OnUserBeginMove
        {
            get { return _onUserBeginMove; }
            set { _onUserBeginMove = value; }
        }

        Action<Vector3, Vector3> _onUserJumpTo;
        public Action<Vector3, Vector3> OnUserJumpTo
        {
            get { return _onUserJumpTo; }
            set { _onUserJumpTo = value; }
        }

        /// <summary>
        /// Auto-property; unlike the movement callbacks above, Destroy does not clear it.
        /// </summary>
        public Action<Entity> OnCollision { get; set; }

        #endregion

        #region FootTrace
        public bool StartFootPrint(int Type, string PrefabName = "", float LifeTime = 10.0f)
        {
            // Type, 0:足印   1:轨迹 	-1:移除	2:轨迹，足印
            if (Type == 2)
                return false;

            MUEntityFootPrint fp = GetComponent<MUEntityFootPrint>();
            if (fp == null)
                fp = AddComponent<MUEntityFootPrint>();

            // Type -1 passes a null prefab and a lifetime of 10 to the footprint component.
            if (Type == -1)
            {
                return fp.StartFootPrint(-1, null, 10.0f);
            }

            // Types 0 and 1 load the prefab asynchronously and return true at once, before the
            // asset arrives. PrefabName is used exactly as given. Any other type returns false
            // after the footprint component has been added.
            if (Type == 0 || Type == 1)
            {
                MURoot.ResMgr.GetAsset(PrefabName, (prefabName, obj) =>
                {
                    fp.StartFootPrint(Type, obj as GameObject, LifeTime);
                });
                return true;
            }

            return false;
        }

        public bool StartFootPrint(int Type, string PrefabNameTrail, string PrefabNameFP, float LifeTime = 10.0f)
        {
            // Type, 轨迹，足印	2
            if (Type != 2)
                return false;

            MUEntityFootPrint fp = GetComponent<MUEntityFootPrint>();
            if (fp == null)
                fp = AddComponent<MUEntityFootPrint>();

            // Adds ".prefab" to both names. The footprint prefab is requested only after the trail
            // prefab arrives, and the footprint starts once both are loaded.
            MURoot.ResMgr.GetAsset(PrefabNameTrail + ".prefab", (prefabNameTrail, objTrail) =>
            {
                MURoot.ResMgr.GetAsset(PrefabNameFP + ".prefab", (prefabNameFP, objFP) =>
                {
                    fp.StartFootPrint(objTrail as GameObject, objFP as GameObject, LifeTime);
                });
            });
            return true;
        }
        public void ChangeFootPrintSpeed(float value)
        {
            // Negative values are ignored, while zero is passed on.
            if (value < 0.0f)
                return;

            MUEntityFootPrint fp = GetComponent<MUEntityFootPrint>();
            if (fp == null)
                fp = AddComponent<MUEntityFootPrint>();

            fp.ChangeFPDistanceLimit(value);
        }
        #endregion

        #region AnimationContrlor
        /// <summary>
        /// Set by StartAnimationClipControl or by the first lookup, and cleared in DestoryObject.
        /// </summary>
        private AnimationClipControllerComponent mAniClipController;

        public void StartAnimationClipControl(string name, bool aotoUpdate)
        {
            // Nothing happens without a game object. Otherwise the controller component is got or
            // added, cached, and started.
            if (this.GameObject == null)
                return;
            AnimationClipControllerComponent controller = (AnimationClipControllerComponent)GameObjectUtil.GetOrAddBaseComponent<AnimationClipControllerComponent>(this);
            this.mAniClipController = controller;
            controller.StartControl(name, aotoUpdate);
        }

        public void PauseAnimationClipControl()
        {
            AnimationClipControllerComponent controller = GetAnimationClipController();
            if (controller == null)
                return;
            controller.Pause();
        }

        public void ContinueAnimationClipControl()
        {
            AnimationClipControllerComponent controller = GetAnimationClipController();
            if (controller == null)
                return;
            controller.Continue();
        }
        public void StopAnimationClipControl()
        {
            AnimationClipControllerComponent controller = GetAnimationClipController();
            if (controller == null)
                return;
            controller.StopControl();
        }

        public void SampleAnimationClip(float time)
        {
            AnimationClipControllerComponent controller = GetAnimationClipController();
            if (controller == null)
                return;
            controller.Sample(time);
        }

        public bool IsAnimationClipControl()
        {
            AnimationClipControllerComponent controller = GetAnimationClipController();
            if (controller == null)
                return false;
            return controller.Enable;
        }
        /// <summary>
        /// Returns null without a game object. Once a controller is found it is cached, and it is
        /// never added from here.
        /// </summary>
        AnimationClipControllerComponent GetAnimationClipController()
        {
            if (this.GameObject == null)
                return null;
            if (mAniClipController != null)
                return mAniClipController;
            mAniClipController = GetComponent<AnimationClipControllerComponent>();
            return mAniClipController;
        }

        public float GetAnimationClipPlayPercent()
        {
            // Returns 0 when there is no game object or controller.
            if (this.GameObject == null)
                return 0;
            AnimationClipControllerComponent controller = GetAnimationClipController();
            if (controller == null)
                return 0;
            return controller.GetClipPlayPercent();
        }

        public float GetAnimationClipLength(string name)
        {
            if (this.GameObject == null)
                return -1;
            RuntimeAnimatorController animCtrl = this._animator.runtimeAnimatorController;// 资源的RuntimeAnimatorController(Unity5.0以前是UnityEditor.Animations.AnimatorController)
            // Searches the runtime controller's clips by name and returns the first match's
            // length, or -1 when the name is absent.
            foreach (AnimationClip clip in animCtrl.animationClips)
            {
                if (clip.name == name)
                {
                    return clip.length;
                }
            }
            return -1;
        }

        public string GetAnimationClipName()
        {
            if (this.GameObject == null)
                return "";
            AnimationClipControllerComponent controller = GetAnimationClipController();
            if (controller == null)
                return "";
            return controller.ClipName;
        }

        public bool IsAnimationClipControlPause()
        {
            if (this.GameObject == null)
                return false;
            AnimationClipControllerComponent controller = GetAnimationClipController();
            if (controller == null)
                return false;
            return controller.Paused;
        }
        #endregion

        #region Ghost
        public void GhostBegin(float totalTime, float intervalTime, float fadeOutTime, Action callback = null)
        {
            // Adds the ghost component on first use. GhostForceEnd only acts on one that already
            // exists.
            MUEntityGhost comp = GetComponent<MUEntityGhost>();
            if (comp == null)
            {
                comp = AddComponent<MUEntityGhost>();
            }
            comp.Begin(totalTime, intervalTime, fadeOutTime, callback);
        }

        public void GhostForceEnd()
        {
            MUEntityGhost comp = GetComponent<MUEntityGhost>();
            if (comp != null)
            {
                comp.ForceEnd();
            }
        }
        #endregion

        #region Jump
        private GOEEntityJumpMove JumpMoveEntity
        {
            get
            {
                // Gets or adds the jump component on every access, so even StopJumpMove adds one
                // when none exists.
                var jumpMove = GetComponent<GOEEntityJumpMove>();
                if (jumpMove == null) jumpMove = AddComponent<GOEEntityJumpMove>();

                return jumpMove;
            }
        }
        public void StartJump(float speedY, float g, float speed, Vector3 dir, Action<Vector3, Vector3, Vector3> jumStart, Action<Vector3> jumpEnd, Action<Entity, int> collisionAction)
        {
            JumpMoveEntity.StartJumpMove(speedY, g, speed, dir, jumStart, jumpEnd, collisionAction);
        }

        public void ChangeJumpSpeed(float speed)
        {
            JumpMoveEntity.ChangeJumpSpeed(speed);
        }

        public void StopJumpMove()
        {
            JumpMoveEntity.StopJumpMove();
        }

        #endregion

        #region 和jniframework中的Entity对应

        public Entity CSMountEntity
        {
            get { return mountEntity; }
        }
        public void addMoveFlags(int flag)
        {
            // ORs the new bits into the mask; for example 0x0F with flag 0x30 becomes 0x3F, which
            // is also pushed to the current mount.
            SetMoveFlags(GetMotionAilityFlags() | flag);
        }

        public void rmMoveFlags(int flag)
        {
            // XOR with 65535 inverts the low 16 bits, and the AND then clears the given bits. For
            // example, removing 0x01 from 0xFF computes 0xFFFE & 0xFF = 0xFE.
            flag = flag ^ 65535;
            SetMoveFlags(flag & GetMotionAilityFlags());
        }

        public int GetID()
        {
            return ID;
        }
        #endregion

        public void AddCollider(float radius, float height)
        {
            // The collider is centred on the Bip01 child's local position when that child exists,
            // otherwise at (0, 1, 0).
            Transform bip01 = this.GameObject.transform.Find("Bip01");
            CapsuleCollider collider = this.GameObject.GetComponent<CapsuleCollider>();
            if (collider == null)
            {
                // Radius and height are applied only to a newly created collider; an existing one
                // keeps its size.
                collider = this.GameObject.AddComponent<CapsuleCollider>();
                collider.radius = radius;
                collider.height = height;
            }
            if (bip01 != null)
            {
                collider.center = bip01.localPosition;
            }
            else
            {
                collider.center = new Vector3(0, 1, 0);
            }
            collider.isTrigger = true;
            collider.enabled = true;
        }

        public void EnableCollider(bool enable)
        {
            CapsuleCollider collider = this.GameObject.GetComponent<CapsuleCollider>();
            if (collider != null)
            {
                // isTrigger and enabled both follow the flag.
                collider.isTrigger = enable;
                collider.enabled = enable;
            }
        }

        private bool mInvalid = false;

        public void SetValid(bool flag)
        {
            mInvalid = flag;
        }

        MUActorEntity mountEntity = null;
        public void SetCurrentMount(MUActorEntity actor_entity)
        {
            // The head component is notified only for a non-null mount. Passing null clears the
            // field without telling it, whereas RemoveCurrentMount notifies it.
            mountEntity = actor_entity;
            if (mountEntity == null)
                return;

            var headCom = GetComponent<MUEntityHeadComponent>();
            if (headCom != null)
            {
                headCom.SetCurrentMount(mountEntity);
            }
        }
        public void RemoveCurrentMount()
        {
            mountEntity = null;
            var headCom = GetComponent<MUEntityHeadComponent>();
            if (headCom != null)
            {
                headCom.RemoveCurrentMount();
            }
        }

        #region dynamic effect
        private DyHelper m_dy = null;

        public void OpenDy()
        {
            // The helper is looked up again on every OpenDy. CloseDy uses whatever the last lookup
            // found.
            m_dy = this.GameObject.GetComponent<DyHelper>();
            if (m_dy != null)
            {
                m_dy.OpenDynamicBones();
            }
        }

        public void CloseDy()
        {
            if (m_dy != null)
            {
                m_dy.CloseDynamicBones();
            }
        }
        #endregion

        //外部传来的事件，这里可以处理
        private void OnAniEventFunc(string event_name)
        {
            // Skips event handling when the number of playing sounds is within 2 of the quality
            // limit; with a limit of 16, events stop once 14 are playing.
            if (MURoot.MUAudioMgr.CurAudioNum >= MUQualityConfig.MaxAudioNum - 2)
            {
                return;
            }

            // Only "StepSound" is handled, and only after InitSoundInfo has created the step sound
            // player.
            if (event_name == "StepSound" && mSoundPlr != null)
            {
                mSoundPlr.PlayStepSound();
            }
        }

        public void SetLurk(bool bLurk)
        {
            global::TerrainXUtils.Lurk(GameObject, bLurk);
        }

        #region 动态绑定相关实现

        /// <summary>
        /// Explicit interface members. PlayAct returns the concrete act as IMUEntityAct, and the
        /// IEntity members pass through to the base entity.
        /// </summary>
        IMUEntityAct IMUActorEntity.PlayAct(string name, int mask, float speed)
        {
            return PlayAct(name, mask, speed);
        }

        GameObject IEntity.GameObject
        {
            get { return base.GameObject; }
        }

        string IEntity.Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        LoadPriority IEntity.Priority
        {
            get { return base.Priority; }
            set { base.Priority = value; }
        }
        #endregion


    }
}   // namespace MUEngine
