/*
 * Keeps an actor's start state, read from and written to a JsonActor, and applies it to an
 * MUActorEntity that a subclass supplies through OnGetActorEntity. The internal entry points only
 * forward to the virtual On... hooks, which subclasses override. Until an entity is loaded, the
 * transform getters fall back to the start values and every setter does nothing, so PrePlay only
 * has effect after a successful LoadResource.
 */
using System;
using UnityEngine;
using MUEngine;

namespace MUModule.Story
{
    /// <summary>
    /// An actor of a story, built from its JsonActor. The story initializes it, loads its entity,
    /// puts it in its start state before playing, and destroys it after.
    /// </summary>
    public abstract class StoryActor
    {
        [SerializeField]
        private Vector3 _startScale = Vector3.one;
        [SerializeField]
        private EActorShadowLevel _shadowLevel = EActorShadowLevel.Low;

        /// <summary>
        /// Null before OnLoadResource and after OnDestroyStoryComponent; each accessor below checks
        /// it.
        /// </summary>
        protected MUActorEntity actorEntity;

        public StoryActor()
        {
        }

        public MUStory OwnerStory { get; private set; }

        public int ID { get; set; }

        public string Name { get; set; }

        public bool OnlyUsedInHighQuality { get; set; }

        public Vector3 StartPosition { get; set; }

        /// <summary>
        /// Euler angles.
        /// </summary>
        public Vector3 StartRotation { get; set; }

        public Vector3 StartScale
        {
            get { return _startScale; }
            set { _startScale = value; }
        }

        public bool HideWhenStart { get; set; }

        public EActorShadowLevel ShadowLevel
        {
            get { return _shadowLevel; }
            set { _shadowLevel = value; }
        }

        public virtual string DefaultName
        {
            get { return "演员"; }
        }

        /// <summary>
        /// A high-quality-only actor is left out on lower quality.
        /// </summary>
        public virtual bool IsEnable
        {
            get { return !OnlyUsedInHighQuality || StoryModule.ClientProxy.IsHighQuality; }
        }

        public MUActorEntity ActorEntity
        {
            get { return actorEntity; }
        }

        public Vector3 Position
        {
            // Without an entity the start values are reported, so Rotation then gives
            // Quaternion.Euler(StartRotation).
            get { return actorEntity != null ? actorEntity.Position : StartPosition; }
            set { if (actorEntity != null) { actorEntity.Position = value; } }
        }

        public Quaternion Rotation
        {
            get { return actorEntity != null ? actorEntity.Rotation : Quaternion.Euler(StartRotation); }
            set { if (actorEntity != null) { actorEntity.Rotation = value; } }
        }

        public Vector3 Scale
        {
            get { return actorEntity != null ? actorEntity.Scale : StartScale; }
            set { if (actorEntity != null) { actorEntity.Scale = value; } }
        }

        public bool Visible
        {
            // Unlike the transform getters, this is false without an entity rather than derived
            // from HideWhenStart.
            get { return actorEntity != null && actorEntity.Visible; }
            set { if (actorEntity != null) { actorEntity.Visible = value; } }
        }

        public EActorShadowLevel GetShadowLevel()
        {
            // The entity keeps the level as an int, which is cast to and from the enum here and in
            // SetShadowLevel.
            return actorEntity != null ? (EActorShadowLevel)actorEntity.GetShadowLevel() : ShadowLevel;
        }

        public void SetShadowLevel(EActorShadowLevel level)
        {
            if (actorEntity != null)
            {
                actorEntity.SetShadowLevel((int)level);
            }
        }

        /// <summary>
        /// Lets the entity's animations run again at its own speed, e.g. a scene entity taken
        /// over by the story.
        /// </summary>
        public void ReloadAnimation()
        {
            if (actorEntity != null)
            {
                actorEntity.RestartAnimation();
            }
        }

        internal void Init(MUStory story, JsonStoryComponent source)
        {
            // Set before the JSON hook, so an overriding hook can already reach the story.
            OwnerStory = story;
            OnGetValueFromJsonEvent(source);
        }

        internal void Initialize()
        {
            OnInitialize();
        }

        internal bool LoadResource()
        {
            return OnLoadResource();
        }

        internal void DestroyStoryComponent()
        {
            OnDestroyStoryComponent();
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual MUActorEntity OnGetActorEntity()
        {
            // The base returns the field as it stands; unless a subclass overrides this or sets
            // the field, LoadResource returns false.
            return actorEntity;
        }

        /// <summary>
        /// Takes the actor's entity; false when there is none.
        /// </summary>
        protected virtual bool OnLoadResource()
        {
            actorEntity = OnGetActorEntity();
            // Runs before the null test; it does nothing itself when no entity came back.
            ReloadAnimation();
            return actorEntity != null;
        }

        /// <summary>
        /// Puts the actor in its start state.
        /// </summary>
        public virtual void PrePlay()
        {
            // Rotation is stored as Euler angles and turned into a quaternion only here and in the
            // getter.
            Position = StartPosition;
            Rotation = Quaternion.Euler(StartRotation);
            Scale = StartScale;
            Visible = !HideWhenStart;
            SetShadowLevel(ShadowLevel);
        }

        public virtual void AfterPlay()
        {
        }

        protected virtual void OnDestroyStoryComponent()
        {
            // Only the reference is dropped; the entity is not destroyed here.
            actorEntity = null;
        }

        protected abstract Type JsonType
        {
            // Each concrete actor names its JSON type here.
            get;
        }

        protected virtual void OnSetValueToJsonComponent(JsonStoryComponent target)
        {
            // Expects the target to be a JsonActor or one of its subclasses.
            var json = target as JsonActor;
            json.ID = ID;
            json.Name = Name;
            json.OnlyUsedInHighQuality = OnlyUsedInHighQuality;
            json.StartPosition = StartPosition;
            json.StartRotation = StartRotation;
            json.StartScale = StartScale;
            json.HideWhenStart = HideWhenStart;
            json.ShadowLevel = ShadowLevel;
        }

        protected virtual void OnGetValueFromJsonEvent(JsonStoryComponent source)
        {
            // Reads back the same fields that OnSetValueToJsonComponent writes.
            var json = source as JsonActor;
            ID = json.ID;
            // An empty or missing name becomes DefaultName, which subclasses may override.
            Name = string.IsNullOrEmpty(json.Name) ? DefaultName : json.Name;
            OnlyUsedInHighQuality = json.OnlyUsedInHighQuality;
            StartPosition = json.StartPosition;
            StartRotation = json.StartRotation;
            StartScale = json.StartScale;
            HideWhenStart = json.HideWhenStart;
            ShadowLevel = json.ShadowLevel;
        }
    }
}
