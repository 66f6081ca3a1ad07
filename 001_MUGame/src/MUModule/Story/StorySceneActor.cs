/*
 * Base for story actors that can reuse an entity already in the scene instead of loading their
 * own. When IsUsingSceneActor holds, loading takes the entity from the Lua handler. PrePlay
 * records the entity's current transform, visibility and shadow level and may apply the story's
 * start state, and AfterPlay puts them back. Otherwise each step defers to the base actor. Two
 * flags, serialized and copied to and from JsonSceneActor, decide whether the start state is
 * applied and whether position and rotation are restored.
 */
using UnityEngine;
using MUEngine;
using LuaInterface;

namespace MUModule.Story
{
    public abstract class StorySceneActor : StoryActorWithLua
    {
        /// <summary>
        /// True keeps the scene entity as it is when the story starts; false makes PrePlay apply
        /// the story's start state.
        /// </summary>
        [SerializeField]
        private bool _initAsSceneState = true;
        /// <summary>
        /// Covers only position and rotation; scale, visibility and shadow level are restored
        /// regardless.
        /// </summary>
        [SerializeField]
        private bool _resetWhenFinished = true;
        public bool InitAsSceneState
        {
            get { return _initAsSceneState; }
            set { _initAsSceneState = value; }
        }

        public bool ResetWhenFinished
        {
            get { return _resetWhenFinished; }
            set { _resetWhenFinished = value; }
        }

        protected StorySceneActor()
        {
        }

        /// <summary>
        /// The base rule reads OwnerStory without a null check; StoryMonster and StoryNPC also
        /// require an owner and a positive ID.
        /// </summary>
        protected virtual bool IsUsingSceneActor
        {
            get
            {
                return this.OwnerStory.Mode == EStoryMode.SCENE;
            }
        }

        protected override bool OnLoadResource()
        {
            if (IsUsingSceneActor)
            {
                // Takes the entity from the Lua handler instead of loading one, reloads its
                // animation and reports success without calling the base loader.
                actorEntity = OnGetActorEntity();
                ReloadAnimation();
                return true;
            }
            return base.OnLoadResource();
        }

        public override void PrePlay()
        {
            if (IsUsingSceneActor)
            {
                // The snapshot is taken before any change, so AfterPlay restores the scene state,
                // not the start state.
                initPosition = Position;
                initRotation = Rotation;
                initScale = Scale;
                initVisiblity = Visible;
                initShadowLevel = GetShadowLevel();
                if (InitAsSceneState == false)
                {
                    Position = StartPosition;
                    Rotation = Quaternion.Euler(StartRotation);
                    Scale = StartScale;
                    Visible = !HideWhenStart;
                }
                // The story's shadow level applies even when the scene state is kept.
                SetShadowLevel(ShadowLevel);
            }
            else
            {
                base.PrePlay();
            }
        }

        private Vector3 initPosition;
        private Quaternion initRotation;
        private Vector3 initScale;
        private bool initVisiblity;
        private EActorShadowLevel initShadowLevel;
        public override void AfterPlay()
        {
            // Base AfterPlay runs in both modes, whereas PrePlay calls the base only outside scene
            // mode.
            base.AfterPlay();
            if (IsUsingSceneActor)
            {
                if (ResetWhenFinished)
                {
                    // With ResetWhenFinished false, the actor stays where the story left it.
                    Position = initPosition;
                    Rotation = initRotation;
                }
                Scale = initScale;
                Visible = initVisiblity;
                SetShadowLevel(initShadowLevel);
            }
        }

        protected override void OnSetValueToJsonComponent(JsonStoryComponent target)
        {
            base.OnSetValueToJsonComponent(target);
            var @this = target as JsonSceneActor;
            @this.InitAsSceneState = InitAsSceneState;
            @this.ResetWhenFinished = ResetWhenFinished;
        }

        protected override void OnGetValueFromJsonEvent(JsonStoryComponent source)
        {
            base.OnGetValueFromJsonEvent(source);
            var @this = source as JsonSceneActor;
            InitAsSceneState = @this.InitAsSceneState;
            ResetWhenFinished = @this.ResetWhenFinished;
        }
    }
}
